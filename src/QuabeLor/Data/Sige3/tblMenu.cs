/*
 * Named menu record pointing at a product through refProduto, built empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMenu : DataObject
    {
        public tblMenu()
        {
        }

        public tblMenu(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public long refProduto { get; set; }
    }
}
