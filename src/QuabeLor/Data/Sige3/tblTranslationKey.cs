/*
 * A DataObject record of one Text; Translations reads its ID and Text as KeyID and KeyText.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTranslationKey : DataObject
    {
        public tblTranslationKey()
        {
        }

        public tblTranslationKey(Database db)
            : base(db)
        {
        }

        public string Text { get; set; }
    }
}
