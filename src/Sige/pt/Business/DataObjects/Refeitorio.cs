/*
 * Implements INamedEntity as a plain pair of Name and long ID with no logic; a new instance has a
 * null Name and ID 0.
 */
using System.Web;
using QuabeLor.Core.Interfaces;

namespace Sige.pt.Business.DataObjects
{
    public class Refeitorio : INamedEntity
    {
        private string _Name;
        private long _ID;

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
    }
}
