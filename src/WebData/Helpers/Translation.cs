/*
 * Maps a DayOfWeek to a Portuguese day-name key, with an empty string for anything that is not one
 * of the seven named days.
 */
using System;

namespace WebData.Helpers
{
    public static class Translation
    {
        public static string GetDayOfWeekKey(DayOfWeek d)
        {
            switch (d)
            {
                case DayOfWeek.Friday: return "Sexta";
                case DayOfWeek.Monday: return "Segunda";
                case DayOfWeek.Saturday: return "Sabado";
                case DayOfWeek.Sunday: return "Domingo";
                case DayOfWeek.Thursday: return "Quinta";
                case DayOfWeek.Tuesday: return "Terça";
                case DayOfWeek.Wednesday: return "Quarta";
                // Reached only for integers cast to DayOfWeek outside 0–6; for example,
                // (DayOfWeek)7 gives "".
                default: return "";
            }
        }
    }
}
