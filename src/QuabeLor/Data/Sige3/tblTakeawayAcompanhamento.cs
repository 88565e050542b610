/*
 * A DataObject record of a refProduto number and an int Peso, both 0 until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTakeawayAcompanhamento : DataObject
    {
        public tblTakeawayAcompanhamento()
        {
        }

        public tblTakeawayAcompanhamento(Database db)
            : base(db)
        {
        }

        public long refProduto { get; set; }
        public int Peso { get; set; }
    }
}
