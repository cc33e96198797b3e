/*
 * Loads the person ID and the three left and three right iris codes for every row of
 * iris_data_view into a DataSet, using the shared local connection. A closed connection shows a
 * message in the configured language, asks the application to exit and returns null. A query error
 * is logged and also returns null.
 */
using irisHelper;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using irisDataBase;


namespace irisDataBase.Service.mysqlImpl
{
    public class IrisDataServiceImpl : IrisDataService
    {
        /// <summary>
        /// 返回所有登录用户的所有虹膜编码列表
        /// </summary>
        /// <returns>虹膜编码列表</returns>
        /// 
        public DataSet getAllIrisCodeLocal()
        {
            // Only the Closed state is checked; a connection that was never opened leaves the
            // field null and throws here. Language 1 selects the Chinese text, and any other value
            // selects English.
            if (DatabaseLocal.mySqlConnect.State == ConnectionState.Closed)
            {
                int language = Convert.ToInt32(ConfigHelper.GetAppConfig("language"));
                if (language == 1) MessageBox.Show("与本地数据库连接断开，软件即将关闭，请检查后再启动！", "提示");
                else MessageBox.Show("Disconnect from local database", "message");
                // Application.Exit does not stop this method, so the explicit return is still
                // needed.
                Application.Exit();
                return null;
            }
            string sql = "SELECT PERSON_ID, LEFT_IRIS_CODE1, LEFT_IRIS_CODE2, LEFT_IRIS_CODE3,RIGHT_IRIS_CODE1,RIGHT_IRIS_CODE2,RIGHT_IRIS_CODE3 FROM iris_data_view";
            MySqlCommand command = new MySqlCommand(sql, DatabaseLocal.mySqlConnect);
            MySqlDataAdapter adapter = new MySqlDataAdapter();
            adapter.SelectCommand = command;
            DataSet retset = new DataSet();
            // Query errors are logged and give null, as a closed connection does, so a failed
            // query is not taken for no enrolled irises.
            try
            {
                // Fill runs the SELECT into one table of the DataSet; because the connection is
                // already open, it is left open afterwards for the other services.
                adapter.Fill(retset);

            }
            catch (MySqlException ex)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, " getAllIrisCodeLocal : " + ex.Message);
                return null;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, " getAllIrisCodeLocal : " + ex.Message);
                return null;
            }

            return retset;
        }

    }
}
