/*
 * Provides a meal fixture and checks how canteen meals are listed for a user. RefeicaoBase stores
 * two canteens, a lunch period, a meal product, one booking rule and a user with a funded current
 * account. It offers helpers that add an agenda day or a booking at a day offset from today, and
 * that read the user's meals over an offset range. RefeicaoListagemTests covers canteen and period
 * lists, the fields and state of a listed meal, class prices, fines and accounts, holidays and
 * menus. Some facts change settings midway, so the assertions after that point depend on the new
 * meal mode or the multi-canteen flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Feriados;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Categorias;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Types.Enums2;
using WebData.Refeicoes;
using WebData.SIGE.PT;
using Xunit;

namespace WebData.Tests
{
    using Refeicao = QuabeLor.Business.Produtos.Refeicoes.Refeicao;

    /// <summary>
    /// A canteen (and a second one), the lunch period, a meal product at 2.00 + 23 % VAT and a
    /// rule that closes bookings at 10:00 of the day before; Ana, of a price class, eats at the first
    /// canteen and has 10.00 on her account.
    /// </summary>
    public abstract class RefeicaoBase : TestBase
    {
        protected readonly Refeitorio Norte, Sul;
        protected readonly ProdPeriodo Almoco;
        protected readonly Produto Prato;
        protected readonly RefeicaoRegra Regra;
        protected readonly Utilizador Ana;
        protected readonly UtilizadorConta Conta;
        /// <summary>
        /// Static, so all offsets in one run are measured from the same date; every helper takes
        /// days relative to it.
        /// </summary>
        protected static readonly DateTime Hoje = DateTime.Today;

        protected RefeicaoBase()
        {
            Norte = Add(new Refeitorio(Db) { Nome = "Cantina Norte" });
            Sul = Add(new Refeitorio(Db) { Nome = "Bar Sul" });
            Almoco = Add(new ProdPeriodo(Db) { Nome = "Almoço" });
            Prato = Add(new Produto(Db) { Nome = "Almoço Aluno", Tipo = ProdutoTipos.Refeicao, Preco = 2, TaxaIva = 23 });
            // Booking and cancelling both close at hour 10 one day ahead, so a meal for today is
            // already outside the window.
            Regra = Add(new RefeicaoRegra(Db) { Nome = "Normal", DiasAntecedenciaMarcacao = 1, HoraLimiteMarcacao = 10, DiasAntecedenciaAnulacao = 1, HoraLimiteAnulacao = 10 });
            UtilizadorClasse classe = Add(new UtilizadorClasse(Db) { Nome = "Escalão A" });
            Ana = Add(new Utilizador(Db) { NomeCompleto = "Ana", Tipo = UtilizadorTipos.Aluno, refRefeitorio = Norte.ID, refUtilizadorClasse = classe.ID });
            Plano p = Add(new Plano(Db) { Nome = "Conta Ana" });
            Conta = Add(new UtilizadorConta(Db) { refUtilizador = Ana.ID, refPlano = p.ID, Tipo = ContaTipos.Corrente });
            // SaldoInv reads this -10 movement as a balance of 10, which is the figure the booking
            // tests subtract from.
            Add(new PlanoCC(Db) { refPlano = p.ID, Valor = -10 });
        }

        /// <summary>
        /// Adds an agenda day for Prato at lunch, in Norte unless r is given, bound to Regra; ativo
        /// false stores a disabled day.
        /// </summary>
        protected RefeicaoAgenda Agenda(int dias, Refeitorio r = null, bool ativo = true)
        {
            return Add(new RefeicaoAgenda(Db) { refProduto = Prato.ID, refPeriodo = Almoco.ID, refRefeitorio = (r ?? Norte).ID, refRefeicaoRegra = Regra.ID, Data = Hoje.AddDays(dias), Ativo = ativo, Prato1 = "Bacalhau", Sopa = "Legumes" });
        }

        /// <summary>
        /// Writes a booking row directly, with no account charge; consumidas counts meals already
        /// served.
        /// </summary>
        protected Refeicao Marcacao(int dias, int quantidade, int consumidas = 0)
        {
            return Add(new Refeicao(Db) { refUtilizador = Ana.ID, refRefeitorio = Norte.ID, refProduto = Prato.ID, refPeriodo = Almoco.ID, refRefeicaoRegra = Regra.ID, Data = Hoje.AddDays(dias), Quantidade = quantidade, Consumidas = consumidas });
        }

        /// <summary>
        /// Returns Ana's meals between today+de and today+ate, both given as day offsets.
        /// </summary>
        protected List<WebRefeicao> Refeicoes(int de, int ate)
        {
            WebRefeicaoList l = new WebRefeicaoList();
            l.SelectByUtilizadorIDAfterDate(Ana.ID, Hoje.AddDays(de), Hoje.AddDays(ate));
            return l.List;
        }
    }

    public class RefeicaoListagemTests : RefeicaoBase
    {
        [Fact]
        public void CanteensAndPeriods()
        {
            // Links Ana to Sul in addition to her main canteen Norte.
            Add(new tblUtilizadorRefeitorio(Db) { refUtilizador = Ana.ID, refRefeitorio = Sul.ID });
            WebRefeitorioList l = new WebRefeitorioList();

            l.SelectAll();
            // SelectAll orders canteens by name.
            Assert.Equal(new[] { "Bar Sul", "Cantina Norte" }, l.List.Select(r => r.Nome));
            l.SelectByUtilizador(Ana.ID);
            // SelectByUtilizador puts her own canteen first, then the linked one.
            Assert.Equal(new[] { "Cantina Norte", "Bar Sul" }, l.List.Select(r => r.Nome));
            Assert.Equal(Sul.ID, RefeicaoController.GetRefeitorios(Ana.ID)[1].ID);
            Assert.Equal("Almoço", RefeicaoController.GetPeriodos().Single().Name);
        }

        [Fact]
        public void MealsOfTheUserWithDishesAllergensAndComponents()
        {
            RefeicaoEmenta bacalhau = Add(new RefeicaoEmenta(Db) { Titulo = "Bacalhau com natas", Alergenicos = "Leite, Peixe" });
            RefeicaoAgenda a = Agenda(3, Sul);
            // The dish is set after Add, so Update is needed to store it.
            a.EmentaPrato1 = bacalhau.ID;
            a.Update();
            // The agenda belongs to Sul, and this row also makes it available at Norte.
            Add(new tblRefeicaoAgendaRefeitorio(Db) { refRefeicaoAgenda = a.ID, refRefeitorio = Norte.ID });
            Add(new tblUtilizadorRefeitorio(Db) { refUtilizador = Ana.ID, refRefeitorio = Sul.ID });
            Produto peixe = Add(new Produto(Db) { Nome = "Peixe" });
            // Cat4 is the allergen flag that later shows as "Peixes" in the component listing.
            Add(new tblProdutoAlergenico(Db) { refProduto = peixe.ID, Cat4 = 1 });
            MenuAgenda ma = Add(new MenuAgenda(Db) { refRefeicaoAgenda = a.ID });
            Add(new MenuAgendaComponente(Db) { refMenuAgenda = ma.ID, refProduto = peixe.ID, Tipo = MenuComponenteTipos.Prato });
            Add(new Feriado(Db) { Nome = "Dia da Escola", Data = Hoje.AddDays(3) });

            // With default settings only one row appears, and it is named after Ana's canteen
            // Norte even though the agenda's own canteen is Sul.
            WebRefeicao r = Refeicoes(0, 5).Single();
            Assert.Equal("Cantina Norte", r.RefeitorioNome);
            Assert.Equal("Bacalhau com natas", r.Prato1);
            Assert.Equal("Leite, Peixe", r.AlergenicoPrato1);
            Assert.Equal("Almoço", r.Periodo);
            Assert.Equal("Dia da Escola", r.Feriado);
            // Price with VAT: 2.00 × 1.23 = 2.46.
            Assert.Equal(2.46m, r.Preco);
            // Three days ahead is before the 10:00 cutoff of the day before, and the balance of 10
            // covers 2.46.
            Assert.True(r.CanBuy);
            // In the default meal mode no components are attached.
            Assert.Null(r.Compenentes);

            // From here on the meal mode lists components and the multi-canteen flag is on.
            Setting("SIGE.POS.TipoDeRefeicoes", "CaloriasProteinasHidratos");
            Setting("SIGE.Web.WebMultiRefeitorios", "1");
            List<WebRefeicao> todas = Refeicoes(0, 5);
            // The same agenda now yields one row per canteen; names are sorted first because row
            // order is not asserted.
            Assert.Equal(new[] { "Bar Sul", "Cantina Norte" }, todas.Select(x => x.RefeitorioNome).OrderBy(n => n));
            Assert.Equal("Peixes", todas[0].Compenentes.Single().Alergenicos.Cat4.Texto);

            WebRefeicaoList sul = new WebRefeicaoList();
            sul.SelectByUtilizadorIDAfterDateRefeitorio(Ana.ID, Hoje, Hoje.AddDays(5), Sul.ID);
            Assert.Equal(Sul.ID, sul.List.Single().RefeitorioID);

            // global::Refeicao is a different type from the Refeicao alias declared at the top of
            // the namespace.
            global::Refeicao item = RefeicaoController.GetByUtilizador(Ana.ID, Hoje, Hoje.AddDays(5), Norte.ID, Almoco.ID).Single();
            // Nothing is booked yet, so the item is open for booking.
            Assert.Equal("Por Marcar", item.Estado);
            Assert.Equal(RefeicaoEstados.Disponivel, item.EstadoEnum);

            RefeicaoAgenda almocoDasDoze = Agenda(4);
            // Moving the meal to 12:00 gives the controller a time of day to check against the
            // cutoffs.
            almocoDasDoze.Data = Hoje.AddDays(4).AddHours(12);
            almocoDasDoze.Update();
            // A rule ID of 0 is passed with quantity 1, and the booking succeeds.
            Assert.Equal("Ok", RefeicaoController.Marca(Ana.ID, almocoDasDoze.ID, almocoDasDoze.Data, Norte.ID, 0, 1));
            // The cancel cutoff, 10:00 of the day before, is still ahead, so the new booking can
            // be cancelled.
            Assert.True(RefeicaoController.GetByUtilizador(Ana.ID, Hoje.AddDays(4), Hoje.AddDays(5), Norte.ID, Almoco.ID).Single().PodeCancelar);
        }

        [Fact]
        public void ADisabledAgendaAndAnotherCanteenAreNotBookable()
        {
            // Both agendas fall on the same day: the Norte one is disabled, and Ana has no link to
            // Sul in this test.
            Agenda(3, ativo: false);
            Agenda(3, Sul);

            // The controller still returns the disabled Norte day, marked unavailable, rather than
            // omitting it.
            Assert.Equal("Agenda indisponível.", RefeicaoController.GetByUtilizador(Ana.ID, Hoje, Hoje.AddDays(5), Norte.ID, Almoco.ID).Single().Estado);
            WebRefeicaoList sul = new WebRefeicaoList();
            sul.SelectByUtilizadorIDAfterDateRefeitorio(Ana.ID, Hoje, Hoje.AddDays(5), Sul.ID);
            Assert.Empty(sul.List);
        }

        [Fact]
        public void EachStateOfAMeal()
        {
            // States by case: day -2 booked and served, day -1 booked but not served, day 2
            // booked, day 3 free, day 4 disabled, today past the cutoff, day -3 disabled in the
            // past.
            Agenda(-2); Marcacao(-2, 1, 1);
            Agenda(-1); Marcacao(-1, 1);
            Agenda(2); Marcacao(2, 1);
            Agenda(3);
            Agenda(4, ativo: false);
            Agenda(0);
            Agenda(-3, ativo: false);

            // Keyed by DataHora, so each agenda is placed on a different day to avoid duplicate
            // keys.
            Dictionary<DateTime, RefeicaoEstados> estados = Refeicoes(-3, 4).ToDictionary(r => r.DataHora, r => (RefeicaoEstados)r.Estado);
            Assert.Equal(RefeicaoEstados.Consumida, estados[Hoje.AddDays(-2)]);
            Assert.Equal(RefeicaoEstados.EsgotadaCancelada, estados[Hoje.AddDays(-1)]);
            Assert.Equal(RefeicaoEstados.Reservada, estados[Hoje.AddDays(2)]);
            Assert.Equal(RefeicaoEstados.Disponivel, estados[Hoje.AddDays(3)]);
            Assert.Equal(RefeicaoEstados.Bloqueada, estados[Hoje.AddDays(4)]);
            Assert.Equal(RefeicaoEstados.Bloqueada, estados[Hoje]);
            Assert.Equal(RefeicaoEstados.Esgotada, estados[Hoje.AddDays(-3)]);

            // A +9 movement leaves a balance of 1, below the 2.46 price.
            Add(new PlanoCC(Db) { refPlano = Conta.refPlano, Valor = 9 });
            Assert.Equal(RefeicaoEstados.Reservada, (RefeicaoEstados)Refeicoes(3, 3).Single().Estado);
            // Day 3 is then reported as Reservada, and the reason is given in CanBuyError.
            Assert.Equal("Saldo insuficiente.", Refeicoes(3, 3).Single().CanBuyError);
        }

        [Fact]
        public void PriceForTheClassWithAFineAndFromAPriorityAccount()
        {
            // With this wider window and the fine threshold, a meal three days ahead is charged
            // with the fine.
            Regra.DiasAntecedenciaMarcacao = 4;
            Regra.HoraLimiteMarcacao = 48;
            Regra.HoraLimiteMulta = 1;
            Regra.Update();
            Agenda(3);
            ProdutoPrecoCategoria classe = Add(new ProdutoPrecoCategoria(Db) { refProduto = Prato.ID, Tipo = ProdutoPrecoCategoriaTipos.UtilizadorClasse, refUtilizadorClasse = Ana.refUtilizadorClasse, Preco = 1.8m, PrecoMulta = 0.5m, MultaActiva = true });
            // Class price plus fine: 1.80 + 0.50 = 2.30.
            Assert.Equal(2.3m, Refeicoes(3, 3).Single().Preco);

            classe.MultaActiva = false;
            classe.Update();
            // With the fine switched off, only the class price of 1.80 remains.
            Assert.Equal(1.8m, Refeicoes(3, 3).Single().Preco);

            Plano p = Add(new Plano(Db) { Nome = "Subsídio" });
            // A subsidised account with priority 1 and a balance of 4 now exists next to the
            // current account.
            Add(new UtilizadorConta(Db) { refUtilizador = Ana.ID, refPlano = p.ID, Tipo = ContaTipos.SubsidiadaPessoal, Prioridade = 1 });
            Add(new PlanoCC(Db) { refPlano = p.ID, Valor = -4 });
            WebRefeicao r = Refeicoes(3, 3).Single();
            Assert.Equal(1.8m, r.Preco);
            Assert.Equal("SubsidiadaPessoal", r.Conta);
            // Quantidade 2 matches the number of whole meals 4.00 covers at 1.80.
            Assert.Equal(2, r.Quantidade);

            // Limiting the product to current accounts stops the subsidised account from paying,
            // so no account name is reported.
            Prato.PlanosAtivos = ((int)ContaTipos.Corrente).ToString();
            Prato.Update();
            Assert.Equal("", Refeicoes(3, 3).Single().Conta);
        }

        [Fact]
        public void HolidaysAndMultipleMeals()
        {
            Add(new Feriado(Db) { Nome = "Natal", Data = new DateTime(2026, 12, 25) });
            WebRefeicaoList l = new WebRefeicaoList();

            // A holiday matches by date, even when the queried time is 13:00.
            Assert.True(l.IsFeriado(new DateTime(2026, 12, 25, 13, 0, 0)));
            Assert.Equal("Natal", l.GetFeriado(new DateTime(2026, 12, 25)));
            // When no holiday falls on the date, GetFeriado returns the text "false" rather than
            // null.
            Assert.Equal("false", l.GetFeriado(new DateTime(2026, 12, 24)));
            // The result follows the user's RefeicoesMultiplas flag once it is stored with Update.
            Assert.False(UtilizadorController.TemRefeicoesMultiplas(Ana.ID));
            Ana.RefeicoesMultiplas = true;
            Ana.Update();
            Assert.True(UtilizadorController.TemRefeicoesMultiplas(Ana.ID));
        }

        [Fact]
        public void MenusOfACanteenInBothMealModes()
        {
            RefeicaoAgenda a = Agenda(1);
            ProdPeriodo jantar = Add(new ProdPeriodo(Db) { Nome = "Jantar" });
            // The two dinner agendas share a day and canteen and have no booking rule.
            Add(new RefeicaoAgenda(Db) { refProduto = Prato.ID, refPeriodo = jantar.ID, refRefeitorio = Norte.ID, Data = Hoje.AddDays(1), Prato1 = "Frango" });
            Add(new RefeicaoAgenda(Db) { refProduto = Prato.ID, refPeriodo = jantar.ID, refRefeitorio = Norte.ID, Data = Hoje.AddDays(1), Prato1 = "Massa" });
            WebRefeicaoList l = new WebRefeicaoList();

            List<WebEmenta> ementas = l.ListaEmentasPorRefeitorioData(Norte.ID, Hoje.AddDays(1));
            // One menu per period, so the two dinner agendas are merged into a single entry.
            Assert.Equal(new[] { "Almoço", "Jantar" }, ementas.Select(e => e.Periodo));
            // The dinner menu has ten component slots, and the second dinner dish lands at index
            // 5.
            Assert.Equal(10, ementas[1].Componentes.Count);
            Assert.Equal("Massa", ementas[1].Componentes[5].Nome);

            WebAgendaList agenda = new WebAgendaList();
            agenda.SelectByData(Hoje.AddDays(1), Norte.ID);
            // The agenda list returns every agenda of that day and canteen, three in all.
            Assert.Equal(3, agenda.List.Count);

            // In PreVenda mode the listing is built from MenuAgenda components, so only the lunch
            // agenda that has one appears, under the product's name.
            Setting("SIGE.POS.TipoDeRefeicoes", "PreVenda");
            Produto sopa = Add(new Produto(Db) { Nome = "Sopa" });
            MenuAgenda ma = Add(new MenuAgenda(Db) { refRefeicaoAgenda = a.ID });
            Add(new MenuAgendaComponente(Db) { refMenuAgenda = ma.ID, refProduto = sopa.ID, Tipo = MenuComponenteTipos.Sopa });
            WebEmenta menu = l.ListaEmentasPorRefeitorioData(Norte.ID, Hoje.AddDays(1)).Single();
            Assert.Equal("Almoço Aluno", menu.Nome);
            Assert.Equal(MenuComponenteTipos.Sopa, menu.Componentes.Single().Tipo);
        }
    }
}
