/*
 * Record with only a Nome, built empty or with a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblLocal : DataObject
    {
        public tblLocal()
        {
        }

        public tblLocal(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
    }
}
