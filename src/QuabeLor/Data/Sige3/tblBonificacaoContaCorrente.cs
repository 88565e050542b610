/*
 * One movement for a user, keyed by refUtilizador and dated DataMovimento, tied to an InvoiceNo
 * and a Nome, with points earned and points deducted kept as two separate ints plus a Validade
 * date.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblBonificacaoContaCorrente : DataObject
    {
        public tblBonificacaoContaCorrente()
        {
        }

        public tblBonificacaoContaCorrente(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public DateTime DataMovimento { get; set; }
        public string InvoiceNo { get; set; }
        public string Nome { get; set; }
        public int PontosGanhos { get; set; }
        public int pontosDescontados { get; set; }
        public DateTime Validade { get; set; }
    }
}
