/*
 * Appends one timestamped line per call, with the given type and message, to irisDataBase.log in
 * the application base directory; the static lock keeps writers in this process from interleaving.
 */
using System;
using System.IO;

namespace irisHelper
{
    /// <summary>
    /// 日志帮助类：每条日志追加一行到程序目录下的日志文件
    /// </summary>
    public class LogHelper
    {
        private static readonly object locker = new object();

        public static void WriteLog(Type type, string msg)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "irisDataBase.log");
            lock (locker)
            {
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + type + " " + msg + Environment.NewLine);
            }
        }
    }
}
