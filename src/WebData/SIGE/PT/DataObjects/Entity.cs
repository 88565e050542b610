/*
 * Plain data object carrying an ID, a role and a name. Each property reads and writes its own
 * backing field with no checks, so a new instance holds ID 0 and null Role and Name.
 */
namespace WebData.SIGE.PT.DataObjects
{
    public class Entity
    {
        private long _ID;
        public long ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }

        private string _Role;
        public string Role
        {
            get
            {
                return _Role;
            }
            set
            {
                _Role = value;
            }
        }

        private string _Name;
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
    }
}
