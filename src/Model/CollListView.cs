/*
 * Holds one flattened collection row as a mutable record: person details, department id,
 * collection time, upload flag and type, an iris record id, four iris strings, four image strings
 * and a department short name. Each public camelCase property reads and writes its own upper-case
 * private field directly, with no validation, conversion or change notification, so any value a
 * caller sets is returned unchanged. Unset strings stay null, Int64 fields stay 0 and DateTime
 * fields stay DateTime.MinValue, so a reader cannot tell an unset value from a stored zero or
 * minimum.
 */
using System;

namespace irisDataBase.Model
{
    /// <summary>
    /// Each property pairs one-to-one with a backing field, so adding a column means adding both,
    /// and no property reads any field but its own.
    /// </summary>
    public class CollListView
    {
        private Int64 ID;

        public Int64 id
        {
            get { return ID; }
            set { ID = value; }
        }
        private string STAFF_NO;

        public string staffNo
        {
            get { return STAFF_NO; }
            set { STAFF_NO = value; }
        }
        private string NAME;

        public string name
        {
            get { return NAME; }
            set { NAME = value; }
        }
        private string SEX;

        public string sex
        {
            get { return SEX; }
            set { SEX = value; }
        }
        private Int64 DEPTID;

        public Int64 deptId
        {
            get { return DEPTID; }
            set { DEPTID = value; }
        }
        private string ID_CARD_NO;

        public string idCardNo
        {
            get { return ID_CARD_NO; }
            set { ID_CARD_NO = value; }
        }
        /// <summary>
        /// BIRTHDAY is a non-nullable DateTime, so a missing birthday cannot be held as null and
        /// reads back as DateTime.MinValue unless it is set.
        /// </summary>
        private DateTime BIRTHDAY;

        public DateTime birthday
        {
            get { return BIRTHDAY; }
            set { BIRTHDAY = value; }
        }
        private string REMARKS;

        public string remarks
        {
            get { return REMARKS; }
            set { REMARKS = value; }
        }
        /// <summary>
        /// Photo and image data are kept as strings rather than byte arrays, and the class does not
        /// decode, check or limit their content or length.
        /// </summary>
        private string PHOTO_DATA;

        public string photoData
        {
            get { return PHOTO_DATA; }
            set { PHOTO_DATA = value; }
        }
        private string NATION;

        public string nation
        {
            get { return NATION; }
            set { NATION = value; }
        }
        private string CER_AUTH;

        public string cerAuth
        {
            get { return CER_AUTH; }
            set { CER_AUTH = value; }
        }
        private string ADDR;

        public string addr
        {
            get { return ADDR; }
            set { ADDR = value; }
        }
        private DateTime COLL_TIME;

        public DateTime collTime
        {
            get { return COLL_TIME; }
            set { COLL_TIME = value; }
        }
        /// <summary>
        /// FLAG_UPLOAD and COLL_TYPE are free-form strings, and the class imposes no set of allowed
        /// values on them.
        /// </summary>
        private string FLAG_UPLOAD;

        public string flagUpload
        {
            get { return FLAG_UPLOAD; }
            set { FLAG_UPLOAD = value; }
        }
        private string COLL_TYPE;

        public string collType
        {
            get { return COLL_TYPE; }
            set { COLL_TYPE = value; }
        }
        private Int64 IRIS_ID;

        public Int64 irisId
        {
            get { return IRIS_ID; }
            set { IRIS_ID = value; }
        }
        /// <summary>
        /// The four iris strings and four image strings are independent fields: setting one slot
        /// does not touch the others, and none of them has to be present.
        /// </summary>
        private string IRIS_L1;

        public string irisL1
        {
            get { return IRIS_L1; }
            set { IRIS_L1 = value; }
        }
        private string IRIS_L2;

        public string irisL2
        {
            get { return IRIS_L2; }
            set { IRIS_L2 = value; }
        }
        private string IRIS_R1;

        public string irisR1
        {
            get { return IRIS_R1; }
            set { IRIS_R1 = value; }
        }
        private string IRIS_R2;

        public string irisR2
        {
            get { return IRIS_R2; }
            set { IRIS_R2 = value; }
        }
        private string IMAGE_L1_DATA;

        public string imageL1Data
        {
            get { return IMAGE_L1_DATA; }
            set { IMAGE_L1_DATA = value; }
        }
        private string IMAGE_L2_DATA;

        public string imageL2Data
        {
            get { return IMAGE_L2_DATA; }
            set { IMAGE_L2_DATA = value; }
        }
        private string IMAGE_R1_DATA;

        public string imageR1Data
        {
            get { return IMAGE_R1_DATA; }
            set { IMAGE_R1_DATA = value; }
        }
        private string IMAGE_R2_DATA;

        public string imageR2Data
        {
            get { return IMAGE_R2_DATA; }
            set { IMAGE_R2_DATA = value; }
        }
        private string SIMPLENAME;

        public string simplename
        {
            get { return SIMPLENAME; }
            set { SIMPLENAME = value; }
        }
    }
}
