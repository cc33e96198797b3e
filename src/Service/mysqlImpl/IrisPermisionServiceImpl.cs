/*
 * Decides whether a person may open the door attached to a device, using the shared local
 * connection. GetOpenDoorPermision checks the configuration flag first. It then calls
 * isAlwaysOpen, which reads the door's open status: a forced-closed window denies, a forced-open
 * window allows, and anything else is undecided. Only an undecided result, with per-person
 * permissions required by the configuration, reaches isPermissionLocal, which tests the person's
 * strategy row in permission_view against the current time. The door code and in/out type reach
 * the caller through out parameters from whichever step decided. Each query closes its reader and
 * disposes its command in finally, which frees the shared connection.
 */
using irisHelper;
using irisMemory;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace irisDataBase.Service.mysqlImpl
{
    public class IrisPermisionServiceImpl : IrisPermisionService
    {
        /// <summary>
        /// 判断人员在设备上是否有开门权限
        /// </summary>
        /// <param name="authConfig"></param>
        /// <param name="personId"></param>
        /// <param name="devCode"></param>
        /// <param name="doorCode"></param>
        /// <param name="inoutType"></param>
        /// <returns></returns>
        public bool GetOpenDoorPermision(AuthConfig authConfig, long personId, string devCode, out string doorCode, out string inoutType)
        {
            // Out parameters must be assigned before the early return; they stay null when the
            // configuration gives no door authority.
            doorCode = null;
            inoutType = null;
            if (!authConfig.HasOpenDoorAuthority)
                return false;
            // isAlwaysOpen returns 0 to deny (door held closed within its window, closed
            // connection or any query error), 1 to allow (door held open within its window) and 2
            // when the door status does not decide.
            int alwaysOpenResult = isAlwaysOpen(devCode, out doorCode, out inoutType);
            if (alwaysOpenResult == 0)
                return false;
            else if (alwaysOpenResult == 1)
                return true;
            // With per-person checks switched off, entry is granted with the door code and in/out
            // type that isAlwaysOpen found; these are empty strings if no door row matched the
            // device.
            if (!authConfig.DoorDt.NeedPermisson)
                return true;
            // This call resets both out parameters to empty strings, then fills them only on a
            // granted strategy.
            return isPermissionLocal(personId, devCode, out doorCode, out inoutType);
        }

        /// <summary>
        /// Only the first row returned for the person and device is examined, and STRATEGY_TYPE
        /// picks the rule. Type 3 is a temporary grant valid on its creation day within a datetime
        /// window, type 2 is a periodic grant by weekday and time of day, and type 1 is a one-off
        /// grant between two datetimes. No row, a null type, any other type or a failed window
        /// gives false. A MySqlException is logged and gives false; other exceptions, such as a
        /// badly formed date, reach the caller after finally has closed the reader.
        /// </summary>
        private bool isPermissionLocal(long personId, string devCode, out string doorCode, out string inoutType)
        {

            MySqlDataReader reader = null;
            doorCode = "";
            inoutType = "";
            DateTime now = DateTime.Now;
            // Formatted so that its first 10 characters, yyyy-MM-dd, can be compared with the
            // creation date of a temporary grant.
            String nowText = now.ToString("yyyy-MM-dd HH:mm:ss");
            if (DatabaseLocal.mySqlConnect.State == ConnectionState.Closed)
            {
                int language = Convert.ToInt32(ConfigHelper.GetAppConfig("language"));
                if (language == 1) MessageBox.Show("与本地数据库连接断开，软件即将关闭，请检查后再启动！", "提示");
                else MessageBox.Show("Disconnect from local database", "message");
                Application.Exit();
                return false;
            }

            // The reads below depend on this column order: 1 DOOR_CODE, 2 INOUT_TYPE, 9
            // STRATEGY_TYPE, 10 and 11 BEGIN_DATETIME and END_DATETIME, 12 WEEK, 13 PERIOD, 14 and
            // 15 BEGIN_TIME and END_TIME, 16 CREATE_TIME. Reordering the SELECT breaks them.
            string  selectsql = "SELECT DEV_IP,DOOR_CODE,INOUT_TYPE,STRATEGY_ID,ID, PERSON_ID,OPEN_STATUS,OPEN_STATUS_BEGIN_DATETIME,OPEN_STATUS_END_DATETIME,STRATEGY_TYPE, BEGIN_DATETIME,END_DATETIME,WEEK,PERIOD,BEGIN_TIME,END_TIME,CREATE_TIME,DEV_CODE " +
                                 "FROM permission_view WHERE PERSON_ID=@PERSON_ID AND DEV_CODE = @DEV_CODE";

            MySqlCommand cmd = new MySqlCommand(selectsql, DatabaseLocal.mySqlConnect);
            cmd.Parameters.Add("@PERSON_ID", MySqlDbType.Int64, 20).Value = personId;
            cmd.Parameters.Add("@DEV_CODE", MySqlDbType.String, 20).Value = devCode;
            try
            {
                reader = cmd.ExecuteReader();//执行SELECT
                if (reader != null)
                {
                    // There is no ORDER BY, so when a person has several strategies for the same
                    // device, the database decides which one is checked and the rest are ignored.
                    if (reader.Read())
                    {
                        if (!reader.IsDBNull(9))
                        {
                            // STRATEGY_TYPE is read as text and parsed; a non-numeric value throws
                            // FormatException, which the MySqlException catch does not handle.
                            int strategyType = Convert.ToInt16(reader.GetString(9));
                            if (strategyType == 3) //临时授权 
                            {
                                if (!reader.IsDBNull(16))
                                {
                                    String createTime = reader.GetString(16);
                                    DateTime t1 = Convert.ToDateTime(createTime);
                                    // Keeps only the yyyy-MM-dd part, so a temporary grant counts
                                    // only on the calendar day it was created.
                                    String createDate = t1.ToString("yyyy-MM-dd HH:mm:ss").Substring(0, 10);

                                    // A temporary grant created on an earlier day is rejected at
                                    // once.
                                    if (createDate != nowText.Substring(0, 10))
                                    {
                                        return false;
                                    }
                                    String beginTime2 = "";
                                    String endTime2 = "";
                                    if (!reader.IsDBNull(14) && !reader.IsDBNull(15))
                                    {
                                        beginTime2 = reader.GetString(14);
                                        endTime2 = reader.GetString(15);
                                        // If BEGIN_TIME and END_TIME hold only a time of day,
                                        // parsing puts today's date on them. For example, 08:00:00
                                        // to 18:00:00 becomes today 08:00 to 18:00, and a check at
                                        // 12:30 passes. Both ends are inclusive.
                                        DateTime dt1 = Convert.ToDateTime(beginTime2);
                                        DateTime dt2 = Convert.ToDateTime(endTime2);
                                        if (now >= dt1 && now <= dt2)
                                        {

                                            doorCode = reader.GetString(1);
                                            inoutType = reader.GetString(2);
                                            return true;
                                        }
                                    }

                                }

                            }
                            // Types 3, 2 and 1 are tested one after another; a temporary grant
                            // that fails its window also fails these checks, because its type is
                            // 3.
                            if (strategyType == 2) //周期授权
                            {
                                if (!reader.IsDBNull(13))
                                {
                                    /// PERIOD周期 【1代表按星期授权，2代表指定周循环授权(7:法定节假日)】
                                    /// WEEK周期内代表的具体日期[当period=2，0,1,2,3,4,5,6,7代表周日到周六】
                                    ///星期，星期1,星期2，表示C#里的周天，周1，周2
                                    int periodType = Convert.ToInt16(reader.GetString(13));
                                    // WEEK is used as text and only searched with Contains below,
                                    // so its separators do not matter.
                                    String weekTimes = reader.GetString(12);

                                    // Period 2 limits the grant to the week of CREATE_TIME.
                                    // daysToSunday is the number of days from that date to the
                                    // week's Sunday; for example, Wednesday gives 4, and Sunday
                                    // stays at 0. The week runs to the end of that Sunday.
                                    if (periodType == 2)
                                    {
                                        String createTime = reader.GetString(16);
                                        DateTime t1 = Convert.ToDateTime(createTime);
                                        String createDate = t1.ToString("yyyy-MM-dd HH:mm:ss").Substring(0, 10);
                                        // Reparsing only the date part gives midnight of the
                                        // creation day, which is the base for the week's end.
                                        DateTime createDay = Convert.ToDateTime(createDate);
                                        int daysToSunday = 0;
                                        DayOfWeek createWeekday = createDay.DayOfWeek;
                                        if (createWeekday == DayOfWeek.Monday) { daysToSunday = 6; }
                                        else if (createWeekday == DayOfWeek.Tuesday) { daysToSunday = 5; }
                                        else if (createWeekday == DayOfWeek.Wednesday) { daysToSunday = 4; }
                                        else if (createWeekday == DayOfWeek.Thursday) { daysToSunday = 3; }
                                        else if (createWeekday == DayOfWeek.Friday) { daysToSunday = 2; }
                                        else if (createWeekday == DayOfWeek.Saturday) { daysToSunday = 1; }

                                        //由于数据库周的存储，本地用的当前时间的周，数据库用的数据插入时候的时间，在这个时间之前都算
                                        if (now >= createDay.AddDays(daysToSunday + 1))
                                        {
                                            // Example: a grant created on a Wednesday gets
                                            // daysToSunday 4, so createDay plus 5 days is the next
                                            // Monday at 00:00, and from that moment it is refused.
                                            return false;
                                        }
                                        // Today's weekday, numbered as in PERIOD 1: Monday "1"
                                        // to Sunday "7". Contains matches substrings within WEEK.
                                        if (weekTimes.Contains((((int)now.DayOfWeek + 6) % 7 + 1).ToString()))
                                        {
                                            // Only the time of day is compared, inclusively: a
                                            // window of 08:00 to 18:00 passes at 18:00:00 but not
                                            // at 18:00:01. The begin time must not be later than
                                            // the end time for any time to pass, so 22:00 to 06:00
                                            // matches nothing.
                                            if (!reader.IsDBNull(14) && !reader.IsDBNull(15))
                                            {
                                                DateTime beginTime2 = Convert.ToDateTime(reader.GetString(14));
                                                DateTime endTime2 = Convert.ToDateTime(reader.GetString(15));
                                                TimeSpan dt1 = beginTime2.TimeOfDay;
                                                TimeSpan dt2 = endTime2.TimeOfDay;
                                                if (now.TimeOfDay >= dt1 && now.TimeOfDay <= dt2)
                                                {
                                                    doorCode = reader.GetString(1);
                                                    inoutType = reader.GetString(2);
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                    else if (periodType == 1)
                                    {
                                        // Maps the current day to "1" for Monday through "7" for
                                        // Sunday, the numbering that WEEK uses for period 1.
                                        DayOfWeek todayWeek = now.DayOfWeek; //星期几
                                        String today = "";
                                        if (todayWeek == DayOfWeek.Monday) { today = "1"; }
                                        else if (todayWeek == DayOfWeek.Tuesday) { today = "2"; }
                                        else if (todayWeek == DayOfWeek.Wednesday) { today = "3"; }
                                        else if (todayWeek == DayOfWeek.Thursday) { today = "4"; }
                                        else if (todayWeek == DayOfWeek.Friday) { today = "5"; }
                                        else if (todayWeek == DayOfWeek.Saturday) { today = "6"; }
                                        else if (todayWeek == DayOfWeek.Sunday) { today = "7"; }
                                        // Contains matches substrings: with WEEK "1,3,5" entry is
                                        // possible on Monday, Wednesday and Friday.
                                        if (weekTimes.Contains(today))
                                        {
                                            if (!reader.IsDBNull(14) && !reader.IsDBNull(15))
                                            {
                                                DateTime beginTime2 = Convert.ToDateTime(reader.GetString(14));
                                                DateTime endTime2 = Convert.ToDateTime(reader.GetString(15));
                                                TimeSpan dt1 = beginTime2.TimeOfDay;
                                                TimeSpan dt2 = endTime2.TimeOfDay;
                                                if (now.TimeOfDay >= dt1 && now.TimeOfDay <= dt2)
                                                {
                                                    doorCode = reader.GetString(1);
                                                    inoutType = reader.GetString(2);
                                                    return true;
                                                }
                                            }
                                        }
                                        else {
                                            // A weekday outside WEEK ends the check here; any
                                            // PERIOD other than 1 or 2 falls through and ends with
                                            // false.
                                            return false;
                                        }


                                    }

                                }
                            }
                            //一次性授权
                            if (strategyType == 1)
                            {
                                // A one-off grant uses the full BEGIN_DATETIME and END_DATETIME
                                // columns, not the time-of-day columns, and both ends are
                                // inclusive.
                                if (!reader.IsDBNull(10) && !reader.IsDBNull(11))
                                {
                                    DateTime beginTime2 = Convert.ToDateTime(reader.GetString(10));
                                    DateTime endTime2 = Convert.ToDateTime(reader.GetString(11));
                                    if (now >= beginTime2 && now <= endTime2)
                                    {
                                        doorCode = reader.GetString(1);
                                        inoutType = reader.GetString(2);
                                        return true;
                                    }
                                }
                            }
                        }

                    }
                }

            }
            catch (MySqlException er)
            {
                // The reader is still closed in finally before false is returned.
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, "  isPermission : " + er.Message);
                return false;
            }
            finally
            {
                // Closing the reader and disposing the command frees the shared connection for the
                // next query; a MySQL connection allows only one open reader.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                cmd.Dispose();
            }

            return false;
        }

        /// <summary>
        /// Reads the door joined to the device through bus_device.DOOR_CODE and applies its
        /// OPEN_STATUS. Status 1 within BEGIN_DATETIME to END_DATETIME returns 1 (open), status 0
        /// within that window returns 0 (closed), and everything else returns 2: status 2, a time
        /// outside the window, no row, a null status or an unknown status. A closed connection and
        /// any exception return 0, which denies entry.
        /// </summary>
        private int isAlwaysOpen(string devCode, out string doorCode, out string inoutType)
        {
            MySqlDataReader reader = null;
            doorCode = "";
            inoutType = "";
            DateTime now = DateTime.Now;
            if (DatabaseLocal.mySqlConnect.State == ConnectionState.Closed)
            {
                int language = Convert.ToInt32(ConfigHelper.GetAppConfig("language"));
                if (language == 1) MessageBox.Show("与本地数据库连接断开，软件即将关闭，请检查后再启动！", "提示");
                else MessageBox.Show("Disconnect from local database", "message");
                Application.Exit();
                return 0;
            }
            String selectsql = "SELECT a.DOOR_CODE,a.OPEN_STATUS,a.BEGIN_DATETIME,a.END_DATETIME,b.INOUT_TYPE FROM acs_door a,bus_device b WHERE a.DOOR_CODE = b.DOOR_CODE AND b.DEV_CODE = @DEV_CODE";
            MySqlCommand cmd = new MySqlCommand(selectsql, DatabaseLocal.mySqlConnect);
            cmd.Parameters.Add("@DEV_CODE", MySqlDbType.String, 20).Value = devCode;
            try
            {
                reader = cmd.ExecuteReader();//执行SELECT
                if (reader != null)
                {
                    if (reader.Read())
                    {
                        if (!reader.IsDBNull(1))
                        {
                            int openStatus = Convert.ToInt16(reader.GetString(1));
                            // Both out values are set before the status is tested, so even an
                            // undecided result of 2 passes the door code and in/out type back to
                            // the caller.
                            doorCode = reader.GetString(0);
                            inoutType = reader.GetString(4);
                            if (openStatus == 2)
                                return 2;
                            // The window dates are read only for statuses other than 2. A null or
                            // unparsable date throws here, and the catch turns that into 0, which
                            // denies entry.
                            DateTime beginTime = Convert.ToDateTime(reader.GetString(2));
                            DateTime endTime = Convert.ToDateTime(reader.GetString(3));

                            if (openStatus == 1)
                            {
                                if (now >= beginTime && now <= endTime)
                                    return 1;
                                return 2;
                            }
                            else if (openStatus == 0)
                            {
                                if (now >= beginTime && now <= endTime)
                                    return 0;
                                return 2;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().DeclaringType, "isPermission :常开常闭判断失败");
                // Every exception, including parse failures, is treated as door closed.
                return 0;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                cmd.Dispose();
            }
            // Reached when no row matches or OPEN_STATUS is null or not 0, 1 or 2.
            return 2;
        }
    }
}
