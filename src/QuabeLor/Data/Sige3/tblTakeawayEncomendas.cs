/*
 * A DataObject record of refUtilizador, refRefeitorio, refPeriodo and refDocumento numbers with a
 * DataEncomenda and a HoraEncomenda.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblTakeawayEncomendas : DataObject
    {
        public tblTakeawayEncomendas()
        {
        }

        public tblTakeawayEncomendas(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refRefeitorio { get; set; }
        public long refPeriodo { get; set; }
        public long refDocumento { get; set; }
        public DateTime DataEncomenda { get; set; }
        /// <summary>
        /// HoraEncomenda is a full DateTime, not a TimeSpan, so it carries a date too.
        /// </summary>
        public DateTime HoraEncomenda { get; set; }
    }
}
