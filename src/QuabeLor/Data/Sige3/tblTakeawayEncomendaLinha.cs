/*
 * A DataObject record of a refProduto number and a Quant under a refTakeawayEncomendas number.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTakeawayEncomendaLinha : DataObject
    {
        public tblTakeawayEncomendaLinha()
        {
        }

        public tblTakeawayEncomendaLinha(Database db)
            : base(db)
        {
        }

        public long refTakeawayEncomendas { get; set; }
        public long refProduto { get; set; }
        /// <summary>
        /// Quant is a double, so it takes fractions.
        /// </summary>
        public double Quant { get; set; }
    }
}
