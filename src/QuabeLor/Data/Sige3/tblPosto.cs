/*
 * Record with only a Nome, built empty or with a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblPosto : DataObject
    {
        public tblPosto()
        {
        }

        public tblPosto(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
    }
}
