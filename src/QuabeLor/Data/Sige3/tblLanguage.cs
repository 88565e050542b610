/*
 * Language settings row: Nome, an ExternalID, a Cultura string, a MoneySymbol text and an int
 * DecimalPlaces.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblLanguage : DataObject
    {
        public tblLanguage()
        {
        }

        public tblLanguage(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public long ExternalID { get; set; }
        public string Cultura { get; set; }
        public string MoneySymbol { get; set; }
        public int DecimalPlaces { get; set; }
    }
}
