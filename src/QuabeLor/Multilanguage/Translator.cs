using System;
using QuabeLor.Regional;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Multilanguage
{
    /// <summary>
    /// Translates the application's texts into the selected language.
    /// </summary>
    public static class Translator
    {
        private static Translations _Translations;

        public static Translations Translations
        {
            get { return _Translations; }
        }

        public static void FillFromDB()
        {
            _Translations = new Translations(Sige3AppBase.Database);
        }

        /// <summary>
        /// The text in the selected language, or the text itself when it has no translation.
        /// </summary>
        public static string Translate(string texto)
        {
            if (_Translations == null || RegionalSettings.SelectedLanguage == null) return texto;
            Translation t = _Translations.GetTranslationList(RegionalSettings.SelectedLanguage.ExternalID).Find(x => x.Key.Text == texto);
            return t == null ? texto : t.Text;
        }
    }
}
