/*
 * Record exposing only a DisplayName, with an empty or a Database-taking constructor.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblEscola : DataObject
    {
        public tblEscola()
        {
        }

        public tblEscola(Database db)
            : base(db)
        {
        }

        public string DisplayName { get; set; }
    }
}
