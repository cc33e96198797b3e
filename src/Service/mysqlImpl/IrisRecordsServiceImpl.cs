/*
 * Inserts one recognition record into recognition_records through the shared local connection:
 * person ID, time, device code, door code, in/out type and temperature text. It returns 0 after a
 * successful insert and -1 when the connection is closed or the insert raises a MySqlException,
 * which is logged.
 */
using irisHelper;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using irisDataBase;
using irisMemory;

namespace irisDataBase.Service.mysqlImpl
{
    public class IrisRecordsServiceImpl : IrisRecordsService
    {
        public int insertRecordsLocal(long personId, DateTime now,string temp, string devCode,string doorCode,string inoutType) {
            try
            {
                // Unlike the other services, this message does not depend on the language setting
                // and is always Chinese. If the connection field is null, this line throws
                // NullReferenceException, which the MySqlException catch does not handle.
                if (DatabaseLocal.mySqlConnect.State == ConnectionState.Closed)
                {
                    MessageBox.Show("与本地数据库断开，软件即将关闭，请检查后再启动！");
                    Application.Exit();
                    return -1;
                }

                string insertsql = " INSERT INTO recognition_records(" +
                    "PERSON_ID," +
                    "DATETIME," +
                    "DEV_CODE," +
                    "DOOR_CODE," +
                    "INOUT_TYPE," +
                    "TEMPERATURE" +
                    ")" +
                    "values(" +
                    "@PERSON_ID," +
                    "@DATETIME," +
                    "@DEV_CODE," +                    
                    "@DOOR_CODE," +
                    "@INOUT_TYPE," +
                    "@TEMPERATURE" +
                    ")";
                using (MySqlCommand cmd = new MySqlCommand(insertsql, DatabaseLocal.mySqlConnect))
                {
                    cmd.Parameters.Add("@PERSON_ID", MySqlDbType.Int64, 20).Value = personId;
                    // The caller supplies the timestamp, so the record keeps the recognition time
                    // rather than the insert time.
                    cmd.Parameters.Add("@DATETIME", MySqlDbType.DateTime).Value = now;
                    cmd.Parameters.Add("@DEV_CODE", MySqlDbType.String, 255).Value = devCode ;
                    cmd.Parameters.Add("@DOOR_CODE", MySqlDbType.String, 255).Value = doorCode;
                    cmd.Parameters.Add("@INOUT_TYPE", MySqlDbType.String, 1).Value = inoutType;
                    // Temperature is stored as the caller's text, unparsed.
                    cmd.Parameters.Add("@TEMPERATURE", MySqlDbType.String, 20).Value = temp;
                
                    cmd.ExecuteNonQuery();
                }
            }
            catch (MySqlException e)
            {
                // Only MySqlException is caught here; any other exception reaches the caller.
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, " insertRecordsLocal : " + e.Message);
                return -1;
            }

            return 0;
        }
    }
}
