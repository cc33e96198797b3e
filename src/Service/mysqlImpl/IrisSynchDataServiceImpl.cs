/*
 * Copies a fixed set of local tables from one of three sources: the open server connection, or a
 * JSON copy delivered offline or from the server. Each row is written with REPLACE INTO, so a row
 * with an existing primary key is overwritten. Only updateTable first empties each local table,
 * which drops rows the server no longer has; the JSON paths keep rows with other keys.
 * clearTableFromOffline empties the same tables ahead of an offline load. Each public method
 * catches any exception, logs it and returns -1, and tables written before the failure stay as
 * written.
 */
using irisHelper;
using irisDataBase.Model;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;

namespace irisDataBase.Service.mysqlImpl
{
    public class IrisSynchDataServiceImpl : IrisSynchDataService
    {
        /// <summary>
        /// 从服务器同步的表及其模型类；recognition_records 是终端自己的记录，不同步也不清空
        /// </summary>
        private static readonly Dictionary<string, Type> tables = new Dictionary<string, Type>
        {
            { "sys_dept", typeof(Dept) },
            { "bus_person", typeof(Person) },
            { "bus_person_photo", typeof(IrisPersonPhoto) },
            { "bus_iris_data", typeof(IrisData) },
            { "acs_door", typeof(Door) },
            { "bus_device", typeof(Device) },
            { "acs_strategy", typeof(Strategy) },
            { "acs_permission", typeof(Permission) }
        };

        /// <summary>
        /// 从服务器数据库更新本地表，服务器连接由调用者打开
        /// </summary>
        /// <param name="resultString">每张表复制的行数，失败时为错误信息</param>
        /// <returns>复制的行数，失败返回-1</returns>
        public int updateTable(ref string resultString)
        {
            int total = 0;
            resultString = "";
            try
            {
                foreach (string table in tables.Keys)
                {
                    DataTable rows = new DataTable();
                    // Reads the whole server table through DatabaseServer.mySqlConnectionServer,
                    // which must already be open.
                    using (MySqlDataAdapter adapter = new MySqlDataAdapter("SELECT * FROM " + table, DatabaseServer.mySqlConnectionServer))
                    {
                        adapter.Fill(rows);
                    }
                    // The local table is emptied only after the server read succeeds, so a failed
                    // read leaves it untouched.
                    deleteRows(table);
                    // Column names come from the server result set, so the local table must have
                    // every one of them.
                    string[] columns = new string[rows.Columns.Count];
                    for (int i = 0; i < columns.Length; i++)
                        columns[i] = rows.Columns[i].ColumnName;
                    foreach (DataRow row in rows.Rows)
                        replaceRow(table, columns, row.ItemArray);
                    total += rows.Rows.Count;
                    // The result builds up as, for example, "sys_dept:1;bus_person:1;" with one
                    // entry per table copied.
                    resultString += table + ":" + rows.Rows.Count + ";";
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, " updateTable : " + ex.Message);
                // On failure the message replaces the per-table counts already gathered.
                resultString = ex.Message;
                return -1;
            }
            return total;
        }

        //脱机拷贝存储更新
        public int updateTableFromOffline(string data)
        {
            return updateTableFromData(data, "updateTableFromOffline");
        }

        /// <summary>
        /// 清空同步的本地表，之后再载入脱机拷贝
        /// </summary>
        /// <returns>删除的行数，失败返回-1</returns>
        public int clearTableFromOffline()
        {
            int total = 0;
            try
            {
                foreach (string table in tables.Keys)
                    total += deleteRows(table);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, " clearTableFromOffline : " + ex.Message);
                return -1;
            }
            return total;
        }

        //从在线拷贝更新-ws
        public int updateTableFromServer(string data)
        {
            return updateTableFromData(data, "updateTableFromServer");
        }

        /// <summary>
        /// 把拷贝写入本地表：data 是 JSON 对象，每张表一个数组，键为表名，元素为模型类的一行
        /// </summary>
        /// <returns>写入的行数，data 不合格式或写入失败返回-1</returns>
        private int updateTableFromData(string data, string caller)
        {
            int total = 0;
            try
            {
                // Malformed JSON makes Parse throw, so nothing is written and -1 is returned.
                JObject copy = JObject.Parse(data);
                foreach (KeyValuePair<string, Type> table in tables)
                {
                    JArray rows = (JArray)copy[table.Key];
                    // A table missing from the JSON is skipped and keeps its local rows.
                    if (rows == null) continue;
                    PropertyInfo[] properties = table.Value.GetProperties();
                    // 列名是属性名的大写下划线形式，如 LeftIrisCode1 为 LEFT_IRIS_CODE1
                    string[] columns = Array.ConvertAll(properties, p => Regex.Replace(p.Name, "(?<=.)([A-Z])", "_$1").ToUpper());
                    foreach (JToken row in rows)
                    {
                        object model = row.ToObject(table.Value);
                        // Every public property is written, so a property the JSON omits is stored
                        // as its default value, such as null or 0.
                        replaceRow(table.Key, columns, Array.ConvertAll(properties, p => p.GetValue(model)));
                    }
                    // Counts JSON elements, so eight tables of one row each give 8.
                    total += rows.Count;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, " " + caller + " : " + ex.Message);
                return -1;
            }
            return total;
        }

        private int deleteRows(string table)
        {
            using (MySqlCommand cmd = new MySqlCommand("DELETE FROM " + table, DatabaseLocal.mySqlConnect))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        //写入一行，主键相同的行被替换
        private void replaceRow(string table, string[] columns, object[] values)
        {
            // With columns ID and DEV_CODE this builds "REPLACE INTO bus_device(ID,DEV_CODE)
            // values(@ID,@DEV_CODE)"; values must line up by index with columns.
            string sql = "REPLACE INTO " + table + "(" + string.Join(",", columns) + ") values(@" + string.Join(",@", columns) + ")";
            using (MySqlCommand cmd = new MySqlCommand(sql, DatabaseLocal.mySqlConnect))
            {
                for (int i = 0; i < columns.Length; i++)
                    cmd.Parameters.AddWithValue("@" + columns[i], values[i]);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
