/*
 * Wraps translation records for web serialization and builds per-language lists of them.
 * WebTraducaoList loads the translation store from the database on its first construction and
 * keeps it in a static field that every later instance reuses. SelectByLanguageID takes that
 * language's translations, appends generated entries for weekday names, month names and money
 * formatting from the regional settings, and fills the list. Each item is a WebTraducao,
 * serialized as a single "key,text" string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using QuabeLor.Regional;
using QuabeLor.Data;
using QuabeLor.Multilanguage;

namespace WebData
{
    /// <summary>
    /// Read-only view over a Translation kept in WebBase's Internal slot; Internal must be set
    /// before any property is read.
    /// </summary>
    public class WebTraducao : WebBase
    {
        public WebTraducao()
        { }

        [XmlIgnore]
        public Translation Internal
        {
            get { return (Translation)base.Internal; }
            set { base.Internal = value; }
        }

        /// <summary>
        /// The only member of this class serialized to XML, because the others carry XmlIgnore; for
        /// key "Maio" with text "May" it yields "Maio,May". The setter discards its value but keeps
        /// the property read/write, which XmlSerializer needs in order to emit it.
        /// </summary>
        public string KeyAndValue
        {
            get { return Internal.Key.Text + "," + Internal.Text; }
            set { }
        }

        [XmlIgnore]
        public string Key
        {
            get { return Internal.Key.Text; }
            set { }
        }

        [XmlIgnore]
        public string Value
        {
            get { return Internal.Text; }
            set { }
        }
    }

    public class WebTraducaoList : WebListBase<WebTraducao>
    {
        long _LanguageID;
        /// <summary>
        /// Static, so the database load in the constructor runs only while this is still null;
        /// later instances share the same store.
        /// </summary>
        static Translations _Translations;

        public WebTraducaoList()
        {
            if (_Translations == null)
            {
                QuabeLor.Multilanguage.Translator.FillFromDB();
                _Translations = Translator.Translations;
            }
        }

        /// <summary>
        /// Selects the language in RegionalSettings first, because the day and month lookups below
        /// read SelectedLanguage. That selection stays in effect after this method returns.
        /// </summary>
        public void SelectByLanguageID(long LanguageID)
        {
            _LanguageID = LanguageID;
            RegionalSettings.SelectLanguageByExternalID(LanguageID);
            List<Translation> trs = _Translations.GetTranslationList(LanguageID);
            // Index 0 of DateDays goes under key "Domingo" and index 6 under "Sabado"; months 0 to
            // 11 map to "Janeiro" through "Dezembro".
            Add(trs, "Domingo", RegionalSettings.SelectedLanguage.Settings.DateDays[0]);
            Add(trs, "Segunda", RegionalSettings.SelectedLanguage.Settings.DateDays[1]);
            Add(trs, "Terça", RegionalSettings.SelectedLanguage.Settings.DateDays[2]);
            Add(trs, "Quarta", RegionalSettings.SelectedLanguage.Settings.DateDays[3]);
            Add(trs, "Quinta", RegionalSettings.SelectedLanguage.Settings.DateDays[4]);
            Add(trs, "Sexta", RegionalSettings.SelectedLanguage.Settings.DateDays[5]);
            Add(trs, "Sabado", RegionalSettings.SelectedLanguage.Settings.DateDays[6]);
            Add(trs, "Janeiro", RegionalSettings.SelectedLanguage.Settings.DateMonths[0]);
            Add(trs, "Fevereiro", RegionalSettings.SelectedLanguage.Settings.DateMonths[1]);
            Add(trs, "Março", RegionalSettings.SelectedLanguage.Settings.DateMonths[2]);
            Add(trs, "Abril", RegionalSettings.SelectedLanguage.Settings.DateMonths[3]);
            Add(trs, "Maio", RegionalSettings.SelectedLanguage.Settings.DateMonths[4]);
            Add(trs, "Junho", RegionalSettings.SelectedLanguage.Settings.DateMonths[5]);
            Add(trs, "Julho", RegionalSettings.SelectedLanguage.Settings.DateMonths[6]);
            Add(trs, "Agosto", RegionalSettings.SelectedLanguage.Settings.DateMonths[7]);
            Add(trs, "Setembro", RegionalSettings.SelectedLanguage.Settings.DateMonths[8]);
            Add(trs, "Outubro", RegionalSettings.SelectedLanguage.Settings.DateMonths[9]);
            Add(trs, "Novembro", RegionalSettings.SelectedLanguage.Settings.DateMonths[10]);
            Add(trs, "Dezembro", RegionalSettings.SelectedLanguage.Settings.DateMonths[11]);
            Add(trs, "#Money.Symbol", RegionalSettings.Money.MoneySymbol);
            Add(trs, "#Money.DecimalPlaces", RegionalSettings.Money.DecimalPlaces.ToString());
            Fill(trs);
        }

        /// <summary>
        /// Wraps a plain text as a Translation with key id 0 and a null first argument, so these
        /// entries are built here rather than read from the loaded store.
        /// </summary>
        void Add(List<Translation> trs, string Key, string Text)
        {
            Key vkey = new Key(Key, 0);
            Translation vt = new Translation(null, vkey, new NewTranslationResult(Text, 0));
            trs.Add(vt);
        }

        /// <summary>
        /// Returns a new list with the source's page count and only the requested page's items, as
        /// supplied by the base helper.
        /// </summary>
        public override object GetPage(int PageNumber)
        {
            WebTraducaoList vData = new WebTraducaoList();
            vData.NumerodePaginas = NumerodePaginas;
            vData.AddRange(GetPage(this, PageNumber));

            return vData;
        }
    }
}
