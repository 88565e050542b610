/*
 * Checks the takeaway catalogue and ordering. The constructor stores a takeaway post bound to a
 * Bar Posto, a lunch period from 12 to 14 and a sandwich agenda for tomorrow. The sandwich has a
 * class price of 1.50 for Ana's class, and there is one drink and one side. The first fact checks
 * the listed prices for users with and without that class. The second fact sets the report path to
 * a temporary folder, places an order and reads back both the order and its PDF. It then checks
 * the message for each refused input.
 */
using System;
using System.IO;
using System.Linq;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Categorias;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Takeaways;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using Xunit;

namespace WebData.Tests
{
    public class TakeawayTests : TestBase
    {
        private readonly Utilizador Ana;
        private readonly TakeawayPostos Posto;
        private readonly ProdPeriodo Almoco;
        private readonly TakeawayAgenda Sandes;
        /// <summary>
        /// Computed per test instance, so the agenda date and the order date stay in step.
        /// </summary>
        private readonly DateTime Amanha = DateTime.Today.AddDays(1);

        public TakeawayTests()
        {
            Posto p = Add(new Posto(Db) { Nome = "Bar" });
            Posto = Add(new TakeawayPostos(Db) { Nome = "Takeaway Bar", refPosto = p.ID });
            // Only the time of HoraInicio and HoraFim is asserted; the end hour should come back
            // as 14.
            Almoco = Add(new ProdPeriodo(Db) { Nome = "Almoço", HoraInicio = new DateTime(2000, 1, 1, 12, 0, 0), HoraFim = new DateTime(2000, 1, 1, 14, 0, 0) });
            Produto sandes = Add(new Produto(Db) { Nome = "Sandes", Preco = 2, TaxaIva = 23 });
            UtilizadorClasse classe = Add(new UtilizadorClasse(Db) { Nome = "A" });
            // Users of this class see 1.50 instead of the product's price with VAT.
            Add(new ProdutoPrecoCategoria(Db) { refProduto = sandes.ID, Tipo = ProdutoPrecoCategoriaTipos.UtilizadorClasse, refUtilizadorClasse = classe.ID, Preco = 1.5m });
            Ana = Add(new Utilizador(Db) { NomeCompleto = "Ana Silva", refUtilizadorClasse = classe.ID });
            Sandes = Add(new TakeawayAgenda(Db) { refProduto = sandes.ID, refPosto = p.ID, refPeriodo = Almoco.ID, Data = Amanha, DataLimiteReserva = Amanha, Peso = 250, TempoPreparacao = 10 });
            Add(new TakeawayBebidas(Db) { refProduto = Add(new Produto(Db) { Nome = "Água", Preco = 0.5m, TaxaIva = 23 }).ID });
            Add(new TakeawayAcompanhamento(Db) { refProduto = Add(new Produto(Db) { Nome = "Batata", Preco = 1, TaxaIva = 23 }).ID, Peso = 150 });
        }

        [Fact]
        public void CatalogueWithThePriceOfTheUsersClass()
        {
            WebTakeawayPostoList postos = new WebTakeawayPostoList();
            postos.SelectTodos();
            Assert.Equal("Takeaway Bar", postos.List.Single().Nome);
            WebTakeawayPeriodoList periodos = new WebTakeawayPeriodoList();
            periodos.SelectTodos();
            Assert.Equal(14, periodos.List.Single().Fim.Hour);

            WebTakeawayAgendaList agenda = new WebTakeawayAgendaList();
            agenda.SelectByDia(Amanha, Ana.ID, Posto.ID, Almoco.ID);
            WebTakeawayAgenda s = agenda.List.Single();
            Assert.Equal("Sandes", s.Nome);
            Assert.Equal(1.5m, s.Preco);
            Assert.Equal(250, s.Peso);
            Utilizador rui = Add(new Utilizador(Db) { NomeCompleto = "Rui" });
            agenda = new WebTakeawayAgendaList();
            agenda.SelectByDia(Amanha, rui.ID, Posto.ID, Almoco.ID);
            // Rui has no class, so he sees 2.00 × 1.23 = 2.46.
            Assert.Equal(2.46m, agenda.List.Single().Preco);

            WebTakeawayBebidasList bebidas = new WebTakeawayBebidasList();
            bebidas.SelectTodos(Ana.ID);
            // 0.50 × 1.23 = 0.615, listed as 0.62.
            Assert.Equal(0.62m, bebidas.List.Single().Preco);
            WebTakeawayAcompanhamentosList acompanhamentos = new WebTakeawayAcompanhamentosList();
            acompanhamentos.SelectTodos(Ana.ID);
            Assert.Equal(150, acompanhamentos.List.Single().Peso);
        }

        [Fact]
        public void OrderIsStoredWithItsPdfOrRefused()
        {
            string pasta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(pasta);
            // The order's PDF is written to this folder and named after the order ID.
            Setting("SIGE.Web.WebCaminhoReport", pasta);
            WebTakeawayEncomenda e = new WebTakeawayEncomenda();
            string s = Sandes.ID.ToString();

            // The fifth argument selects sides and the sixth selects drinks, with an empty string
            // meaning none; the sandwich ID is repeated once; success returns an empty string.
            Assert.Equal("", e.Encomendar(Ana.ID, 1, Almoco.ID, s + "|" + s, "1", "1", 12, 30, Amanha.Year, Amanha.Month, Amanha.Day));
            // Read back with ID 1, the first order in this test.
            TakeawayEncomendas encomenda = TakeawayEncomendas.GetByID(1);
            Assert.Equal(Amanha, encomenda.DataEncomenda);
            // The repeated sandwich ID gives one line with quantity 2, followed by one side and
            // one drink.
            Assert.Equal(new[] { 2.0, 1.0, 1.0 }, encomenda.Linhas.Select(l => l.Quant));
            Assert.Contains("(Encomenda 1)", File.ReadAllText(Path.Combine(pasta, "1.pdf")));

            // IDs 0 and 99 stand for users, canteens, periods or items that do not exist, and each
            // refusal has its own message.
            Assert.Equal("Utilizador inválido", e.Encomendar(0, 1, 1, s, "", "", 12, 0, 2027, 1, 1));
            Assert.Equal("Utilizador inválido", e.Encomendar(99, 1, 1, s, "", "", 12, 0, 2027, 1, 1));
            Assert.Equal("Refeitório inválido", e.Encomendar(Ana.ID, 0, 1, s, "", "", 12, 0, 2027, 1, 1));
            Assert.Equal("Periodo inválido", e.Encomendar(Ana.ID, 1, 0, s, "", "", 12, 0, 2027, 1, 1));
            // "||" contains only empty product IDs, so it counts as no product.
            Assert.Equal("É necessário encomendar pelo menos um produto", e.Encomendar(Ana.ID, 1, 1, "||", "", "", 12, 0, 2027, 1, 1));
            Assert.Equal("Os produtos seleccionados são inválidos", e.Encomendar(Ana.ID, 1, 1, "99", "", "", 12, 0, 2027, 1, 1));
            Assert.Equal("As bebidas seleccionadas são inválidas", e.Encomendar(Ana.ID, 1, 1, s, "", "99", 12, 0, 2027, 1, 1));
            Assert.Equal("Os acompanhamentos seleccionados são inválidos", e.Encomendar(Ana.ID, 1, 1, s, "99", "", 12, 0, 2027, 1, 1));
            // Only the first order is stored; none of the refused calls writes one.
            Assert.Single(QuabeLor.Data.DataList<TakeawayEncomendas>.Query(Db, "1 = 1"));
            Directory.Delete(pasta, true);
        }
    }
}
