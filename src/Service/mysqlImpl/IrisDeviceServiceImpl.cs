/*
 * Looks up the device code in bus_device whose DEV_IP equals the given address, using the shared
 * local connection. It returns the first matching row's code, or an empty string when there is no
 * row or the column is null.
 */
using irisHelper;
using irisMemory;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Windows.Forms;

namespace irisDataBase.Service.mysqlImpl
{
    class IrisDeviceServiceImpl : IrisDeviceService
    {
        public string getDevCode(string ip) {
            string dev_code = "";
            string sql = "select DEV_CODE FROM bus_device where DEV_IP=@DEV_IP";
            MySqlCommand cmd = new MySqlCommand(sql, DatabaseLocal.mySqlConnect);
            // The address is trimmed first, so a null ip throws here before any query runs.
            cmd.Parameters.Add("@DEV_IP", MySqlDbType.String, 20).Value = ip.Trim();
            var reader= cmd.ExecuteReader();//执行SELECT
            if (reader != null) {
                if (reader.Read()) {
                    if (!reader.IsDBNull(0)) {
                        dev_code = reader.GetString(0);
                    }
                }
            }
            // The reader has to be closed because a MySQL connection allows only one open reader,
            // and every service shares this connection.
            reader.Close();
            reader.Dispose();
            return dev_code;
        }
    }
}
