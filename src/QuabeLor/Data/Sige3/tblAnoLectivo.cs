/*
 * Named year record with a numeric Ano and an Activo flag, built empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblAnoLectivo : DataObject
    {
        public tblAnoLectivo()
        {
        }

        public tblAnoLectivo(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public int Ano { get; set; }
        public bool Activo { get; set; }
    }
}
