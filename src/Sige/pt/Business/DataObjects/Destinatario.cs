/*
 * Pairs a long ID with a Name to satisfy INamedEntity, storing both in private fields behind plain
 * get/set properties with no validation; Name stays null until assigned.
 */
using System.Web;
using QuabeLor.Core.Interfaces;

namespace Sige.pt.Business.DataObjects
{
    public class Destinatario : INamedEntity
    {
        private long _ID;
        private string _Name;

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
