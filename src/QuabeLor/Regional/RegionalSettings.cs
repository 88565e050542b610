/*
 * Keeps one selected Language in a static field, with its date names and culture, and loads
 * translation texts for Translator to filter per language. SelectLanguageByExternalID must run
 * before SelectedLanguage or Money give anything but null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Regional
{
    /// <summary>
    /// The language the portal shows, with its day and month names and its money format.
    /// </summary>
    public static class RegionalSettings
    {
        /// <summary>
        /// Shared by every caller in the process; each SelectLanguageByExternalID call replaces it.
        /// </summary>
        private static Language _SelectedLanguage;

        public static Language SelectedLanguage
        {
            get { return _SelectedLanguage; }
        }

        /// <summary>
        /// Returns the same object as SelectedLanguage, so MoneySymbol and DecimalPlaces come from
        /// the selected language.
        /// </summary>
        public static Language Money
        {
            get { return _SelectedLanguage; }
        }

        /// <summary>
        /// Selects the language with this external ID; an unknown one selects Portuguese.
        /// </summary>
        public static void SelectLanguageByExternalID(long externalID)
        {
            // Each call queries the database again.
            LanguageList lst = new LanguageList(Sige3AppBase.Database);
            lst.SelectByExternalID(externalID);
            // The fallback keeps the asked ExternalID: for an unknown ID 7, ExternalID is 7,
            // Cultura pt-PT, MoneySymbol € and DecimalPlaces 2.
            _SelectedLanguage = lst.FirstOrDefault() ?? new Language(Sige3AppBase.Database) { ExternalID = externalID, Cultura = "pt-PT", MoneySymbol = "€", DecimalPlaces = 2 };
        }
    }

    public class Language : tblLanguage
    {
        public Language()
        {
        }

        public Language(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// Returns the object itself, not a copy.
        /// </summary>
        public Language Settings
        {
            get { return this; }
        }

        private DateTimeFormatInfo Formato
        {
            // A null or empty Cultura uses pt-PT; an unknown name makes GetCultureInfo throw
            // CultureNotFoundException.
            get { return CultureInfo.GetCultureInfo(string.IsNullOrEmpty(Cultura) ? "pt-PT" : Cultura).DateTimeFormat; }
        }

        /// <summary>
        /// The names of the days, Sunday first.
        /// </summary>
        public string[] DateDays
        {
            // Index by (int)DayOfWeek, so Monday is 1.
            get { return Formato.DayNames; }
        }

        public string[] DateMonths
        {
            // 13 entries, the last one empty; month m sits at index m - 1, so March is 2.
            get { return Formato.MonthNames; }
        }
    }

    public class LanguageList : DataList<Language>
    {
        public LanguageList()
        {
        }

        public LanguageList(Database db)
            : base(db)
        {
        }

        public void SelectByExternalID(long externalID)
        {
            // externalID is passed as the @p0 parameter, not written into the filter text.
            Select("ExternalID = @p0", externalID);
        }
    }

    /// <summary>
    /// Read-only pair of a key's text and ID, filled from KeyText and KeyID.
    /// </summary>
    public class Key
    {
        private string _Text;
        private long _ID;

        public Key(string text, long id)
        {
            _Text = text;
            _ID = id;
        }

        public string Text
        {
            get { return _Text; }
        }

        public long ID
        {
            get { return _ID; }
        }
    }

    /// <summary>
    /// Same shape as Key, filled from a translation row's Text and ID.
    /// </summary>
    public class NewTranslationResult
    {
        private string _Text;
        private long _ID;

        public NewTranslationResult(string text, long id)
        {
            _Text = text;
            _ID = id;
        }

        public string Text
        {
            get { return _Text; }
        }

        public long ID
        {
            get { return _ID; }
        }
    }

    /// <summary>
    /// A key's text in one language.
    /// </summary>
    public class Translation
    {
        private Language _Language;
        private Key _Key;
        private NewTranslationResult _Resultado;

        public Translation(Language language, Key key, NewTranslationResult resultado)
        {
            _Language = language;
            _Key = key;
            _Resultado = resultado;
        }

        public Language Language
        {
            get { return _Language; }
        }

        public Key Key
        {
            get { return _Key; }
        }

        public string Text
        {
            get { return _Resultado.Text; }
        }
    }

    /// <summary>
    /// Every translation read from the database.
    /// </summary>
    public class Translations
    {
        private readonly List<Translation> _Todas = new List<Translation>();

        public Translations(Database db)
        {
            // Rows flagged deleted on either side are left out; the key-text order carries into
            // each list GetTranslationList returns.
            const string sql = "SELECT k.ID AS KeyID, k.Text AS KeyText, t.ID, t.Text, t.refLanguage FROM TranslationText t JOIN TranslationKey k ON k.ID = t.refTranslationKey AND k.deleted = 0 WHERE t.deleted = 0 ORDER BY k.Text";
            foreach (Dictionary<string, object> linha in db.Query(sql))
            {
                // One Obter lookup per row; when it gives null, the row is skipped.
                Language l = DataObject.Obter<Language>(db, Convert.ToInt64(linha["refLanguage"]));
                if (l != null)
                    _Todas.Add(new Translation(l, new Key((string)linha["KeyText"], Convert.ToInt64(linha["KeyID"])), new NewTranslationResult((string)linha["Text"], Convert.ToInt64(linha["ID"]))));
            }
        }

        /// <summary>
        /// The translations of the language with this external ID.
        /// </summary>
        public List<Translation> GetTranslationList(long languageID)
        {
            // Compares against Language.ExternalID, as Translator passes
            // SelectedLanguage.ExternalID; returns a new list each call, empty when nothing
            // matches.
            return _Todas.FindAll(t => t.Language.ExternalID == languageID);
        }
    }
}
