/*
 * Name and value pair stored as two strings; Valor has no typed form here.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblParametro : DataObject
    {
        public tblParametro()
        {
        }

        public tblParametro(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public string Valor { get; set; }
    }
}
