/*
 * A DataObject record holding a Titulo text and an Alergenicos text, both null until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblRefeicaoEmenta : DataObject
    {
        public tblRefeicaoEmenta()
        {
        }

        public tblRefeicaoEmenta(Database db)
            : base(db)
        {
        }

        public string Titulo { get; set; }
        public string Alergenicos { get; set; }
    }
}
