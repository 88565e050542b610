/*
 * Builds a per-subject absence summary for a user in the active school year. The user's grade rows
 * are walked in order, and each change of subject name starts a new Falta from that row. Every row
 * then adds a Nota for its period. A fresh list of the user's periods is loaded for each subject,
 * and periods are removed as rows cover them. When a subject closes, any period still left gets a
 * "-" placeholder, so each Falta lists its real notes first and then its missing periods.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Core;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Horarios;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.NotasFaltas;
using QuabeLor.Data.Sige3;
using Sige.pt.Business.DataObjects;

namespace WebData.SIGE.PT
{
    public static class FaltaController 
    {
        public static List<Falta> GetByUtilizador(Int64 utilizadorid)
        {
            NotasUtilizadorList notasuserlist = new NotasUtilizadorList(Sige3AppBase.Database);
            notasuserlist.SelectByUtilizadorAnoLectivo(utilizadorid, AnoLectivo.GetActivo().Ano);

            List<Sige.pt.Business.DataObjects.Falta> faltas = new List<Sige.pt.Business.DataObjects.Falta>();
            Falta faltaActual = null;

            NotasPeriodoList periodos = NotasPeriodoList.GetAll(Sige3AppBase.Database);
            periodos.SelectByUtilizador(utilizadorid, Sige3AppBase.AnoLectivoID);

            foreach (NotasUtilizador nu in notasuserlist)
            {
                // Grouping depends on rows of the same subject being adjacent. If one subject's
                // rows are split apart, that subject produces two Falta entries.
                if (faltaActual == null || faltaActual.Disciplina != nu.DisciplinaNome)
                {
                    // Before starting a new subject, the previous subject is given placeholders
                    // for the periods it never covered.
                    if (faltaActual != null)
                    {
                        periodos.ForEach
                        (
                            delegate(NotasPeriodo p)
                            {
                                faltaActual.Notas.Add
                                (
                                    new Sige.pt.Business.DataObjects.Nota
                                    {
                                        Observacoes = "",
                                        Periodo = p.Nome,
                                        Valor = "-"
                                    }
                                );
                             }
                        );
                    }

                    faltaActual = Convert(nu);
                    faltas.Add(faltaActual);                    

                    // The list is reloaded for each new subject because Remove has already
                    // consumed the previous subject's copy.
                    periodos = NotasPeriodoList.GetAll(Sige3AppBase.Database);
                    periodos.SelectByUtilizador(utilizadorid, Sige3AppBase.AnoLectivoID);
                }

                faltaActual.Notas.Add
                (
                    new Nota 
                    {
                        Observacoes = nu.Observacao,
                        Periodo = nu.NomePeriodo,
                        Valor = nu.Nota
                    }
                );
                // Marks this period as covered so it gets no placeholder. For example, with
                // periods 1, 2 and 3 and rows for 1 and 3, only period 2 gets "-".
                periodos.Remove(p => p.ID == nu.refNotasPeriodo);
           }

            // Closes the last subject, which the loop never finishes because no later subject
            // change follows it. With no rows at all, an empty list is returned.
            if (faltaActual != null)
            {
                periodos.ForEach
                (
                    delegate(NotasPeriodo p)
                    {
                        faltaActual.Notas.Add(new Nota { Observacoes = "", Periodo = p.Nome, Valor = "-" });
                    }
                );
            }

            return faltas;
        }

		public static Falta Convert(NotasUtilizador nota)
		{
            var falta = new Falta();
            falta.ID = nota.ID;
            falta.Disciplina = nota.DisciplinaNome;
            falta.FaltasInjustificadas = nota.FaltasInjustificadas;
            falta.FaltasJustificadas =  nota.FaltasJustificadas;
            // The colour comes from the row's Disciplina.ColorBack, masked to six hex RGB digits
            // in the same way as in AulaController.
            falta.CorBack = (nota.Disciplina.ColorBack.ToArgb() & 0xFFFFFF).ToString("X").PadLeft(6,'0');

            return falta;
		}
    }
}
