using irisDataBase.Service;
using irisMemory;
using System;
using System.Linq;
using Xunit;

namespace irisDataBase.Tests
{
    public class PermissionTests
    {
        /// <summary>
        /// Fixed once at class load, so every test compares against the same instant.
        /// </summary>
        static readonly DateTime Now = DateTime.Now;
        static readonly DateTime Today = DateTime.Today;
        static readonly DateTime EndOfToday = Today.AddDays(1).AddSeconds(-1);
        // Monday 1 to Sunday 7
        static readonly int TodayNumber = ((int)Today.DayOfWeek + 6) % 7 + 1;
        /// <summary>
        /// On a Wednesday (3) this is "1,2,4,5,6,7".
        /// </summary>
        static readonly string OtherDays = string.Join(",", Enumerable.Range(1, 7).Where(d => d != TodayNumber));

        /// <summary>
        /// Shows through GetOpenDoorPermision, via Db.MayOpen for person 7 at DEV1, the rules the
        /// terminal's door decision follows. A false authority refuses even an open door. Inside
        /// the door's window, status "0" refuses and "1" admits whatever the grants say; outside
        /// it, or with status "2", the person's grants decide. Without NeedPermisson anyone is
        /// admitted. Strategy type "1" holds inside its range, and type "2" holds on its WEEK days,
        /// every week for period "1" and only in the creation week for period "2". Type "3" holds
        /// on its creation day inside its times.
        /// </summary>
        static bool Check(string type, string period, string week, DateTime begin, DateTime end, DateTime created)
        {
            var conn = Db.Fresh();
            // Status "2" with a zero-length window at Now leaves the decision to the grant, since
            // the call comes after that instant.
            Db.Door(conn, "2", Now, Now);
            Db.Grant(conn, type, period, week, begin, end, created);
            return Db.MayOpen(true, true);
        }

        [Fact]
        public void GrantedPersonMayOpenAndIsToldDoorAndDirection()
        {
            var conn = Db.Fresh();
            Db.Door(conn, "2", Now, Now);
            Db.Grant(conn, "1", null, null, Now.AddDays(-1), Now.AddDays(1), Now);
            string doorCode, inoutType;
            AuthConfig auth = new AuthConfig { HasOpenDoorAuthority = true, DoorDt = new DoorConfig { NeedPermisson = true } };
            Assert.True(Db.Service<IrisPermisionService>("IrisPermision").GetOpenDoorPermision(auth, 7, "DEV1", out doorCode, out inoutType));
            Assert.Equal("D1", doorCode);
            Assert.Equal("in", inoutType);
        }

        [Fact]
        public void AuthorityOffRefusesEvenAnOpenDoor()
        {
            Db.Door(Db.Fresh(), "1", Now.AddHours(-1), Now.AddHours(1));
            Assert.False(Db.MayOpen(false, true));
        }

        [Theory]
        [InlineData("0", -1, true, false)]
        [InlineData("0", 1, true, true)]
        [InlineData("1", -1, false, true)]
        [InlineData("1", 1, false, false)]
        public void DoorStatusDecidesOnlyInsideItsWindow(string openStatus, int windowStartHours, bool granted, bool expected)
        {
            var conn = Db.Fresh();
            Db.Door(conn, openStatus, Now.AddHours(windowStartHours), Now.AddHours(windowStartHours + 2));
            if (granted)
                Db.Grant(conn, "1", null, null, Now.AddDays(-1), Now.AddDays(1), Now);
            Assert.Equal(expected, Db.MayOpen(true, true));
        }

        [Fact]
        public void WithoutNeedPermissonAnyoneMayOpen()
        {
            Db.Door(Db.Fresh(), "2", Now, Now);
            Assert.False(Db.MayOpen(true, true));
            Assert.True(Db.MayOpen(true, false));
        }

        [Fact]
        public void TemporaryGrantHoldsOnItsDayInsideItsTimes()
        {
            Assert.True(Check("3", null, null, Now.AddHours(-1), Now.AddHours(1), Now));
            Assert.False(Check("3", null, null, Now.AddHours(1), Now.AddHours(2), Now));
            // Created yesterday, the temporary grant fails even though its times surround now.
            Assert.False(Check("3", null, null, Now.AddHours(-1), Now.AddHours(1), Now.AddDays(-1)));
        }

        [Fact]
        public void WeeklyGrantHoldsOnItsWeekdays()
        {
            Assert.True(Check("2", "1", TodayNumber.ToString(), Today, EndOfToday, Now));
            Assert.False(Check("2", "1", OtherDays, Today, EndOfToday, Now));
        }

        [Fact]
        public void OneWeekGrantHoldsOnItsDaysOfTheWeekItWasMadeIn()
        {
            // Steps back TodayNumber - 1 days; on a Wednesday that is two days, to this week's
            // Monday.
            DateTime monday = Today.AddDays(1 - TodayNumber);
            Assert.True(Check("2", "2", TodayNumber.ToString(), Today, EndOfToday, monday));
            Assert.False(Check("2", "2", OtherDays, Today, EndOfToday, monday));
            // Created in last week, the one-week grant fails even with all seven days listed.
            Assert.False(Check("2", "2", "1,2,3,4,5,6,7", Today, EndOfToday, monday.AddDays(-7)));
        }

        [Fact]
        public void OneOffGrantHoldsOnlyInsideItsRange()
        {
            Assert.False(Check("1", null, null, Now.AddDays(1), Now.AddDays(2), Now));
        }

        [Fact]
        public void FailedPermissionQueryDenies()
        {
            var conn = Db.Fresh();
            Db.Door(conn, "2", Now, Now);
            // Renaming the view makes the permission query fail, and the answer must then be
            // false.
            Db.Exec(conn, "RENAME TABLE permission_view TO permission_view_gone");
            try
            {
                Assert.False(Db.MayOpen(true, true));
            }
            finally
            {
                // Restored in finally so later tests still find the view.
                Db.Exec(conn, "RENAME TABLE permission_view_gone TO permission_view");
            }
        }
    }
}
