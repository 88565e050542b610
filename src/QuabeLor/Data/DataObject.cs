/*
 * Maps one table row onto an object by reflection. The table name and columns come from the
 * nearest base class named tbl…. Load, Select, Insert and UpdateRow all use that same column list,
 * so property names must match column names. Reads skip rows whose deleted value is not 0. Write
 * failures are caught and reported through ErrorMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace QuabeLor.Data
{
    /// <summary>
    /// Only Activo (0) rows are returned by Select, Obter and DataList queries, so Inativo rows are
    /// hidden just like Deleted ones.
    /// </summary>
    public enum Deleteds
    {
        Activo = 0,
        Deleted = 1,
        Inativo = 2
    }

    /// <summary>
    /// One row of a table. The columns are the public settable properties of the row class named
    /// tbl&lt;Table&gt;; the business class that derives from it adds only logic.
    /// </summary>
    [Serializable]
    public abstract class DataObject
    {
        [NonSerialized]
        private Database _Database;
        /// <summary>
        /// Empty until a write fails; a later successful write does not clear it.
        /// </summary>
        private string _ErrorMsg = "";
        private long _ID;
        private Deleteds _deleted;

        protected DataObject()
        {
        }

        protected DataObject(Database db)
        {
            _Database = db;
        }

        [XmlIgnore]
        public Database Database
        {
            get { return _Database ?? QuabeLor.Sige3.Business.Sige3AppBase.Database; }
            set { _Database = value; }
        }

        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public Deleteds deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }

        internal static Type RowType(Type t)
        {
            // Walks up from the runtime type. For UtilizadorClasse deriving from
            // tblUtilizadorClasse, it returns tblUtilizadorClasse. A type with no tbl ancestor is
            // returned as it is.
            for (Type b = t; b != null && b != typeof(DataObject); b = b.BaseType)
                if (b.Name.StartsWith("tbl")) return b;
            return t;
        }

        internal static string TableName(Type t)
        {
            return RowType(t).Name.Substring(3);
        }

        internal static PropertyInfo[] Columns(Type t)
        {
            Type row = RowType(t);
            List<PropertyInfo> cols = new List<PropertyInfo>();
            // Collects declared public read-write properties from the row class up through
            // DataObject, so ID and deleted are columns too. Properties added by business
            // subclasses above the row class are never columns.
            for (Type b = row; b != null && b != typeof(object); b = b.BaseType)
                cols.AddRange(b.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.Name != "Database"));
            return cols.ToArray();
        }

        internal void Load(Dictionary<string, object> linha)
        {
            foreach (PropertyInfo p in Columns(GetType()))
            {
                object valor;
                // Columns missing from the row map leave the property unchanged. The map matches
                // names without regard to case.
                if (linha.TryGetValue(p.Name, out valor))
                    p.SetValue(this, Database.FromDb(valor, p.PropertyType), null);
            }
        }

        public string ErrorMsg()
        {
            return _ErrorMsg;
        }

        protected void SetErrorMsg(string msg)
        {
            _ErrorMsg = msg;
        }

        public virtual bool Select(long id)
        {
            List<Dictionary<string, object>> linhas = Database.Query("SELECT * FROM " + TableName(GetType()) + " WHERE ID = @p0 AND deleted = 0", id);
            if (linhas.Count == 0) return false;
            Load(linhas[0]);
            return true;
        }

        /// <summary>
        /// Inserts the row under a new ID and returns it; 0 or less on failure, with ErrorMsg set.
        /// </summary>
        public virtual long Insert()
        {
            try
            {
                // ID is left out so that SQLite assigns it. The other values bind in column order
                // as @p0, @p1, and so on.
                PropertyInfo[] cols = Columns(GetType()).Where(p => p.Name != "ID").ToArray();
                string sql = "INSERT INTO " + TableName(GetType()) + " (" + string.Join(", ", cols.Select(p => p.Name)) +
                             ") VALUES (" + string.Join(", ", cols.Select((p, i) => "@p" + i)) + ")";
                Database.ExecuteNonQuery(sql, cols.Select(p => p.GetValue(this, null)).ToArray());
                ID = Database.LastInsertRowId();
                return ID;
            }
            catch (Exception ex)
            {
                _ErrorMsg = ex.Message;
                return -1;
            }
        }

        public virtual bool Update()
        {
            return UpdateRow();
        }

        public bool UpdateRow()
        {
            try
            {
                PropertyInfo[] cols = Columns(GetType()).Where(p => p.Name != "ID").ToArray();
                List<object> valores = cols.Select(p => p.GetValue(this, null)).ToList();
                // ID is bound last, after the SET values. With 4 columns, the WHERE clause uses
                // @p4.
                valores.Add(ID);
                string sql = "UPDATE " + TableName(GetType()) + " SET " + string.Join(", ", cols.Select((p, i) => p.Name + " = @p" + i)) +
                             " WHERE ID = @p" + cols.Length;
                if (Database.ExecuteNonQuery(sql, valores.ToArray()) > 0) return true;
                // Zero affected rows means no row has this ID. The UPDATE does not filter on
                // deleted.
                _ErrorMsg = "O registo " + ID + " não existe.";
                return false;
            }
            catch (Exception ex)
            {
                _ErrorMsg = ex.Message;
                return false;
            }
        }

        public bool UpdateOrInsert()
        {
            // A positive ID is treated as an existing row. New objects start at ID 0 and are
            // inserted.
            if (ID > 0) return Update();
            return Insert() > 0;
        }

        /// <summary>
        /// The row with this ID, or null when there is none.
        /// </summary>
        public static T Obter<T>(Database db, long id) where T : DataObject
        {
            // T must have a constructor that takes a Database.
            T item = (T)Activator.CreateInstance(typeof(T), db);
            return item.Select(id) ? item : null;
        }
    }
}
