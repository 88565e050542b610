/*
 * A DataObject record of one Text; Translations joins refTranslationKey to a key's ID and looks up
 * refLanguage through Obter.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTranslationText : DataObject
    {
        public tblTranslationText()
        {
        }

        public tblTranslationText(Database db)
            : base(db)
        {
        }

        public long refTranslationKey { get; set; }
        public long refLanguage { get; set; }
        public string Text { get; set; }
    }
}
