/*
 * Item with Nome, Url, a refMenuItemPai key and an int Ordem, built empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMenuItem : DataObject
    {
        public tblMenuItem()
        {
        }

        public tblMenuItem(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public string Url { get; set; }
        public long refMenuItemPai { get; set; }
        public int Ordem { get; set; }
    }
}
