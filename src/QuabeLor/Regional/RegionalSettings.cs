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
        private static Language _SelectedLanguage;

        public static Language SelectedLanguage
        {
            get { return _SelectedLanguage; }
        }

        public static Language Money
        {
            get { return _SelectedLanguage; }
        }

        public static void SelectLanguageByExternalID(long externalID)
        {
            throw new NotImplementedException();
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

        public Language Settings
        {
            get { return this; }
        }

        public string[] DateDays
        {
            get { throw new NotImplementedException(); }
        }

        public string[] DateMonths
        {
            get { throw new NotImplementedException(); }
        }
    }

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
        public List<Translation> GetTranslationList(long languageID)
        {
            throw new NotImplementedException();
        }
    }
}
