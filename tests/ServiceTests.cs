/*
 * Checks the read and write services on rows inserted through Db. Iris codes come back as byte
 * arrays with the person id. The person view maps SEX "2" to Female and "1" to Male, takes the
 * department's SIMPLENAME, and decodes the photo whether or not it has a data URI prefix.
 * getDevCode trims the IP and gives "" on no match, and insertRecordsLocal returns 0 after writing
 * one row.
 */
using irisDataBase.Model;
using irisDataBase.Service;
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace irisDataBase.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void AllIrisCodesComeFromIrisDataView()
        {
            // Includes 0 and 255 to check both ends of the byte range survive the round trip.
            byte[] code = { 0, 1, 2, 255 };
            Db.Iris(Db.Fresh(), 1, 7, code);
            DataSet codes = Db.Service<IrisDataService>("IrisDataService").getAllIrisCodeLocal();
            DataRow row = Assert.Single(codes.Tables[0].Rows.Cast<DataRow>());
            // PERSON_ID comes back as a long, hence 7L.
            Assert.Equal(7L, row["PERSON_ID"]);
            Assert.Equal(code, row["LEFT_IRIS_CODE1"]);
            Assert.Equal(code, row["RIGHT_IRIS_CODE3"]);
        }

        [Fact]
        public void PersonViewShowsNameSexDepartmentAndPhoto()
        {
            var conn = Db.Fresh();
            string png = Db.Png(3, 2);
            // Ann's photo carries a data URI prefix, Bob's is bare base64, and Cy has no photo,
            // covering the three ways the photo is read.
            Db.Person(conn, 1, "Ann", "2", "data:image/png;base64," + png);
            Db.Person(conn, 2, "Bob", "1", png);
            Db.Person(conn, 3, "Cy", "1", null);
            IrisPersonViewService service = Db.Service<IrisPersonViewService>("IrisPersonView");

            PersonView ann = service.getPersonViewByPersonIdLocal(1);
            Assert.Equal("Ann", ann.getName());
            Assert.Equal("Female", ann.getSex());
            Assert.Equal("Gate", ann.getDeptName());
            Assert.Equal(3, ann.getPhotoData().Width);
            PersonView bob = service.getPersonViewByPersonIdLocal(2);
            Assert.Equal("Male", bob.getSex());
            Assert.Equal(2, bob.getPhotoData().Height);
            Assert.Null(service.getPersonViewByPersonIdLocal(3).getPhotoData());
        }

        [Fact]
        public void DevCodeIsFoundByTheDeviceIp()
        {
            Db.Door(Db.Fresh(), "2", DateTime.Now, DateTime.Now);
            IrisDeviceService service = Db.Service<IrisDeviceService>("IrisDevice");
            Assert.Equal("DEV1", service.getDevCode(" 127.0.0.9 "));
            Assert.Equal("", service.getDevCode("127.0.0.8"));
        }

        [Fact]
        public void PassageIsRecorded()
        {
            Db.Fresh();
            // Truncated to the whole hour so the stored DATETIME matches the query value exactly.
            DateTime now = DateTime.Now.Date.AddHours(DateTime.Now.Hour);
            Assert.Equal(0, Db.Service<IrisRecordsService>("IrisRecords").insertRecordsLocal(7, now, "36.5", "DEV1", "D1", "in"));
            // COUNT(*) comes back as a long, hence 1L.
            Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM recognition_records WHERE PERSON_ID = 7 AND DATETIME = @p0 " +
                "AND DEV_CODE = 'DEV1' AND DOOR_CODE = 'D1' AND TEMPERATURE = '36.5'", now));
        }
    }
}
