/*
 * Tests of a student's timetable, her current-day info, picture and name, access records, portal
 * information, the web menu and translations, through the Web list classes and the controllers.
 * The constructor seeds Ana in class 10A, a Matemática subject with a background colour and an
 * active school year with UsaHorarioTurma set. Lessons are added only against the class, through
 * Aula, which can also attach a room to the lesson.
 */
using System;
using System.IO;
using System.Linq;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.Disciplinas;
using QuabeLor.Business.NotasFaltas;
using QuabeLor.Business.PortalInformacao;
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Horarios;
using QuabeLor.Business.Web.Menu;
using QuabeLor.Core.Acessos;
using QuabeLor.Data.Sige3;
using QuabeLor.Regional;
using QuabeLor.Sige3.Business;
using WebData.SIGE.PT;
using Xunit;

namespace WebData.Tests
{
    public class HorarioTests : TestBase
    {
        /// <summary>
        /// Set in the constructor; xUnit builds a new instance of this class for each test, so each
        /// test seeds them anew.
        /// </summary>
        private readonly Utilizador Ana;
        private readonly Turma Turma;
        private readonly Disciplina Mat;

        public HorarioTests()
        {
            Ana = Add(new Utilizador(Db) { Nome = "Ana Sá" });
            Turma = Add(new Turma(Db) { Nome = "10A" });
            Add(new tblTurmaUtilizador(Db) { refTurma = Turma.ID, refUtilizador = Ana.ID });
            // The unchecked cast keeps the bit pattern 0xFF0000FF as a negative int; below,
            // WebHorarioList shows all eight hex digits and AulaController only the low six
            // ("0000FF").
            Mat = Add(new Disciplina(Db) { Nome = "Matemática", Sigla = "MAT", CorFundo = unchecked((int)0xFF0000FF) });
            AnoLectivo ano = Add(new AnoLectivo(Db) { Ano = 2026, Activo = true });
            // Ana has no lessons of her own, so these tests expect her timetable to come through
            // her class link together with this flag.
            Add(new UtilizadorAnoLectivo(Db) { refUtilizador = Ana.ID, refAnoLectivo = ano.ID, UsaHorarioTurma = true });
        }

        /// <summary>
        /// Every test passes times on 2000-01-01, so only the time of day and DiaDaSemana carry
        /// meaning.
        /// </summary>
        private Horario Aula(DayOfWeek dia, DateTime inicio, DateTime fim, string sala = null)
        {
            Horario h = Add(new Horario(Db) { refTurma = Turma.ID, refDisciplina = Mat.ID, DiaDaSemana = dia, Inicio = inicio, Fim = fim });
            if (sala != null) Add(new HorarioSala(Db) { refHorario = h.ID, SalaNome = sala });
            return h;
        }

        [Fact]
        public void TimetableOfTheClassInWeekOrderWithRoomsAndTeachers()
        {
            // Lessons are Sunday 10-11, Monday 9-10 in Lab 1, and Monday 8-9, added out of order.
            DateTime d = new DateTime(2000, 1, 1);
            Aula(DayOfWeek.Sunday, d.AddHours(10), d.AddHours(11));
            Horario h = Aula(DayOfWeek.Monday, d.AddHours(9), d.AddHours(10), "Lab 1");
            Aula(DayOfWeek.Monday, d.AddHours(8), d.AddHours(9));
            Utilizador prof = Add(new Utilizador(Db) { Nome = "Rui" });
            Add(new HorarioSalaProfessor(Db) { refHorarioSala = h.Salas[0].ID, refProfessor = prof.ID });

            WebHorarioList l = new WebHorarioList();
            l.SelectByUtilizadorID(Ana.ID);
            // WebHorarioList sorts by day and then start time, with Sunday as 0: Sunday, Monday
            // 08:00, Monday 09:00.
            Assert.Equal(new[] { 0, 1, 1 }, l.List.Select(x => x.DiaDaSemana));
            Assert.Equal("Rui", l.List.Single(x => x.HoraInicio == "09:00").Professores.Single());
            Assert.Equal("FF0000FF", l.List[0].BackColor);

            var aulas = AulaController.GetByUtilizador(Ana.ID);
            // AulaController instead puts Sunday last and keeps Monday in time order, so aulas[1]
            // is the 09:00 lesson in Lab 1.
            Assert.Equal(new[] { "Monday", "Monday", "Sunday" }, aulas.Select(a => a.Dia.ToString()));
            Assert.Equal("Lab 1", aulas[1].Sala);
            Assert.Equal("0000FF", aulas[0].CorBack);
            Assert.Empty(AulaController.GetByUtilizador(99));
        }

        [Fact]
        public void AFullWeekListsEachDayInTimeOrder()
        {
            DateTime d = new DateTime(2000, 1, 1);
            // Five days (Monday = 1 to Friday = 5) with seven lessons each, starting from 08:00 to
            // 14:00: 35 rows.
            for (int dia = 1; dia <= 5; dia++)
                for (int hora = 8; hora < 15; hora++)
                    Aula((DayOfWeek)dia, d.AddHours(hora), d.AddHours(hora + 1));

            WebHorarioList l = new WebHorarioList();
            l.SelectByUtilizadorID(Ana.ID);
            string[] aulas = l.List.Select(x => x.DiaDaSemana + " " + x.HoraInicio).ToArray();
            // Sorting these strings is a valid check because the day is one digit and HoraInicio
            // is zero-padded: "1 08:00" < "1 14:00" < "2 08:00".
            Assert.Equal(aulas.OrderBy(a => a), aulas);
        }

        [Fact]
        public void InfoBeforeBetweenAndAfterTheDaysClasses()
        {
            DateTime agora = Sige3AppBase.Now;
            // Within five minutes of midnight, the offsets of -2 to +3 minutes below would cross
            // into another day, so the test returns early there.
            if (agora.TimeOfDay < TimeSpan.FromMinutes(5) || agora.TimeOfDay > TimeSpan.FromMinutes(24 * 60 - 5)) return;
            // m(n) is today's time of day shifted n minutes, on the fixed date: at 10:30, m(2) is
            // 10:32.
            Func<int, DateTime> m = n => new DateTime(2000, 1, 1).Add(agora.TimeOfDay).AddMinutes(n);
            // With only a later lesson, the next room is known, but Ana is not yet in class hours.
            Horario depois = Aula(agora.DayOfWeek, m(2), m(3), "Sala 3");
            Assert.Equal("Sala 3", UtilizadorController.GetInfo(Ana.ID).ProximaSala);
            Assert.False(UtilizadorController.GetInfo(Ana.ID).EmHorarioDeAulas);

            // An earlier lesson now ends before the later one starts, so she is between classes,
            // and the next lesson shows the later one's start as HH:mm.
            Aula(agora.DayOfWeek, m(-2), m(-1));
            UtilizadorInfoAssert(true, m(2).ToString("HH:mm"));

            // Once the later lesson is marked deleted, only the earlier one is left: she is past
            // the day's classes and the next lesson reads "-".
            depois.deleted = QuabeLor.Data.Deleteds.Deleted;
            depois.Update();
            UtilizadorInfoAssert(false, "-");

            // An entrance one minute ago sets DeuEntrada, and an unknown user gives null info.
            Add(new UtilizadorAcesso(Db) { refUtilizador = Ana.ID, Data = agora.AddMinutes(-1), InOut = AcessoSentido.Entrada });
            Assert.True(UtilizadorController.GetInfo(Ana.ID).DeuEntrada);
            Assert.Null(UtilizadorController.GetInfo(99));
        }

        private void UtilizadorInfoAssert(bool emAulas, string proxima)
        {
            var info = UtilizadorController.GetInfo(Ana.ID);
            Assert.Equal(emAulas, info.EmHorarioDeAulas);
            Assert.Equal(proxima, info.ProximaAula);
        }

        [Fact]
        public void PictureAndName()
        {
            // A 2x2 bitmap is saved as PNG and stored; GetImage must return it as Base64 JPEG,
            // checked by the FF D8 start-of-image marker.
            string png = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(2, 2)) b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            tblImagem img = Add(new tblImagem(Db) { Dados = File.ReadAllBytes(png) });
            Ana.refImagem = img.ID;
            Ana.Update();

            byte[] jpeg = Convert.FromBase64String(UtilizadorController.GetImage(Ana.ID));
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2));
            Assert.Equal("", UtilizadorController.GetImage(99));
            // The name comes back URL-encoded as UTF-8: the space becomes '+' and 'á' becomes
            // %c3%a1.
            Assert.Equal("Ana+S%c3%a1", UtilizadorController.GetNome(Ana.ID));
            Assert.True(UtilizadorController.MarcarRegistoUtilizadorSIGEPT(Ana.ID, true).Ok);
            Assert.True(UtilizadorController.MarcarRegistoEncarregadoSIGEPT(Ana.ID, true).Ok);
            // Registering the guardian is read back from a fresh load of the user.
            Assert.True(Utilizador.GetByID(Ana.ID).EncarregadoRegistadoSIGEPT);
            File.Delete(png);
        }

        [Fact]
        public void AccessesOfTheLastThreeMonthsAndOfAPoint()
        {
            // refLocal hard-codes 1, so the test expects Portaria, the first tblLocal row, to get
            // ID 1.
            Add(new tblLocal(Db) { Nome = "Portaria" });
            AcessoPonto porta = Add(new AcessoPonto(Db) { Nome = "Porta Norte", refLocal = 1 });
            // Three exits, 100 days, 10 days and 0 days back, each one minute earlier so that none
            // lies in the future.
            foreach (int dias in new[] { -100, -10, 0 })
                Add(new UtilizadorAcesso(Db) { refUtilizador = Ana.ID, refAcessoPonto = porta.ID, Data = Sige3AppBase.Now.AddDays(dias).AddMinutes(-1), InOut = AcessoSentido.Saida, Motivo = "OK" });

            WebAcessoList l = new WebAcessoList();
            l.SelectByUtilizadorID(Ana.ID);
            // Only the last three months count by user, so the 100-day exit is left out; the list
            // by point below keeps all 3.
            Assert.Equal(2, l.List.Count);
            Assert.Equal("Portaria", l.List[0].Local);
            Assert.Equal(1, l.List[0].Tipo);
            l = new WebAcessoList();
            l.SelectByPontoAcesso(porta.ID);
            Assert.Equal(3, l.List.Count);

            // With these two trailing arguments exactly one access is expected, an exit read as
            // authorised.
            var pagina = AcessoController.GetByUtilizador(Ana.ID, 2, 1);
            Assert.Equal(AcessoSentido.Saida, pagina.Single().Sentido);
            Assert.True(pagina.Single().Autorizado);
        }

        [Fact]
        public void PortalInformationMenuAndTranslations()
        {
            Add(new PortalInformacao(Db) { refChaveLocalizacao = 7, Titulo = "Férias", Texto = "Até janeiro" });
            WebInformacaoList info = new WebInformacaoList();
            info.SelectByChaveLocalizacaoID(7);
            Assert.Equal("Férias", info.List.Single().Titulo);

            // Refeições gets ID 1 here, which the two sub-items reference, as the hard-coded
            // refMenuItemPai = 1 expects.
            Add(new MenuItem(Db) { Nome = "Refeições", Ordem = 1 });
            Add(new MenuItem(Db) { Nome = "Marcar", refMenuItemPai = 1, Ordem = 2 });
            Add(new MenuItem(Db) { Nome = "Histórico", refMenuItemPai = 1, Ordem = 1 });
            Add(new MenuItem(Db) { Nome = "Mensagens", Ordem = 2 });
            WebMenuLineList menu = new WebMenuLineList();
            menu.SelectAllItems();
            // Top-level items come first, by Ordem, with ParentID 0; then the children of
            // Refeições by their own Ordem, so Histórico (1) comes before Marcar (2).
            Assert.Equal(new[] { "Refeições", "Mensagens", "Histórico", "Marcar" }, menu.List.Select(x => x.Name));
            Assert.Equal(new long[] { 0, 0, 1, 1 }, menu.List.Select(x => x.ParentID));
            Assert.Equal(new[] { "Histórico", "Marcar" }, menu.List[0].GetSubItens().List.Select(x => x.Name));
            Assert.Equal(1, menu.List[0].GetSubItens().List[0].ParentID);

            // The translation row points at en.ID, but the list below is selected by 2, the
            // ExternalID.
            Language en = Add(new Language(Db) { Nome = "English", ExternalID = 2, Cultura = "en-GB", MoneySymbol = "£", DecimalPlaces = 2 });
            Add(new tblTranslationKey(Db) { Text = "Saldo" });
            Add(new tblTranslationText(Db) { refTranslationKey = 1, refLanguage = en.ID, Text = "Balance" });
            WebTraducaoList t = new WebTraducaoList();
            t.SelectByLanguageID(2);
            Assert.Equal("Saldo,Balance", t.List[0].KeyAndValue);
            // Pairs that were not seeded as keys also appear: a weekday pair and the money symbol
            // taken from MoneySymbol.
            Assert.Contains("Segunda,Monday", t.List.Select(x => x.KeyAndValue));
            Assert.Contains("#Money.Symbol,£", t.List.Select(x => x.KeyAndValue));
        }
    }
}
