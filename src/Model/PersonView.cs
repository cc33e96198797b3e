/*
 * Holds display data for one person through get and set methods instead of properties: name, sex,
 * department name, ID card number, a photo string and a System.Drawing.Image.
 */
using System.Drawing;

namespace irisDataBase.Model
{
    public class PersonView
    {
        private long id;
        private string name;
        private string sex;
        private string deptName;
        private string idCardNo;
        private string photo;
        /// <summary>
        /// The Image is held by reference and never disposed here, so whoever creates it controls
        /// its lifetime, and passing one Image to two views shares a single object.
        /// </summary>
        private Image photoData;
        public void setName(string name)
        {
            this.name = name;
        }
        public void setSex(string sex)
        {
            this.sex = sex;
        }
        public void setDeptName(string deptName)
        {
            this.deptName = deptName;
        }
        public void setPhoto(string photo)
        {
            this.photo = photo;
        }
        public long getId()
        {
            return id;
        }
        public string getName()
        {
            return name;
        }
        public string getSex()
        {
            return sex;
        }
        public string getDeptName()
        {
            return deptName;
        }
        public string getPhoto()
        {
            return photo;
        }
        public void setIdCardNo(string idCardNo)
        {
            this.idCardNo = idCardNo;
        }
        public string getIdCardNo()
        {
            return idCardNo;
        }
        public Image getPhotoData()
        {
            return photoData;
        }
        public void setPhotoData(Image photoData)
        {
            this.photoData = photoData;
        }
    }
}
