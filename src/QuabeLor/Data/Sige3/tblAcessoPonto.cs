/*
 * Row type holding a Nome, an Endereco text and a refLocal key; only the second constructor passes
 * a Database to DataObject.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblAcessoPonto : DataObject
    {
        public tblAcessoPonto()
        {
        }

        public tblAcessoPonto(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public string Endereco { get; set; }
        public long refLocal { get; set; }
    }
}
