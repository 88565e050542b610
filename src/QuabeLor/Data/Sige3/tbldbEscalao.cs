/*
 * A DataObject record with one Nome text, null until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tbldbEscalao : DataObject
    {
        public tbldbEscalao()
        {
        }

        public tbldbEscalao(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
    }
}
