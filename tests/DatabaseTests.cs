/*
 * Checks the static connection holders and the service lookup against the MySQL databases named in
 * App.config. DatabaseLocal must open, close and return -1 on a wrong password, and DatabaseServer
 * must open at the configured host. getEntity must hand out each service by name.
 */
using irisDataBase.Service;
using irisMemory;
using System.Data;
using Xunit;

namespace irisDataBase.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void LocalDatabaseOpensAndCloses()
        {
            Db.Fresh();
            Assert.Equal(0, DatabaseLocal.CloseDB());
            Assert.Equal(ConnectionState.Closed, DatabaseLocal.mySqlConnect.State);
            // Reopens the connection so later tests find it open, as Db.Fresh expects.
            Assert.Equal(0, DatabaseLocal.OpenDB(Db.Local()));
            Assert.Equal(ConnectionState.Open, DatabaseLocal.mySqlConnect.State);
        }

        [Fact]
        public void WrongPasswordGivesMinusOne()
        {
            DbLocalConfig config = Db.Local();
            config.LocalDatabasePassword = "wrong";
            try
            {
                Assert.Equal(-1, DatabaseLocal.OpenDB(config));
            }
            finally
            {
                // Runs even when the assertion fails, reopening with the right password so the
                // next test has a working connection.
                Db.Fresh();
            }
        }

        [Fact]
        public void ServerDatabaseOpensAtServerIpAndCloses()
        {
            Assert.Equal(0, DatabaseServer.OpenDB(Db.Server()));
            Assert.Equal("127.0.0.1", DatabaseServer.mySqlConnectionServer.DataSource);
            Assert.Equal(ConnectionState.Open, DatabaseServer.mySqlConnectionServer.State);
            Assert.Equal(0, DatabaseServer.CloseDB());
        }

        [Fact]
        public void GetEntityGivesEachServiceByName()
        {
            Assert.IsAssignableFrom<IrisDataService>(IrisDataBaseObject.getEntity("IrisDataService"));
            Assert.IsAssignableFrom<IrisPersonViewService>(IrisDataBaseObject.getEntity("IrisPersonView"));
            Assert.IsAssignableFrom<IrisRecordsService>(IrisDataBaseObject.getEntity("IrisRecords"));
            Assert.IsAssignableFrom<IrisSynchDataService>(IrisDataBaseObject.getEntity("IrisSynchData"));
            Assert.IsAssignableFrom<IrisPermisionService>(IrisDataBaseObject.getEntity("IrisPermision"));
            Assert.IsAssignableFrom<IrisDeviceService>(IrisDataBaseObject.getEntity("IrisDevice"));
            // A name the lookup does not know, here spelled with a double s, gives a plain object
            // rather than null.
            Assert.Equal(typeof(object), IrisDataBaseObject.getEntity("IrisPermission").GetType());
        }
    }
}
