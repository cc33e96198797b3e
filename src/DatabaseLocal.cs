/*
 * Keeps one process-wide MySQL connection to a database on the local host, in a static field that
 * the service classes read directly. OpenDB builds the connection string from the config's port,
 * user, database name and password, then stores and opens the connection. The services check the
 * field's State before each query, so OpenDB has to succeed before any of them run. Both methods
 * return 0 on success; OpenDB logs any failure and returns -1.
 */
using irisHelper;
using irisMemory;
using MySql.Data.MySqlClient;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace irisDataBase
{
    public class DatabaseLocal
    {
        /// <summary>
        /// 本地数据库句柄
        /// </summary>
        public static MySqlConnection mySqlConnect = null;

        /// <summary>
        /// 连接数据库
        /// </summary>
        /// <param name="dbLocalConfig">本地数据库配置对象</param>
        /// <returns></returns>
        public static int OpenDB(DbLocalConfig dbLocalConfig)
        {
            int ret = -1;
            try
            {
                string connStr = "server=localhost;" +
                    "port=" + dbLocalConfig.LocalDatabasePort + ";" +
                    "user=" + dbLocalConfig.LocalDatabaseUser + ";" +
                    "database=" + dbLocalConfig.LocalDatabaseName + ";" +
                    "password=" + dbLocalConfig.LocalDatabasePassword + ";" +
                    "Charset=utf8;Allow User Variables=True";
                // The field is replaced before Open runs, so a failed open leaves it holding the
                // new, unopened connection rather than the previous one or null.
                mySqlConnect = new MySqlConnection(connStr);
                mySqlConnect.Open();

                ret = 0;
            }
            catch (Exception er)
            {
                ret = -1;
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, "  Local_OpenDB : " + er.Message);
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
                // If OpenDB was never called, the field is null; the resulting exception falls to
                // the general catch, which logs it and returns -1.
                mySqlConnect.Close();
                ret = 0;
            }
            catch (MySqlException er)
            {
                // A MySqlException is not logged; its ErrorCode becomes the return value.
                ret = er.ErrorCode;
            }
            catch (Exception er)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, "  Local_CloseDB : " + er.Message);            
            }
            return ret;
        }
    }
}
