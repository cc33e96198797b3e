/*
 * Holds one permission row linking a door code, a person id and a strategy id, with the creation
 * time and creating user id. Properties store values unchanged, and nothing here checks that the
 * linked ids exist.
 */
using System;

namespace irisDataBase.Model
{
    public class Permission
    {
        private int id;
        private string door_code;
        private long person_id;
        private int strategy_id;
        /// <summary>
        /// create_time reads back as DateTime.MinValue if never assigned.
        /// </summary>
        private DateTime create_time;
        private long create_user;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string DoorCode
        {
            get { return door_code; }
            set { door_code = value; }
        }
        public long PersonId
        {
            get { return person_id; }
            set { person_id = value; }
        }
        public int StrategyId
        {
            get { return strategy_id; }
            set { strategy_id = value; }
        }
        public DateTime CreateTime
        {
            get { return create_time; }
            set { create_time = value; }
        }
        public long CreateUser
        {
            get { return create_user; }
            set { create_user = value; }
        }
    }
}
