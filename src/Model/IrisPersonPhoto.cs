/*
 * Pairs a person id with that person's photo data held as a string, through plain read-write
 * properties.
 */
namespace irisDataBase.Model
{
    public class IrisPersonPhoto
    {
        private long personId;


        public long PersonId
        {
            get { return personId; }
            set { personId = value; }
        }
        private string photoData;

        public string PhotoData
        {
            get { return photoData; }
            set { photoData = value; }
        }
    }
}
