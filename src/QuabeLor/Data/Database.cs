/*
 * Wraps one SQLite connection that stays open for the object's lifetime and is set up with the
 * embedded schema when opened. Every command is built by NewCommand, which binds values as @p0,
 * @p1, and so on, converts them through ToDb and attaches the open transaction. DataObject.Load
 * turns the row maps back into typed values through FromDb, so ToDb and FromDb must stay
 * symmetric. A depth counter lets nested callers share one transaction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;
using QuabeLor.Business.Entidades;

namespace QuabeLor.Data
{
    /// <summary>
    /// One SQLite database file over one open connection. Opening it runs the embedded schema,
    /// so a new file is ready to use.
    /// </summary>
    public class Database
    {
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;
        private int _Profundidade;
        private string _Ficheiro;
        private Entidade _EntidadeActual;
        private PropertiesProvider _PropertiesProvider;

        public Database(string ficheiro)
        {
            _Ficheiro = Path.GetFullPath(ficheiro);
            _Connection = new SqliteConnection("Data Source=" + _Ficheiro + ";Version=3");
            _Connection.Open();
            // Runs on every open, so the schema script must be safe to run again on an existing
            // file.
            using (Stream s = typeof(Database).Assembly.GetManifestResourceStream("QuabeLor.Data.Sige3.schema.sql"))
            using (StreamReader sr = new StreamReader(s))
            {
                ExecuteNonQuery(sr.ReadToEnd());
            }
            _PropertiesProvider = new PropertiesProvider(this);
        }

        public string Ficheiro
        {
            get { return _Ficheiro; }
        }

        public string ConnectionString
        {
            get { return _Connection.ConnectionString; }
        }

        public Entidade EntidadeActual
        {
            get { return _EntidadeActual; }
            set { _EntidadeActual = value; }
        }

        public PropertiesProvider PropertiesProvider
        {
            get { return _PropertiesProvider; }
        }

        public bool IsInTransaction
        {
            get { return _Transaction != null; }
        }

        public DateTime GetNow()
        {
            return DateTime.Now;
        }

        public void Close()
        {
            _Connection.Close();
        }

        public void StartTransaction()
        {
            _Transaction = _Connection.BeginTransaction();
            // Starting directly resets the nesting depth to 0.
            _Profundidade = 0;
        }

        public void Commit()
        {
            if (_Transaction == null) return;
            _Transaction.Commit();
            // Clearing the field makes IsInTransaction false, so later commands run outside any
            // transaction.
            _Transaction = null;
        }

        public void Rollback()
        {
            if (_Transaction == null) return;
            _Transaction.Rollback();
            _Transaction = null;
        }

        /// <summary>
        /// Starts a transaction when the caller owns it and none is open; a call made inside an
        /// open transaction only nests, so only the outermost call ends it.
        /// </summary>
        public void StartTransactionIfStartedByMe(bool startedByMe = true)
        {
            if (!startedByMe) return;
            // Example: the outer call opens the transaction at depth 0 and an inner call raises
            // the depth to 1. The inner commit lowers it back to 0, and only the outer commit
            // actually commits.
            if (IsInTransaction) _Profundidade++;
            else StartTransaction();
        }

        public void CommitIfStartedByMe(bool startedByMe = true)
        {
            if (!startedByMe || !IsInTransaction) return;
            if (_Profundidade > 0) _Profundidade--;
            else Commit();
        }

        public void RollbackIfStartedByMe(bool startedByMe = true)
        {
            if (!startedByMe || !IsInTransaction) return;
            // An inner rollback only lowers the depth and undoes nothing. The work is undone only
            // when the outermost caller rolls back.
            if (_Profundidade > 0) _Profundidade--;
            else Rollback();
        }

        private SqliteCommand NewCommand(string sql, object[] valores)
        {
            SqliteCommand cmd = _Connection.CreateCommand();
            cmd.CommandText = sql;
            // Null when no transaction is open, in which case the command autocommits.
            cmd.Transaction = _Transaction;
            for (int i = 0; valores != null && i < valores.Length; i++)
                cmd.Parameters.Add(new SqliteParameter("@p" + i, ToDb(valores[i])));
            return cmd;
        }

        /// <summary>
        /// Dates are kept as sortable text, enums and booleans as integers.
        /// </summary>
        public static object ToDb(object valor)
        {
            if (valor == null) return DBNull.Value;
            // Fixed-format invariant text sorts in date order, so ORDER BY Data and range tests
            // such as Data >= @p1 work on it. Fractions of a second are dropped.
            if (valor is DateTime) return ((DateTime)valor).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (valor is bool) return (bool)valor ? 1 : 0;
            // An enum is stored as its number, so AcessoSentido.Saida is stored as 1.
            if (valor is Enum) return Convert.ToInt64(valor);
            if (valor is decimal) return Convert.ToDouble(valor);
            return valor;
        }

        public static object FromDb(object valor, Type tipo)
        {
            Type t = Nullable.GetUnderlyingType(tipo) ?? tipo;
            // For a non-nullable value type, NULL gives the type's default, such as 0, false or
            // DateTime.MinValue. For Nullable<T> or a reference type it gives null.
            if (valor == null || valor is DBNull)
                return t.IsValueType && t == tipo ? Activator.CreateInstance(t) : null;
            if (t == typeof(DateTime))
                return valor is DateTime ? valor : DateTime.Parse(Convert.ToString(valor, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(valor));
            // Any nonzero integer reads as true.
            if (t == typeof(bool)) return Convert.ToInt64(valor) != 0;
            if (t == typeof(byte[])) return valor as byte[];
            // Converts SQLite's Int64 and double values to the property's own type, such as int or
            // decimal.
            return Convert.ChangeType(valor, t, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs one statement; values are bound in order as @p0, @p1, ...
        /// </summary>
        public int ExecuteNonQuery(string sql, params object[] valores)
        {
            using (SqliteCommand cmd = NewCommand(sql, valores))
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar(string sql, params object[] valores)
        {
            using (SqliteCommand cmd = NewCommand(sql, valores))
            {
                object o = cmd.ExecuteScalar();
                // Both SQL NULL and an empty result come back as null.
                return o is DBNull ? null : o;
            }
        }

        /// <summary>
        /// Each row as a column-name to value map, names compared without case.
        /// </summary>
        public List<Dictionary<string, object>> Query(string sql, params object[] valores)
        {
            List<Dictionary<string, object>> linhas = new List<Dictionary<string, object>>();
            using (SqliteCommand cmd = NewCommand(sql, valores))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    // Keys are matched without case, so DataObject.Load finds columns whatever
                    // their case.
                    Dictionary<string, object> linha = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < r.FieldCount; i++)
                        linha[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                    linhas.Add(linha);
                }
            }
            return linhas;
        }

        public long LastInsertRowId()
        {
            return Convert.ToInt64(ExecuteScalar("SELECT last_insert_rowid()"));
        }

        /// <summary>
        /// A setting from the Parametro table; a missing row gives the type's default.
        /// </summary>
        public T GetParametro<T>(string nome)
        {
            object valor = ExecuteScalar("SELECT Valor FROM Parametro WHERE Nome = @p0 AND deleted = 0", nome);
            // A missing row and a NULL value both give default(T), such as false or 0.
            if (valor == null) return default(T);
            if (typeof(T) == typeof(bool))
            {
                string s = Convert.ToString(valor, CultureInfo.InvariantCulture).Trim().ToLowerInvariant();
                // After trimming, only "1" or "true" in any case reads as true; every other value
                // is false.
                return (T)(object)(s == "1" || s == "true");
            }
            if (typeof(T).IsEnum)
            {
                string s = Convert.ToString(valor, CultureInfo.InvariantCulture);
                long n;
                // Accepts either the number, such as "1", or the member name, matched without
                // regard to case.
                return (T)(long.TryParse(s, out n) ? Enum.ToObject(typeof(T), n) : Enum.Parse(typeof(T), s, true));
            }
            return (T)FromDb(valor, typeof(T));
        }
    }
}
