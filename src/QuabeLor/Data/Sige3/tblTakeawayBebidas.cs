/*
 * A DataObject record holding only a refProduto number, 0 until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTakeawayBebidas : DataObject
    {
        public tblTakeawayBebidas()
        {
        }

        public tblTakeawayBebidas(Database db)
            : base(db)
        {
        }

        public long refProduto { get; set; }
    }
}
