using System;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Data
{
    /// <summary>
    /// A list of rows of one table; each named Select is one parameterised where-clause.
    /// </summary>
    [Serializable]
    public class DataList<T> : List<T> where T : DataObject
    {
        [NonSerialized]
        private Database _Database;

        public DataList()
        {
        }

        public DataList(Database db)
        {
            _Database = db;
        }

        public Database Database
        {
            get { return _Database ?? QuabeLor.Sige3.Business.Sige3AppBase.Database; }
            set { _Database = value; }
        }

        public virtual void SelectAll()
        {
            Select("1 = 1");
        }

        /// <summary>
        /// Replaces the contents with the rows that match; values are bound as @p0, @p1, ...
        /// </summary>
        protected void Select(string where, params object[] valores)
        {
            Clear();
            AddRange(Query(Database, where, valores));
        }

        public static List<T> Query(Database db, string where, params object[] valores)
        {
            List<T> res = new List<T>();
            foreach (Dictionary<string, object> linha in db.Query("SELECT * FROM " + DataObject.TableName(typeof(T)) + " WHERE deleted = 0 AND " + where, valores))
            {
                T item = (T)Activator.CreateInstance(typeof(T), db);
                item.Load(linha);
                res.Add(item);
            }
            return res;
        }

        /// <summary>
        /// The first row, or null when the list is empty.
        /// </summary>
        public T FirstOrDefault()
        {
            return Count > 0 ? this[0] : null;
        }

        public void SortById()
        {
            Sort((a, b) => a.ID.CompareTo(b.ID));
        }

        public void Remove(Predicate<T> match)
        {
            RemoveAll(match);
        }

        /// <summary>
        /// Joins each item to the row of other whose ID is the item's key.
        /// </summary>
        public void Fill<TOther>(IEnumerable<TOther> other, Func<T, long> key, Action<T, TOther> setter) where TOther : DataObject
        {
            Dictionary<long, TOther> porID = new Dictionary<long, TOther>();
            foreach (TOther o in other)
                if (o != null && !porID.ContainsKey(o.ID)) porID.Add(o.ID, o);
            foreach (T item in this)
            {
                TOther o;
                if (porID.TryGetValue(key(item), out o)) setter(item, o);
            }
        }
    }
}
