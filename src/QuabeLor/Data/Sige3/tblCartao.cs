/*
 * One card per row: its owner refUtilizador, the long CardNumber and Serial text, issue and expiry
 * dates, an Estado from Enums2.CartaoEstados and a refCartaoTipo key. ValidadeActiva is a separate
 * bool stored next to DataValidade.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblCartao : DataObject
    {
        public tblCartao()
        {
        }

        public tblCartao(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long CardNumber { get; set; }
        public string Serial { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataValidade { get; set; }
        public bool ValidadeActiva { get; set; }
        public QuabeLor.Types.Enums2.CartaoEstados Estado { get; set; }
        public long refCartaoTipo { get; set; }
    }
}
