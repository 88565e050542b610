/*
 * Static helpers that look up a user by ID and hand back single pieces of it: the photo as Base64
 * JPEG, a URL-encoded name, the balance, a meal flag, and a summary of today's timetable. Each
 * call does its own lookup and shares no state with the others. An unknown ID gives an empty or
 * default value instead of an exception. The two Marcar methods change one registration flag, save
 * it, and report the outcome as a Result.
 */
using System;
using QuabeLor;
using QuabeLor.Business.Utilizadores;
using System.Web;
using System.Web.Services;
using System.IO;
using System.Drawing.Imaging;
using WebData.SIGE.PT.DataObjects;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Utilizadores.Horarios;

namespace WebData.SIGE.PT
{
    public class UtilizadorController : System.Web.Mvc.Controller
    {
        public static string GetImage(long UtilizadorID)
        {
            Utilizador ut = Utilizador.GetByID(UtilizadorID);

            return GetImageAsString(ut);
        }

        private static string GetImageAsString(Utilizador ut)
        {
            // An unknown user and a user with no image both give an empty string.
            if (ut == null || ut.ImagemBmp == null) return "";
            MemoryStream ms = new MemoryStream();

            // The stored bitmap is always re-encoded as JPEG, whatever format it was loaded from.
            ut.ImagemBmp.Save(ms, ImageFormat.Jpeg);

            return Convert.ToBase64String(ms.ToArray());
        }

        public static string GetNome(long UtilizadorID)
        {
            Utilizador ut = Utilizador.GetByID(UtilizadorID);
            if (ut == null) return "";
            // Encoded so the name can go into a URL; for example, spaces become '+'.
            return HttpUtility.UrlEncode(ut.Nome);
        }

        public static SaldoResult GetSaldo(long UtilizadorID)
        {
            Utilizador ut = Utilizador.GetByID(UtilizadorID);

            // An unknown user reads as a balance of 0, the same as a real zero balance.
            if (ut == null) return new SaldoResult() { Saldo = 0 };
            return new SaldoResult() { Saldo = ut.Conta.SaldoInv };
        }

        public static bool TemRefeicoesMultiplas(long UtilizadorID)
        {
            Utilizador ut = Utilizador.GetByID(UtilizadorID);

            if (ut == null) return false;
            return ut.RefeicoesMultiplas;
        }



        public static QuabeLor.Core.Result MarcarRegistoUtilizadorSIGEPT(long UID, bool Value)
        {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UID);
            if (ut == null) return QuabeLor.Core.Result.Error("UtilizadorID desconhecido");
            ut.UtilizadorRegistadoSIGEPT = Value;
            // If the save fails, the record's own error message is passed back and the flag change
            // is not stored.
            if (!ut.Update()) return QuabeLor.Core.Result.Error(ut.ErrorMsg());
            return QuabeLor.Core.Result.NewOk();
        }

        public static QuabeLor.Core.Result MarcarRegistoEncarregadoSIGEPT(long UID, bool Value)
        {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UID);
            if (ut == null) return QuabeLor.Core.Result.Error("UtilizadorID desconhecido");
            ut.EncarregadoRegistadoSIGEPT = Value;
            if (!ut.Update()) return QuabeLor.Core.Result.Error(ut.ErrorMsg());
            return QuabeLor.Core.Result.NewOk();
        }

        public static UtilizadorInfo GetInfo(long UtilizadorID)
        {
            Utilizador ut = Utilizador.GetByID(UtilizadorID);

            if (ut == null) return null;

            UtilizadorInfo ret = new UtilizadorInfo();

            ret.DeuEntrada = ut.Acessos.IsIn();

            // Disciplinas

            HorarioList horarios = new HorarioList(Sige3AppBase.Database);

            // The school-year setting decides whether lessons come from the user's class
            // timetables or from a personal timetable.
            if (ut.UtilizadorAnoLectivo.UsaHorarioTurma)
            {
                horarios.SelectByTurmas(ut.Turmas);
            }
            else
            {
                horarios.SelectByUtilizador(ut);
            }

            // Only today's entries are kept, and they are sorted by start time, so index 0 is the
            // earliest lesson.
            horarios.RemoveAll(p => p.DiaDaSemana != Sige3AppBase.Now.DayOfWeek);
            horarios.Sort((p, j) => QuabeLor.MioCompare.TimeHM(p.Inicio, j.Inicio));

            // With no lessons today, EmHorarioDeAulas and the Proxima fields are left at their
            // defaults.
            if (horarios.Count > 0)
            {
                // The end time is taken from the entry that starts last, not from the latest end
                // time.
                ret.EmHorarioDeAulas = QuabeLor.MioCompare.TimeIsGratherThan(Sige3AppBase.Now, horarios[0].Inicio) && QuabeLor.MioCompare.TimeIsGratherThan(horarios[horarios.Count - 1].Fim, Sige3AppBase.Now);
                
                // If the first lesson has not started yet, it is the next one.
                if (QuabeLor.MioCompare.TimeIsGratherThan(horarios[0].Inicio, Sige3AppBase.Now))
                {
					ret.ProximaAula = horarios[0].Inicio.ToString("HH:mm");
                    ret.ProximaDisciplina = horarios[0].DisciplinaNome;
                    ret.ProximaSala = string.Join("/", horarios[0].Salas.ConvertAll<string>(p=>p.SalaNome).ToArray());
                }
                else
                {
					// For lessons at 08:00, 10:00 and 14:00 and a time of 11:00, this finds index
					// 2 (14:00). The result is -1 when no lesson is left, and dashes are shown.
					int nextIndex = horarios.FindIndex(p => QuabeLor.MioCompare.TimeIsGratherThan(p.Inicio, Sige3AppBase.Now));
					if (nextIndex >= 0 && horarios.Count - 1 >= nextIndex)
					{
						ret.ProximaAula = horarios[nextIndex].Inicio.ToString("HH:mm");
						ret.ProximaDisciplina = horarios[nextIndex].DisciplinaNome;
						ret.ProximaSala = string.Join("/", horarios[nextIndex].Salas.ConvertAll<string>(p => p.SalaNome).ToArray());
					}
					else
					{
						ret.ProximaAula = "-";
						ret.ProximaDisciplina = "-";
						ret.ProximaSala = "-";
					}
                }
            }

            return ret;
        }
    }

    public class SaldoResult
    {
        private decimal _Saldo;
        public decimal Saldo
        {
            get { return _Saldo; }
            set { _Saldo = value; }
        }
    }
}
