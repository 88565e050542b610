using System;
using System.Globalization;

namespace QuabeLor
{
    /// <summary>
    /// Conversions of values to the texts that the portal shows.
    /// </summary>
    public static class MioConv
    {
        private static readonly CultureInfo Portugues = CultureInfo.GetCultureInfo("pt-PT");

        public static string ToStr(decimal valor)
        {
            return valor.ToString("0.00", Portugues);
        }

        public static string MoneyToStr(decimal valor)
        {
            return ToStr(valor) + " €";
        }

        public static string DateTimeToStr(DateTime data, bool segundos)
        {
            return data.ToString(segundos ? "dd-MM-yyyy HH:mm:ss" : "dd-MM-yyyy HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sortable text of a date and time, as the portal's readers take it.
        /// </summary>
        public static string DataToMXReader(DateTime data)
        {
            return data.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    public static class MioCompare
    {
        /// <summary>
        /// Calendar days from a to b: 0 on the same day, below 0 when b is earlier than a.
        /// </summary>
        public static int Dates(DateTime a, DateTime b)
        {
            return (b.Date - a.Date).Days;
        }

        /// <summary>
        /// Compares the hour and minute of day only.
        /// </summary>
        public static int TimeHM(DateTime a, DateTime b)
        {
            return (a.Hour * 60 + a.Minute).CompareTo(b.Hour * 60 + b.Minute);
        }

        public static bool TimeIsGratherThan(DateTime a, DateTime b)
        {
            return TimeHM(a, b) > 0;
        }
    }

    public static class EnumT
    {
        /// <summary>
        /// The name of the value, or its number when the enum has no such member.
        /// </summary>
        public static string ToString(Enum valor)
        {
            return valor.ToString();
        }
    }
}
