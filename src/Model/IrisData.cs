/*
 * Holds one person's iris record: a record id, person id, ID card number, three left and three
 * right iris codes as byte arrays, and three left and three right images as strings. Each property
 * exposes its field directly; a getter returns the same array instance it holds, so changing that
 * array changes the data here, and a setter keeps the caller's array rather than a copy. No slot
 * is required, so any of the six codes or images may be null.
 */
namespace irisDataBase.Model
{
    public class IrisData
    {
        private long id;
        private long personId;
        private string idCardNo;
        private byte[] leftIrisCode1;
        private byte[] leftIrisCode2;
        /// <summary>
        /// LeftIrisCode2 sits among the field declarations but behaves like every other property,
        /// since declaration order has no effect.
        /// </summary>
        public byte[] LeftIrisCode2
        {
            get { return leftIrisCode2; }
            set { leftIrisCode2 = value; }
        }
        private byte[] leftIrisCode3;
        private byte[] rightIrisCode1;
        private byte[] rightIrisCode2;
        private byte[] rightIrisCode3;
        /// <summary>
        /// Images are strings while codes are byte arrays, so the code and image for the same slot
        /// are set independently and can disagree.
        /// </summary>
        private string leftImage1;
        private string leftImage2;
        private string leftImage3;
        private string rightImage1;
        private string rightImage2;
        private string rightImage3;
        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public long PersonId
        {
            get { return personId; }
            set { personId = value; }
        }
        public string IdCardNo
        {
            get { return idCardNo; }
            set { idCardNo = value; }
        }
        public byte[] LeftIrisCode1
        {
            get { return leftIrisCode1; }
            set { leftIrisCode1 = value; }
        }
        public byte[] LeftIrisCode3
        {
            get { return leftIrisCode3; }
            set { leftIrisCode3 = value; }
        }
        public byte[] RightIrisCode1
        {
            get { return rightIrisCode1; }
            set { rightIrisCode1 = value; }
        }
        public byte[] RightIrisCode2
        {
            get { return rightIrisCode2; }
            set { rightIrisCode2 = value; }
        }
        public byte[] RightIrisCode3
        {
            get { return rightIrisCode3; }
            set { rightIrisCode3 = value; }
        }
        public string LeftImage1
        {
            get { return leftImage1; }
            set { leftImage1 = value; }
        }
        public string LeftImage2
        {
            get { return leftImage2; }
            set { leftImage2 = value; }
        }
        public string LeftImage3
        {
            get { return leftImage3; }
            set { leftImage3 = value; }
        }
        public string RightImage1
        {
            get { return rightImage1; }
            set { rightImage1 = value; }
        }
        public string RightImage2
        {
            get { return rightImage2; }
            set { rightImage2 = value; }
        }
        public string RightImage3
        {
            get { return rightImage3; }
            set { rightImage3 = value; }
        }
    }
}
