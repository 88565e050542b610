/*
 * One timetable slot: refUtilizador, refTurma and refDisciplina keys, a System.DayOfWeek, and
 * Inicio and Fim stored as full DateTime values kept apart from the weekday.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblHorario : DataObject
    {
        public tblHorario()
        {
        }

        public tblHorario(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refTurma { get; set; }
        public long refDisciplina { get; set; }
        public System.DayOfWeek DiaDaSemana { get; set; }
        public DateTime Inicio { get; set; }
        public DateTime Fim { get; set; }
    }
}
