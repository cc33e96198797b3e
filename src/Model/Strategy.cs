/*
 * Holds one access strategy: id, name, type, a begin and end date-time range, week and period
 * strings, a begin and end time, and a description. Properties store values as given, with no
 * parsing of Week or Period.
 */
using System;

namespace irisDataBase.Model
{
    public class Strategy
    {
        private int id;
        private string name, type;
        private DateTime beginDatetime, endDatetime;//起止时间
        private string week, period;
        /// <summary>
        /// BeginTime and EndTime are full DateTime values, so they carry a date part too, and
        /// nothing relates them to BeginDatetime and EndDatetime or orders either pair.
        /// </summary>
        private DateTime beginTime, endTime;
        private string description;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Type
        {
            get { return type; }
            set { type = value; }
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
        public string Week
        {
            get { return week; }
            set { week = value; }
        }
        public string Period
        {
            get { return period; }
            set { period = value; }
        }
        public DateTime BeginTime
        {
            get { return beginTime; }
            set { beginTime = value; }
        }
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
}
