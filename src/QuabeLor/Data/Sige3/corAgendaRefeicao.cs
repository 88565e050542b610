using System;

namespace QuabeLor.Data.Sige3
{
    /// <summary>
    /// The data of one meal of the agenda as one user sees it: the agenda row's references and
    /// dishes, and how many the user booked and ate.
    /// </summary>
    public class corAgendaRefeicao
    {
        public long AgendaID { get; set; }
        public DateTime Dia { get; set; }
        public long refProduto { get; set; }
        public long refPeriodo { get; set; }
        public long refRefeitorio { get; set; }
        public long refRefeicaoRegra { get; set; }
        public long EmentaPrato1 { get; set; }
        public long EmentaPrato2 { get; set; }
        public long EmentaSopa { get; set; }
        public long EmentaSobremesa { get; set; }
        public int Marcadas { get; set; }
        public int Anuladas { get; set; }
        public int Consumidas { get; set; }
    }
}
