/*
 * A DataObject record pairing a refRefeicaoAgenda number with a refRefeitorio number; both stay 0
 * until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblRefeicaoAgendaRefeitorio : DataObject
    {
        public tblRefeicaoAgendaRefeitorio()
        {
        }

        public tblRefeicaoAgendaRefeitorio(Database db)
            : base(db)
        {
        }

        public long refRefeicaoAgenda { get; set; }
        public long refRefeitorio { get; set; }
    }
}
