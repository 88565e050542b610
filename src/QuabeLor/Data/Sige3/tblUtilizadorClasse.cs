/*
 * A DataObject record with one Nome text, null until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblUtilizadorClasse : DataObject
    {
        public tblUtilizadorClasse()
        {
        }

        public tblUtilizadorClasse(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
    }
}
