/*
 * One grade row with refUtilizador, refDisciplina and refNotasPeriodo keys; Nota is stored as
 * text, not a number, beside Observacao and two int absence counts.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblNotasUtilizador : DataObject
    {
        public tblNotasUtilizador()
        {
        }

        public tblNotasUtilizador(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refDisciplina { get; set; }
        public long refNotasPeriodo { get; set; }
        public string Nota { get; set; }
        public string Observacao { get; set; }
        public int FaltasJustificadas { get; set; }
        public int FaltasInjustificadas { get; set; }
    }
}
