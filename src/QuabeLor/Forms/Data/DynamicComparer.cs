using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace QuabeLor.Forms.Data
{
    /// <summary>
    /// Compares items by a property named in a text such as "Nome DESC" (ASC when no order is
    /// given); the property is looked up on the item type, or on T when none is given.
    /// </summary>
    public class DynamicComparer<T> : IComparer<T>
    {
        private readonly PropertyInfo _Property;
        private readonly bool _Descendente;

        public DynamicComparer(string ordem, Type itemType)
        {
            string[] partes = ordem.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            _Property = (itemType ?? typeof(T)).GetProperty(partes[0]) ?? typeof(T).GetProperty(partes[0]);
            _Descendente = partes.Length > 1 && partes[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
        }

        public int Compare(T x, T y)
        {
            object a = x == null ? null : _Property.GetValue(x, null);
            object b = y == null ? null : _Property.GetValue(y, null);
            int r = Comparer.Default.Compare(a, b);
            return _Descendente ? -r : r;
        }
    }
}
