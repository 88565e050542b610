using System;
using QuabeLor.Regional;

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
            throw new NotImplementedException();
        }

        /// <summary>
        /// The text in the selected language, or the text itself when it has no translation.
        /// </summary>
        public static string Translate(string texto)
        {
            throw new NotImplementedException();
        }
    }
}
