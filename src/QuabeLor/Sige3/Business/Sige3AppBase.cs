using System;
using System.Collections.Generic;
using QuabeLor.Business.Entidades;
using QuabeLor.Data;
using QuabeLor.Types.Enums;

namespace QuabeLor.Sige3.Business
{
    /// <summary>
    /// What the code reads statically: the database, the clock, the school year and the companies.
    /// Start opens a database file and sets it going.
    /// </summary>
    public class Sige3AppBase
    {
        private static Database _Database;
        private static Database _Principal;
        private static EntidadeList _Entidades;
        private static Dictionary<string, Database> _Abertas = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
        private static Sige3AppBase _Instance = new Sige3AppBase();
        private static AppInfo _Info = new AppInfo();

        public static Database Database
        {
            get { return _Database; }
        }

        public static DateTime Now
        {
            get { return _Database.GetNow(); }
        }

        /// <summary>
        /// The active school year's ID, 0 when none is active.
        /// </summary>
        public static long AnoLectivoID
        {
            get
            {
                QuabeLor.Business.NotasFaltas.AnoLectivo ano = QuabeLor.Business.NotasFaltas.AnoLectivo.GetActivo();
                return ano == null ? 0 : ano.ID;
            }
        }

        public static Sige3AppBase Instance
        {
            get { return _Instance; }
        }

        public static AppInfo Info
        {
            get { return _Info; }
        }

        public static EntidadeList Entidades
        {
            get { return _Entidades; }
        }

        /// <summary>
        /// Opens the database file (creating its tables when new) and makes it the current one;
        /// the companies are read from it.
        /// </summary>
        public static void Start(string ficheiro)
        {
            foreach (Database aberta in _Abertas.Values) aberta.Close();
            _Abertas.Clear();
            _Principal = Abrir(ficheiro);
            _Database = _Principal;
            _Entidades = new EntidadeList(_Principal);
            _Entidades.SelectAll();
            Entidade actual = _Entidades.Find(e => e.Principal) ?? (_Entidades.Count > 0 ? _Entidades[0] : new Entidade(_Principal));
            // The main company comes first, so that its documents win a lookup by ID across companies.
            if (_Entidades.Remove(actual)) _Entidades.Insert(0, actual);
            _Principal.EntidadeActual = actual;
        }

        private static Database Abrir(string ficheiro)
        {
            string caminho = System.IO.Path.GetFullPath(ficheiro);
            Database db;
            if (!_Abertas.TryGetValue(caminho, out db))
            {
                db = new Database(caminho);
                _Abertas.Add(caminho, db);
            }
            return db;
        }

        /// <summary>
        /// Points Database at the company's own file, or at the main file when it names none.
        /// </summary>
        public static void MudarEntidade(Entidade e)
        {
            _Database = string.IsNullOrEmpty(e.Ficheiro) ? _Principal : Abrir(e.Ficheiro);
            _Database.EntidadeActual = e;
        }

        public static void MudarEntidadeSeNecessarioPrincipal()
        {
            Entidade principal = _Entidades.Find(e => e.Principal);
            if (principal != null && (_Database.EntidadeActual == null || _Database.EntidadeActual.ID != principal.ID))
                MudarEntidade(principal);
        }

        public QuabeLor.Core.Result CheckSecurity(ActionType action, string actionName)
        {
            return SecurityNS.Securities.CheckSecurity(action, actionName);
        }
    }

    public class AppInfo
    {
        /// <summary>
        /// This machine's name, the point of sale that the data server works as.
        /// </summary>
        public string Computer
        {
            get { return Environment.MachineName; }
        }
    }
}
