/*
 * Holds one door record with its code, name, description, owning department id, open status and a
 * begin and end date-time, each stored exactly as assigned.
 */
using System;

namespace irisDataBase.Model
{
    //门设备
    public class Door
    {
        int id;//id
        string doorCode, doorName, description;//设备编号
        //门设备所属部门ID
        long deptid;
        /// <summary>
        /// OpenStatus is a string, so any text is accepted as a status.
        /// </summary>
        string openStatus;
        /// <summary>
        /// Nothing makes BeginDatetime come before EndDatetime, and both read back as
        /// DateTime.MinValue when never set.
        /// </summary>
        DateTime beginDatetime, endDatetime;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string DoorCode
        {
            get { return doorCode; }
            set { doorCode = value; }
        }
        public string DoorName
        {
            get { return doorName; }
            set { doorName = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public long Deptid
        {
            get { return deptid; }
            set { deptid = value; }
        }
        public string OpenStatus
        {
            get { return openStatus; }
            set { openStatus = value; }
        }
        public DateTime BeginDatetime
        {
            get { return beginDatetime; }
            set { beginDatetime = value; }
        }
        public DateTime EndDatetime
        {
            get { return endDatetime; }
            set { endDatetime = value; }
        }
    }
}
