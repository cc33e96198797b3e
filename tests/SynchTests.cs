/*
 * Checks each sync path ends with person 7 readable by the terminal services. Copy builds the JSON
 * copy, one row for each of the eight synced tables, and Arrived checks the view, iris codes and
 * permission. The server path is filled through the same Db helpers on the server connection.
 */
using irisDataBase.Model;
using irisDataBase.Service;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace irisDataBase.Tests
{
    public class SynchTests
    {
        static readonly DateTime Now = DateTime.Now;
        static readonly byte[] Code = { 9, 0, 8, 255 };
        static readonly string Png = Db.Png(2, 2);
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own service reference.
        /// </summary>
        IrisSynchDataService synch = Db.Service<IrisSynchDataService>("IrisSynchData");

        /// <summary>The copy of one person with photo, iris codes and a grant on door D1, as JSON.</summary>
        static string Copy(string name)
        {
            // Property names become columns by the sync's rule, so PersonId goes to PERSON_ID and
            // Deptid to DEPTID; with one element per table each load returns 8.
            return JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "sys_dept", new[] { new Dept { Id = 7, Simplename = "Gate" } } },
                { "bus_person", new[] { new Person { Id = 7, Name = name, Sex = "2", Deptid = 7 } } },
                { "bus_person_photo", new[] { new IrisPersonPhoto { PersonId = 7, PhotoData = Png } } },
                { "bus_iris_data", new[] { new IrisData { Id = 1, PersonId = 7, LeftIrisCode1 = Code, RightIrisCode3 = Code } } },
                { "acs_door", new[] { new Door { Id = 1, DoorCode = "D1", OpenStatus = "2", BeginDatetime = Now, EndDatetime = Now } } },
                { "bus_device", new[] { new Device { Id = 1, DevCode = "DEV1", DevIp = "127.0.0.9", DoorCode = "D1", InoutType = "in" } } },
                { "acs_strategy", new[] { new Strategy { Id = 1, Type = "1", BeginDatetime = Now.AddDays(-1), EndDatetime = Now.AddDays(1) } } },
                { "acs_permission", new[] { new Permission { Id = 1, DoorCode = "D1", PersonId = 7, StrategyId = 1, CreateTime = Now } } }
            });
        }

        /// <summary>Person 7 is where the terminal reads it: view, iris codes and permission.</summary>
        static void Arrived(string name)
        {
            PersonView person = Db.Service<IrisPersonViewService>("IrisPersonView").getPersonViewByPersonIdLocal(7);
            Assert.Equal(name, person.getName());
            Assert.Equal("Gate", person.getDeptName());
            Assert.Equal(2, person.getPhotoData().Width);
            DataSet codes = Db.Service<IrisDataService>("IrisDataService").getAllIrisCodeLocal();
            DataRow row = Assert.Single(codes.Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(Code, row["LEFT_IRIS_CODE1"]);
            Assert.Equal(Code, row["RIGHT_IRIS_CODE3"]);
            // Holds because the copied strategy is type "1" spanning yesterday to tomorrow and the
            // door is the neutral status "2".
            Assert.True(Db.MayOpen(true, true));
        }

        [Fact]
        public void UpdateTableCopiesTheServerTablesAndDropsWhatIsGone()
        {
            // Person 5 exists only locally, so it must be gone after the server copy.
            Db.Person(Db.Fresh(), 5, "Gone", "1", null);
            Assert.Equal(0, DatabaseServer.OpenDB(Db.Server()));
            string result = null;
            try
            {
                var server = DatabaseServer.mySqlConnectionServer;
                // Empties the server's tables, including recognition_records, since Clear uses the
                // fixture's full list.
                Db.Clear(server);
                Db.Person(server, 7, "Ann", "2", Png);
                Db.Iris(server, 1, 7, Code);
                Db.Door(server, "2", Now, Now);
                Db.Grant(server, "1", null, null, Now.AddDays(-1), Now.AddDays(1), Now);
                // Eight rows: dept, person and photo from Person, one iris row, door and device
                // from Door, strategy and permission from Grant.
                Assert.Equal(8, synch.updateTable(ref result));
            }
            finally
            {
                // Closes the server connection even when the copy or an assertion fails.
                DatabaseServer.CloseDB();
            }
            Assert.Contains("bus_person:1;", result);
            Arrived("Ann");
            // A missing person still yields a view object, only with a null name.
            Assert.Null(Db.Service<IrisPersonViewService>("IrisPersonView").getPersonViewByPersonIdLocal(5).getName());
        }

        [Fact]
        public void ClearTableFromOfflineEmptiesTheSyncedTablesOnly()
        {
            var conn = Db.Fresh();
            Db.Person(conn, 7, "Ann", "2", null);
            Db.Iris(conn, 1, 7, Code);
            Db.Exec(conn, "INSERT INTO recognition_records(PERSON_ID) VALUES(7)");
            // Three rows go: dept, person and iris; no photo was inserted, and recognition_records
            // is not among the synced tables.
            Assert.Equal(3, synch.clearTableFromOffline());
            Assert.Empty(Db.Service<IrisDataService>("IrisDataService").getAllIrisCodeLocal().Tables[0].Rows);
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM bus_person"));
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM recognition_records"));
        }

        [Fact]
        public void UpdateTableFromOfflineWritesEveryTable()
        {
            Db.Fresh();
            Assert.Equal(8, synch.updateTableFromOffline(Copy("Ann")));
            Arrived("Ann");
        }

        [Fact]
        public void UpdateTableFromServerReplacesRowsWithTheSameKey()
        {
            Db.Fresh();
            Assert.Equal(8, synch.updateTableFromServer(Copy("Ann")));
            // Same keys as the first copy, so every row is replaced and the name becomes Bea.
            Assert.Equal(8, synch.updateTableFromServer(Copy("Bea")));
            Arrived("Bea");
        }

        [Fact]
        public void MalformedCopyGivesMinusOne()
        {
            Db.Fresh();
            // Truncated JSON makes parsing fail before any row is written.
            Assert.Equal(-1, synch.updateTableFromOffline("{\"bus_person\": [{\"Id\": 7,"));
        }
    }
}
