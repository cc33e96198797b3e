/*
 * Holds one department as a mutable record: its id and pid, a sort number, a pids string, short
 * and full names, tips, version, type, status, parent marker, tenant and sync fields, and an IP
 * segment string. Each property reads or writes its private field with no checks, so any agreement
 * between Id, Pid and Pids is left to whoever fills the object.
 */
using System;
namespace irisDataBase.Model
{
    public class Dept
    {
        /// <summary>
        /// id and pid share one declaration but are exposed by separate properties, and nothing
        /// here keeps Pid different from Id.
        /// </summary>
        long id, pid;//ID
        int num;//排序
        string pids;
        string simplename;//名称
        string fullname;//全称
        string tips;

        int version;
        string depttype;//部门类型
        /// <summary>
        /// Status, IsParent and IsSync are plain ints, so the class accepts any value, including
        /// ones outside the meanings given in the comment.
        /// </summary>
        int status;//状态0是1否
        int isParent;

        /// <summary>
        /// The tenant and sync fields are strings, so they are never compared with or converted
        /// against the long Id and Pid here.
        /// </summary>
        string tenantId;
        string targetIdSync;
        string targetPidSync;
        int isSync;
        string ipSegment;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public int Num
        {
            get { return num; }
            set { num = value; }
        }
        public long Pid
        {
            get { return pid; }
            set { pid = value; }
        }


        public string Pids
        {
            get { return pids; }
            set { pids = value; }
        }
        public string Simplename
        {
            get { return simplename; }
            set { simplename = value; }
        }
        public string Fullname
        {
            get { return fullname; }
            set { fullname = value; }
        }
        public string Tips
        {
            get { return tips; }
            set { tips = value; }
        }
        public int Version
        {
            get { return version; }
            set { version = value; }
        }
        public string Depttype
        {
            get { return depttype; }
            set { depttype = value; }
        }
        public int Status
        {
            get { return status; }
            set { status = value; }
        }
        public int IsParent
        {
            get { return isParent; }
            set { isParent = value; }
        }
        public string TenantId
        {
            get { return tenantId; }
            set { tenantId = value; }
        }
        public string TargetIdSync
        {
            get { return targetIdSync; }
            set { targetIdSync = value; }
        }
        public string TargetPidSync
        {
            get { return targetPidSync; }
            set { targetPidSync = value; }
        }
        public int IsSync
        {
            get { return isSync; }
            set { isSync = value; }
        }
        public string IpSegment
        {
            get { return ipSegment; }
            set { ipSegment = value; }
        }

    }
}
