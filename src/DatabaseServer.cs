/*
 * Keeps a second static MySQL connection, this one to the server database whose host, port, user,
 * database name and password all come from a DbServerConfig. OpenDB builds the connection string,
 * stores the connection in mySqlConnectionServer and opens it; CloseDB closes the same object.
 * Both return 0 on success. OpenDB logs every failure, returning -1 or an exception's error code.
 * CloseDB returns a MySqlException's ErrorCode without logging it, and logs other failures and
 * returns -1.
 */
using irisHelper;
using irisMemory;
using MySql.Data.MySqlClient;
using System;
using System.Data.Odbc;
using System.Reflection;
using System.Windows.Forms;

namespace irisDataBase
{
    public class DatabaseServer
    {
        /// <summary>
        /// Set by OpenDB and closed by CloseDB; it stays null until OpenDB first runs.
        /// </summary>
        public static MySqlConnection mySqlConnectionServer;
        public static string serverIp = null;

        /// <summary>
        /// 连接数据库
        /// </summary>
        /// <param name="dbServerConfig">服务器数据库配置对象</param>
        /// <returns></returns>
        public static int OpenDB(DbServerConfig dbServerConfig)
        {
            int ret = -1;
            try
            {
                // The host is ServerIp from the config, whereas the local connection always
                // targets localhost.
                string connStr = "server=" + dbServerConfig.ServerIp + ";" +
                    "port=" + dbServerConfig.ServerDatabasePort + ";" +
                    "user=" + dbServerConfig.ServerDatabaseUser + ";" +
                    "database=" + dbServerConfig.ServerDatabaseName + ";" +
                    "password=" + dbServerConfig.ServerDatabasePassword + ";" + 
                    "Charset=utf8;Allow User Variables=True";
                // The field is assigned before Open, so a failed open leaves it holding the new,
                // unopened connection.
                mySqlConnectionServer = new MySqlConnection(connStr);
                mySqlConnectionServer.Open();
                ret = 0;
            }
            catch (OdbcException er)
            {
                ret = er.ErrorCode;
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, "  Server_OpenDB : " + er.Message);
            }
            catch (Exception er)
            {

                // Any other failure, including a MySqlException from Open, lands here and gives -1
                // after logging.
                ret = -1;
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, "  Server_OpenDB : " + er.Message);
            }
            return ret;
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        /// <returns></returns>
        public static int CloseDB()
        {
            int ret = -1;
            try
            {
                // Before OpenDB has run the field is null; that exception is caught by the general
                // handler, logged, and -1 is returned.
                mySqlConnectionServer.Close();
                ret = 0;
  
            }
            catch (MySqlException er)
            {
                // This path returns the error code without logging, unlike the general catch
                // below.
                ret = er.ErrorCode;
            }
            catch (Exception er)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, "  Server_CloseDB : " + er.Message);           
            }
            return ret;
        }
    }
}
