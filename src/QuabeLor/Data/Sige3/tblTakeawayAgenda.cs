/*
 * A DataObject record placing a refProduto at a refPosto and refPeriodo on a Data, with a
 * DataLimiteReserva time and int Peso and TempoPreparacao.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblTakeawayAgenda : DataObject
    {
        public tblTakeawayAgenda()
        {
        }

        public tblTakeawayAgenda(Database db)
            : base(db)
        {
        }

        public long refProduto { get; set; }
        public long refPosto { get; set; }
        public long refPeriodo { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataLimiteReserva { get; set; }
        public int Peso { get; set; }
        public int TempoPreparacao { get; set; }
    }
}
