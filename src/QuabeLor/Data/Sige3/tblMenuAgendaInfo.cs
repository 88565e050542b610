/*
 * Flat row carrying agenda, period and product values side by side: RefeicaoAgendaID, Data,
 * refRefeitorio, the period id and name, product id and Nome, and ComponenteNome. Tipo here is a
 * plain int, while tblMenuAgendaComponente types it as MenuComponenteTipos.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblMenuAgendaInfo : DataObject
    {
        public tblMenuAgendaInfo()
        {
        }

        public tblMenuAgendaInfo(Database db)
            : base(db)
        {
        }

        public long RefeicaoAgendaID { get; set; }
        public DateTime Data { get; set; }
        public long refRefeitorio { get; set; }
        public long ProdPeriodoID { get; set; }
        public string PeriodoNome { get; set; }
        public long ProdutoID { get; set; }
        public string Nome { get; set; }
        public string ComponenteNome { get; set; }
        public int Tipo { get; set; }
    }
}
