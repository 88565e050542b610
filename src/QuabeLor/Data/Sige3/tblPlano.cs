/*
 * Named plan record with an int Tipo, built empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblPlano : DataObject
    {
        public tblPlano()
        {
        }

        public tblPlano(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public int Tipo { get; set; }
    }
}
