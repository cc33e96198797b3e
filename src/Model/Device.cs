/*
 * Holds one device record: an int id plus seven strings for code, name, IP, type, door code,
 * in/out type and description. Properties pass values straight to fields with no parsing, so DevIp
 * is not checked as an address and InoutType accepts any string.
 */
namespace irisDataBase.Model
{
    //设备类
    public class Device
    {
        private int id;
        /// <summary>
        /// All seven text fields stay null until set.
        /// </summary>
        private string devCode, devName, devIp, devType;
        private string doorCode, inoutType, description;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string DevCode
        {
            get { return devCode; }
            set { devCode = value; }
        }
        public string DevName
        {
            get { return devName; }
            set { devName = value; }
        }
        public string DevIp
        {
            get { return devIp; }
            set { devIp = value; }
        }
        public string DevType
        {
            get { return devType; }
            set { devType = value; }
        }
        public string DoorCode
        {
            get { return doorCode; }
            set { doorCode = value; }
        }
        public string InoutType
        {
            get { return inoutType; }
            set { inoutType = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
}
