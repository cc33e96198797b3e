/*
 * Holds one person record: id, delete flag, create and update times, name, sex, department id, ID
 * card number, remarks, type, code, photo, operation id, duty, nation, birthday and card type.
 * Every property simply reads or writes its own field, so no value is required, trimmed or checked
 * against any other.
 */
using System;

namespace irisDataBase.Model
{
    public class Person
    {
        private long id;
        /// <summary>
        /// Delflag is a string, so deletion state is whatever text the caller stores, and the class
        /// neither filters nor interprets it.
        /// </summary>
        private string delflag;
        /// <summary>
        /// Createtime and Updatetime are not filled automatically; both stay DateTime.MinValue
        /// until assigned, and nothing keeps Updatetime at or after Createtime.
        /// </summary>
        private DateTime createtime, updatetime;
        private string name, sex;
        private long deptid;
        private string idCardNo;
        private string remarks;
        private string personType;
        private string personCode;
        /// <summary>
        /// photo is a string, unlike the Image held by PersonView, so any conversion between the
        /// two happens outside this class.
        /// </summary>
        private string photo;
        private string oprationId;
        private string duty;
        private string nation;
        private DateTime birthday;
        private string cardType;
        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Delflag
        {
            get { return delflag; }
            set { delflag = value; }
        }
        public DateTime Createtime
        {
            get { return createtime; }
            set { createtime = value; }
        }
        public DateTime Updatetime
        {
            get { return updatetime; }
            set { updatetime = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Sex
        {
            get { return sex; }
            set { sex = value; }
        }
        public long Deptid
        {
            get { return deptid; }
            set { deptid = value; }
        }
        public string IdCardNo
        {
            get { return idCardNo; }
            set { idCardNo = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public string PersonType
        {
            get { return personType; }
            set { personType = value; }
        }
        public string PersonCode
        {
            get { return personCode; }
            set { personCode = value; }
        }
        public string Photo
        {
            get { return photo; }
            set { photo = value; }
        }
        public string OprationId
        {
            get { return oprationId; }
            set { oprationId = value; }
        }
        public string Duty
        {
            get { return duty; }
            set { duty = value; }
        }
        public string Nation
        {
            get { return nation; }
            set { nation = value; }
        }
        public DateTime Birthday
        {
            get { return birthday; }
            set { birthday = value; }
        }
        public string CardType
        {
            get { return cardType; }
            set { cardType = value; }
        }
    }
}
