/*
 * Named record with a refAnoLectivo key and an int Ordem, built empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblNotasPeriodo : DataObject
    {
        public tblNotasPeriodo()
        {
        }

        public tblNotasPeriodo(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public long refAnoLectivo { get; set; }
        public int Ordem { get; set; }
    }
}
