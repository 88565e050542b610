/*
 * Checks how a user's grades, absences, periods, school years and grade publications are listed by
 * the WebData list classes and FaltaController. The constructor stores two school years, with only
 * the later one marked Activo, and three grade periods, one of them in the earlier year. It also
 * stores two subjects, one user and four grade rows. Each fact then reads this data through one
 * list class or controller method and asserts on row order, joined names and how empty or zero
 * grades are shown.
 */
using System;
using System.Linq;
using QuabeLor.Business.Disciplinas;
using QuabeLor.Business.NotasFaltas;
using QuabeLor.Business.Utilizadores;
using WebData.SIGE.PT;
using Xunit;

namespace WebData.Tests
{
    public class NotaTests : TestBase
    {
        private readonly Utilizador Ana;
        /// <summary>
        /// Antigo belongs to the earlier year; Primeiro and Segundo belong to the active year and
        /// are ordered by Ordem 1 and 2.
        /// </summary>
        private readonly NotasPeriodo Antigo, Primeiro, Segundo;
        private readonly Disciplina Mat, Por;

        public NotaTests()
        {
            AnoLectivo passado = Add(new AnoLectivo(Db) { Nome = "2025/2026", Ano = 2025 });
            AnoLectivo actual = Add(new AnoLectivo(Db) { Nome = "2026/2027", Ano = 2026, Activo = true });
            Antigo = Add(new NotasPeriodo(Db) { Nome = "1º P 25", refAnoLectivo = passado.ID, Ordem = 1 });
            Primeiro = Add(new NotasPeriodo(Db) { Nome = "1º P", refAnoLectivo = actual.ID, Ordem = 1 });
            Segundo = Add(new NotasPeriodo(Db) { Nome = "2º P", refAnoLectivo = actual.ID, Ordem = 2 });
            // The expected CorBack string later is the low six hex digits of this value.
            Mat = Add(new Disciplina(Db) { Nome = "Matemática", CorFundo = unchecked((int)0xFF0000FF) });
            Por = Add(new Disciplina(Db) { Nome = "Português" });
            Ana = Add(new Utilizador(Db) { Nome = "Ana" });
            // The four rows cover a normal grade with absences, a "0", a grade in the earlier
            // year's period and an empty grade, so each display rule has its own case.
            Add(new NotasUtilizador(Db) { refUtilizador = Ana.ID, refDisciplina = Mat.ID, refNotasPeriodo = Primeiro.ID, Nota = "4", FaltasInjustificadas = 2 });
            Add(new NotasUtilizador(Db) { refUtilizador = Ana.ID, refDisciplina = Mat.ID, refNotasPeriodo = Segundo.ID, Nota = "0" });
            Add(new NotasUtilizador(Db) { refUtilizador = Ana.ID, refDisciplina = Por.ID, refNotasPeriodo = Antigo.ID, Nota = "5" });
            Add(new NotasUtilizador(Db) { refUtilizador = Ana.ID, refDisciplina = Por.ID, refNotasPeriodo = Segundo.ID, Nota = "" });
        }

        [Fact]
        public void GradesByUserAndYearShowDashesForEmptyOrZero()
        {
            WebNotaList l = new WebNotaList();
            l.SelectByUtilizadorID(Ana.ID);
            // Rows come back in insertion order; "4" and "5" pass through, while both "0" and the
            // empty string are shown as "--".
            Assert.Equal(new[] { "4", "--", "5", "--" }, l.List.Select(n => n.Nota));
            Assert.Equal(2, l.List[0].FaltasInjustificadas);
            Assert.Equal("1º P", l.List[0].Periodo);

            l = new WebNotaList();
            // Filtering by the active year's Ano drops the Português grade of Antigo, leaving
            // three rows that are ordered by subject.
            l.SelectByUtilizadorAnoLectivo(Ana.ID, 2026);
            Assert.Equal(new[] { "Matemática", "Matemática", "Português" }, l.List.Select(n => n.Disciplina));
            // The test expects the list to keep the three rows from the previous call, so a select
            // for an ID with no grades does not replace them.
            l.SelectByUtilizadorID(Ana.ID + 1);
            Assert.Equal(3, l.List.Count);
        }

        [Fact]
        public void FaltaControllerGivesEachSubjectItsGradesAndDashes()
        {
            // One entry per subject, each carrying its colour, absences and per-period grades.
            var faltas = FaltaController.GetByUtilizador(Ana.ID);

            Assert.Equal(new[] { "Matemática", "Português" }, faltas.Select(f => f.Disciplina));
            Assert.Equal("0000FF", faltas[0].CorBack);
            Assert.Equal(2, faltas[0].FaltasInjustificadas);
            // Unlike WebNotaList, the controller keeps "0" as "0"; the values follow period order
            // Primeiro, Segundo.
            Assert.Equal(new[] { "4", "0" }, faltas[0].Notas.Select(n => n.Valor));
            // Português has no row in Primeiro, so that period is filled with a single "-".
            Assert.Equal("-", faltas[1].Notas.Single(n => n.Periodo == "1º P").Valor);
        }

        [Fact]
        public void AbsencesOfAUser()
        {
            TipoFalta material = Add(new TipoFalta(Db) { Nome = "Material" });
            // One justified absence of type Material, whose hour should survive into
            // WebFalta.Data.
            Add(new FaltasUtilizador(Db) { refUtilizador = Ana.ID, refDisciplina = Mat.ID, refTipoFalta = material.ID, HoraDisciplina = new DateTime(2026, 11, 3, 8, 30, 0), Justificada = true });

            WebFaltaList l = new WebFaltaList();
            l.SelectByUtilizadorID(Ana.ID);
            WebFalta f = l.List.Single();
            Assert.Equal("Matemática", f.Disciplina);
            Assert.Equal("Material", f.Tipo);
            Assert.Equal(8, f.Data.Hour);
            Assert.True(f.Justificada);
        }

        [Fact]
        public void PeriodsYearsAndPublications()
        {
            Add(new NotasPublicacao(Db) { Nome = "1º P", Activo = true, Data = new DateTime(2026, 12, 18) });
            WebPeriodoList p = new WebPeriodoList();
            p.SelectAll();
            // SelectAll returns the periods of both years, while SelectByUtilizador returns only
            // the active year's two, even though Ana has a grade in Antigo.
            Assert.Equal(3, p.List.Count);
            p = new WebPeriodoList();
            p.SelectByUtilizador(Ana.ID);
            Assert.Equal(new[] { "1º P", "2º P" }, p.List.Select(x => x.Nome));

            WebAnoLectivoList anos = new WebAnoLectivoList();
            anos.SelectAll();
            Assert.Equal(2, anos.List.Count);
            // The expected year has both the larger Ano and the Activo flag, so the assertion
            // holds under either rule.
            Assert.Equal(2026, WebAnoLectivoList.GetLast().Ano);
            WebNotaPublicacaoList pub = new WebNotaPublicacaoList();
            pub.SelectAll();
            Assert.True(pub.List.Single().Activo);
        }
    }
}
