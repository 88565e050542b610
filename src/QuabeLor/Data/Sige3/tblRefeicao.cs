/*
 * One meal record for a user: refeitorio, product, period, rule and document-line keys, a Data, a
 * decimal Preco and an IsMulta flag.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblRefeicao : DataObject
    {
        public tblRefeicao()
        {
        }

        public tblRefeicao(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refRefeitorio { get; set; }
        public long refProduto { get; set; }
        public long refPeriodo { get; set; }
        public long refRefeicaoRegra { get; set; }
        public long refDocumentoLinha { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// Quantidade, Consumidas and Anuladas are independent ints; corAgendaRefeicao carries
        /// matching Anuladas and Consumidas alongside Marcadas.
        /// </summary>
        public int Quantidade { get; set; }
        public int Consumidas { get; set; }
        public int Anuladas { get; set; }
        public decimal Preco { get; set; }
        public bool IsMulta { get; set; }
    }
}
