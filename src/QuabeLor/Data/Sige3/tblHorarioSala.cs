/*
 * Attaches a SalaNome text to a schedule entry through the long refHorario key.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblHorarioSala : DataObject
    {
        public tblHorarioSala()
        {
        }

        public tblHorarioSala(Database db)
            : base(db)
        {
        }

        public long refHorario { get; set; }
        public string SalaNome { get; set; }
    }
}
