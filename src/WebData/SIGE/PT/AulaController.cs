/*
 * Builds a user's weekly class timetable. It fetches the user and sorts their schedule entries by
 * weekday, with Sunday placed last, and then by start time of day. Each entry becomes an Aula with
 * short-format hours, comma-joined room names and hex colours. An unknown user id returns an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Horarios;
using QuabeLor.Sige3.Business;

namespace WebData.SIGE.PT
{
    public class AulaController : Controller
    {
        public static List<Sige.pt.Business.DataObjects.Aula> GetByUtilizador(Int64 utilizadorid)
        {
            var u = Utilizador.GetByID(utilizadorid);

            List<Sige.pt.Business.DataObjects.Aula> lista = new List<Sige.pt.Business.DataObjects.Aula>();
            if (u == null)
                return lista;


            var horario = u.Horario;
            // Domingo is given the key 7 so it sorts after days whose enum values are below 7.
            // Entries on the same day are ordered only by time of day, so the date part of Inicio
            // has no effect.
            horario.Sort((p, j) =>
            {
                int diap = (p.DiaDaSemana == QuabeLor.Types.Enums2.DiasSemana.Domingo) ? 7 : (int)p.DiaDaSemana;
                int diaj = (j.DiaDaSemana == QuabeLor.Types.Enums2.DiasSemana.Domingo) ? 7 : (int)j.DiaDaSemana;

                if (diap == diaj)
                    return Comparer<TimeSpan>.Default.Compare(p.Inicio - p.Inicio.Date, j.Inicio - j.Inicio.Date);

                return Comparer<int>.Default.Compare(diap, diaj);
            });

            return horario.ConvertAll(Convert);
        }

        public static Sige.pt.Business.DataObjects.Aula Convert(Horario horario)
        {
            var aula = new Sige.pt.Business.DataObjects.Aula();
            aula.Dia = horario.DiaDaSemana;
            aula.ID = horario.ID;
            aula.Disciplina = horario.DisciplinaNome;
            aula.HoraInicio = horario.Inicio.ToShortTimeString();
            aula.HoraFim = horario.Fim.ToShortTimeString();
            // Room names are joined with a comma and no space, so an entry with no rooms gets an
            // empty string.
            aula.Sala = string.Join(",", horario.Salas.ConvertAll(p => p.SalaNome).ToArray());
            // Masking with 0xFFFFFF drops the alpha byte, and PadLeft keeps six uppercase hex
            // digits. For example, ARGB 0xFF00A0FF becomes "00A0FF".
            aula.CorBack = (horario.DisciplinaBackColor.ToArgb() & 0xFFFFFF).ToString("X").PadLeft(6, '0');
            aula.CorTexto = (horario.DisciplinaTextColor.ToArgb() & 0xFFFFFF).ToString("X").PadLeft(6, '0');
            aula.Sigla = horario.DisciplinaSigla;

            return aula;
        }
    }
}
