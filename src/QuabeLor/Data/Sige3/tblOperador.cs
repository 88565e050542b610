/*
 * Named operator record linked to a user through refUtilizador, built empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblOperador : DataObject
    {
        public tblOperador()
        {
        }

        public tblOperador(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public long refUtilizador { get; set; }
    }
}
