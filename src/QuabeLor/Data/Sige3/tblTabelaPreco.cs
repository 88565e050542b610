/*
 * A DataObject record with a single Nome text, null until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTabelaPreco : DataObject
    {
        public tblTabelaPreco()
        {
        }

        public tblTabelaPreco(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
    }
}
