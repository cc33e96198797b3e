using irisDataBase.Service;
using irisHelper;
using irisMemory;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace irisDataBase.Tests
{
    /// <summary>
    /// Settings from App.config, the rows the tests write, and the local connection that every
    /// service uses, opened the way the terminal opens it and left open.
    /// </summary>
    static class Db
    {
        /// <summary>
        /// Unlike the synced list, this includes recognition_records, so Clear empties the recorded
        /// passages as well.
        /// </summary>
        public static readonly string[] Tables = { "sys_dept", "bus_person", "bus_person_photo", "bus_iris_data",
            "acs_door", "bus_device", "acs_strategy", "acs_permission", "recognition_records" };

        public static DbLocalConfig Local()
        {
            return new DbLocalConfig
            {
                LocalDatabasePort = ConfigHelper.GetAppConfig("LocalDatabasePort"),
                LocalDatabaseUser = ConfigHelper.GetAppConfig("LocalDatabaseUser"),
                LocalDatabaseName = ConfigHelper.GetAppConfig("LocalDatabaseName"),
                LocalDatabasePassword = ConfigHelper.GetAppConfig("LocalDatabasePassword")
            };
        }

        public static DbServerConfig Server()
        {
            return new DbServerConfig
            {
                ServerIp = ConfigHelper.GetAppConfig("ServerIp"),
                ServerDatabasePort = ConfigHelper.GetAppConfig("ServerDatabasePort"),
                ServerDatabaseUser = ConfigHelper.GetAppConfig("ServerDatabaseUser"),
                ServerDatabaseName = ConfigHelper.GetAppConfig("ServerDatabaseName"),
                ServerDatabasePassword = ConfigHelper.GetAppConfig("ServerDatabasePassword")
            };
        }

        /// <summary>Opens the local database if it is not open and empties its tables.</summary>
        public static MySqlConnection Fresh()
        {
            // Opens only when the connection is missing or not open, such as after a test that
            // closed it.
            if (DatabaseLocal.mySqlConnect == null || DatabaseLocal.mySqlConnect.State != ConnectionState.Open)
                Assert.Equal(0, DatabaseLocal.OpenDB(Local()));
            Clear(DatabaseLocal.mySqlConnect);
            return DatabaseLocal.mySqlConnect;
        }

        public static void Clear(MySqlConnection conn)
        {
            foreach (string table in Tables)
                Exec(conn, "DELETE FROM " + table);
        }

        public static T Service<T>(string name)
        {
            // The cast throws when the name maps to another type, such as the plain object
            // returned for an unknown name.
            return (T)IrisDataBaseObject.getEntity(name);
        }

        /// <summary>May person 7 open the door at DEV1 now, as the terminal asks.</summary>
        public static bool MayOpen(bool authority, bool needPermission)
        {
            string doorCode, inoutType;
            AuthConfig auth = new AuthConfig { HasOpenDoorAuthority = authority, DoorDt = new DoorConfig { NeedPermisson = needPermission } };
            // Person 7 and DEV1 match the rows written by Door and Grant.
            return Service<IrisPermisionService>("IrisPermision").GetOpenDoorPermision(auth, 7, "DEV1", out doorCode, out inoutType);
        }

        /// <summary>A PNG of the given size, in base64.</summary>
        public static string Png(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (MySqlCommand cmd = Command(DatabaseLocal.mySqlConnect, sql, values))
                return cmd.ExecuteScalar();
        }

        public static void Exec(MySqlConnection conn, string sql, params object[] values)
        {
            using (MySqlCommand cmd = Command(conn, sql, values))
                cmd.ExecuteNonQuery();
        }

        static MySqlCommand Command(MySqlConnection conn, string sql, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            // For Exec(conn, "... @p0, @p1", id, name), id is bound to @p0 and name to @p1.
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }

        public static void Person(MySqlConnection conn, long id, string name, string sex, string photoData)
        {
            // The department shares the person's id and DEPTID points to it; 'Gate' is the
            // department name the tests read back.
            Exec(conn, "INSERT INTO sys_dept(ID, SIMPLENAME) VALUES(@p0, 'Gate')", id);
            Exec(conn, "INSERT INTO bus_person(ID, NAME, SEX, DEPTID, ID_CARD_NO) VALUES(@p0, @p1, @p2, @p0, 'C1')", id, name, sex);
            // A null photo writes no photo row, and the person view then reports no photo.
            if (photoData != null)
                Exec(conn, "INSERT INTO bus_person_photo(PERSON_ID, PHOTO_DATA) VALUES(@p0, @p1)", id, photoData);
        }

        public static void Iris(MySqlConnection conn, long id, long personId, byte[] code)
        {
            // The same code fills both LEFT_IRIS_CODE1 and RIGHT_IRIS_CODE3.
            Exec(conn, "INSERT INTO bus_iris_data(ID, PERSON_ID, LEFT_IRIS_CODE1, RIGHT_IRIS_CODE3) VALUES(@p0, @p1, @p2, @p2)", id, personId, code);
        }

        /// <summary>Door D1 with its entry device DEV1 at 127.0.0.9, open status and window.</summary>
        public static void Door(MySqlConnection conn, string openStatus, DateTime begin, DateTime end)
        {
            Exec(conn, "INSERT INTO acs_door(ID, DOOR_CODE, OPEN_STATUS, BEGIN_DATETIME, END_DATETIME) VALUES(1, 'D1', @p0, @p1, @p2)", openStatus, begin, end);
            Exec(conn, "INSERT INTO bus_device(ID, DEV_CODE, DEV_IP, DOOR_CODE, INOUT_TYPE) VALUES(1, 'DEV1', '127.0.0.9', 'D1', 'in')");
        }

        /// <summary>
        /// A permission of person 7 on door D1 under one strategy: begin and end stand for both the
        /// strategy's date range and its daily times.
        /// </summary>
        public static void Grant(MySqlConnection conn, string type, string period, string week, DateTime begin, DateTime end, DateTime created)
        {
            // @p3 and @p4 are each used twice, filling both the date range and the daily times.
            Exec(conn, "INSERT INTO acs_strategy(ID, TYPE, PERIOD, WEEK, BEGIN_DATETIME, END_DATETIME, BEGIN_TIME, END_TIME) VALUES(1, @p0, @p1, @p2, @p3, @p4, @p3, @p4)",
                type, period, week, begin, end);
            Exec(conn, "INSERT INTO acs_permission(ID, DOOR_CODE, PERSON_ID, STRATEGY_ID, CREATE_TIME) VALUES(1, 'D1', 7, 1, @p0)", created);
        }
    }
}
