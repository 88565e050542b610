/*
 * Checks booking, cancelling and swapping meals through both WebRefeicaoList and
 * RefeicaoController on the RefeicaoBase fixture. After each call the tests check the returned
 * message or result, the stored booking rows and the account balances. Marcacoes reads every
 * booking back in ID order, so array positions follow creation order.
 */
using System.Linq;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Produtos.Categorias;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data;
using QuabeLor.Sige3.Refeicoes;
using WebData.SIGE.PT;
using Xunit;

namespace WebData.Tests
{
    using Refeicao = QuabeLor.Business.Produtos.Refeicoes.Refeicao;

    public class RefeicaoMarcacaoTests : RefeicaoBase
    {
        private static Refeicao[] Marcacoes()
        {
            // "1 = 1" matches every row, so the query returns all bookings sorted by ID.
            return DataList<Refeicao>.Query(Db, "1 = 1 ORDER BY ID").ToArray();
        }

        [Fact]
        public void BookingChargesTheAccountAndMakesTheBooking()
        {
            RefeicaoAgenda a = Agenda(3);
            // Multiple meals are enabled before booking a quantity of 2.
            Ana.RefeicoesMultiplas = true;
            Ana.Update();

            Assert.Equal("Ok", new WebRefeicaoList().Marca(Ana.ID, a.ID, a.Data, Norte.ID, 0, 2));
            // Two meals at 2.46 are charged to the current account: 10 − 4.92 = 5.08.
            Assert.Equal(10 - 2 * 2.46m, Conta.SaldoInv);
            Refeicao r = Marcacoes().Single();
            Assert.Equal(2, r.Quantidade);
            Assert.Equal(2.46m, r.Preco);
            // The booking is tied to a document line with the booked quantity, charged to Conta.
            Assert.Equal(2, r.GetMarcacao().DocumentoLinha.Quant);
            Assert.Equal(Conta.ID, r.GetMarcacao().DocumentoLinha.Documento.refUtilizadorConta);
            // The controller path takes an explicit rule ID and stores a second booking row.
            Assert.Equal("Ok", RefeicaoController.Marca(Ana.ID, a.ID, a.Data, Norte.ID, Regra.ID, 1));
            Assert.Equal(2, Marcacoes().Length);

            // Unknown user, unknown agenda and disabled agenda each return their own code string.
            Assert.Equal("UtilizadorInvalido", new WebRefeicaoList().Marca(Ana.ID + 9, a.ID, a.Data, Norte.ID, 0, 1));
            Assert.Equal("AgendaInvalida", new WebRefeicaoList().Marca(Ana.ID, a.ID + 9, a.Data, Norte.ID, 0, 1));
            Assert.Equal("AgendaDesativada", new WebRefeicaoList().Marca(Ana.ID, Agenda(4, ativo: false).ID, a.Data, Norte.ID, 0, 1));
            Setting("SIGE.Web.WebMultiRefeitorios", "1");
            // With multi-canteen on, Sul is refused because Ana is not linked to it.
            Assert.Equal("Utilizador sem permissões para o refeitório escolhido.", new WebRefeicaoList().Marca(Ana.ID, a.ID, a.Data, Sul.ID, 0, 1));
        }

        [Fact]
        public void TheFineFollowsTheTimeOfBookingAndIsStored()
        {
            RefeicaoAgenda a = Agenda(3);
            Ana.RefeicoesMultiplas = true;
            Ana.Update();
            Add(new ProdutoPrecoCategoria(Db) { refProduto = Prato.ID, Tipo = ProdutoPrecoCategoriaTipos.UtilizadorClasse, refUtilizadorClasse = Ana.refUtilizadorClasse, Preco = 1.8m, PrecoMulta = 0.5m, MultaActiva = true });
            // With the original window and a threshold of 9, the first two bookings are charged
            // the class price with no fine.
            Regra.HoraLimiteMulta = 9;
            Regra.Update();
            Assert.Equal("Ok", new WebRefeicaoList().Marca(Ana.ID, a.ID, a.Data, Norte.ID, 0, 1));
            Assert.Equal("Ok", RefeicaoController.Marca(Ana.ID, a.ID, a.Data, Norte.ID, 0, 1));

            // Widening the window and lowering the threshold makes the next two bookings carry the
            // fine: 1.80 + 0.50.
            Regra.DiasAntecedenciaMarcacao = 4;
            Regra.HoraLimiteMarcacao = 48;
            Regra.HoraLimiteMulta = 1;
            Regra.Update();
            Assert.Equal("Ok", new WebRefeicaoList().Marca(Ana.ID, a.ID, a.Data, Norte.ID, 0, 1));
            Assert.Equal("Ok", RefeicaoController.Marca(Ana.ID, a.ID, a.Data, Norte.ID, 0, 1));
            Assert.Equal(new[] { 1.8m, 1.8m, 2.3m, 2.3m }, Marcacoes().Select(r => r.Preco));
            Assert.Equal(new[] { false, false, true, true }, Marcacoes().Select(r => r.IsMulta));
        }

        [Fact]
        public void BookingWithoutBalanceIsRefusedAndWritesNothing()
        {
            RefeicaoAgenda a = Agenda(3);
            // The balance drops to 10 − 9 = 1, below 2.46.
            Add(new PlanoCC(Db) { refPlano = Conta.refPlano, Valor = 9 });

            Assert.Equal("Saldo insuficiente.", new WebRefeicaoList().Marca(Ana.ID, a.ID, a.Data, Norte.ID, 0, 1));
            Assert.Empty(Marcacoes());
            // The failed booking leaves the balance at 1 and stores no row.
            Assert.Equal(1m, Conta.SaldoInv);
        }

        [Fact]
        public void CancellingOneOfTwoLeavesOneAndRefundsOne()
        {
            RefeicaoAgenda a = Agenda(3);
            Ana.RefeicoesMultiplas = true;
            Ana.Update();
            // Two meals booked: the balance becomes 10 − 4.92.
            new WebRefeicaoList().Marca(Ana.ID, a.ID, a.Data, Norte.ID, 0, 2);

            // Cancelling one keeps the single row with Saldo 1 and refunds 2.46, leaving 7.54.
            Assert.Equal("Ok", new WebRefeicaoList().Desmarca(Ana.ID, a.ID, a.Data, Norte.ID, 1));
            Assert.Equal(1, Marcacoes().Single().Saldo);
            Assert.Equal(10 - 2.46m, Conta.SaldoInv);
            // Asked for two, the controller cancels the one left, reports the count and restores
            // the balance to 10.
            Assert.Equal("Foram desmarcadas 1 refeições.", RefeicaoController.Desmarca(Ana.ID, a.ID, a.Data, Norte.ID, 2));
            Assert.Equal(10m, Conta.SaldoInv);
            Assert.Equal("Não existem marcações suficientes para anular.", new WebRefeicaoList().Desmarca(Ana.ID, a.ID, a.Data, Norte.ID, 1));
            Assert.Equal("Sem Agenda", new WebRefeicaoList().Desmarca(Ana.ID, a.ID + 5, a.Data, Norte.ID, 1));
        }

        [Fact]
        public void CancellingAfterTheRulesWindowIsRefused()
        {
            RefeicaoAgenda a = Agenda(3);
            new WebRefeicaoList().Marca(Ana.ID, a.ID, a.Data, Norte.ID, 0, 1);
            // A five-day cancel window is longer than the three days left, so cancelling is
            // refused and the booking stays.
            Regra.DiasAntecedenciaAnulacao = 5;
            Regra.Update();

            Assert.Equal("Fora de prazo.", new WebRefeicaoList().Desmarca(Ana.ID, a.ID, a.Data, Norte.ID, 1));
            Assert.Equal(1, Marcacoes().Single().Saldo);
        }

        [Fact]
        public void SwapCancelsAndSellsAtTheOldPriceOrLeavesEverything()
        {
            RefeicaoAgenda antiga = Agenda(3);
            // nova shares the day and canteen of antiga; longe is on the same day at Sul.
            RefeicaoAgenda nova = Add(new RefeicaoAgenda(Db) { refProduto = Prato.ID, refPeriodo = Almoco.ID, refRefeitorio = Norte.ID, refRefeicaoRegra = Regra.ID, Data = antiga.Data, Ativo = true, Prato1 = "Lasanha" });
            RefeicaoAgenda longe = Add(new RefeicaoAgenda(Db) { refProduto = Prato.ID, refPeriodo = Almoco.ID, refRefeitorio = Sul.ID, refRefeicaoRegra = Regra.ID, Data = antiga.Data, Ativo = true });
            new WebRefeicaoList().Marca(Ana.ID, antiga.ID, antiga.Data, Norte.ID, 0, 1);
            // The price rises after booking, so the swap must keep the price that was paid.
            Prato.Preco = 3;
            Prato.Update();

            // A swap to another canteen is refused and leaves the booking and the balance as they
            // were.
            QuabeLor.Result recusa = new WebRefeicaoList().AlteracaoPrato(Ana.ID, antiga.ID, antiga.Data, Norte.ID, 1, longe.ID);
            Assert.False(recusa.Ok);
            Assert.Equal(1, Marcacoes().Single().Saldo);
            Assert.Equal(10 - 2.46m, Conta.SaldoInv);

            Assert.True(new WebRefeicaoList().AlteracaoPrato(Ana.ID, antiga.ID, antiga.Data, Norte.ID, 1, nova.ID).Ok);
            Refeicao[] m = Marcacoes();
            // The old row drops to Saldo 0, and a new row holds one meal at the old 2.46 with no
            // extra charge.
            Assert.Equal(new[] { 0, 1 }, m.Select(r => r.Saldo));
            Assert.Equal(2.46m, m[1].Preco);
            Assert.Equal(10 - 2.46m, Conta.SaldoInv);
            // No transaction is left open after the swap.
            Assert.False(Db.IsInTransaction);
        }

        [Fact]
        public void ThePriorityAccountPaysWhenItCan()
        {
            RefeicaoAgenda a = Agenda(3);
            Plano p = Add(new Plano(Db) { Nome = "Subsídio" });
            UtilizadorConta subsidio = Add(new UtilizadorConta(Db) { refUtilizador = Ana.ID, refPlano = p.ID, Tipo = ContaTipos.SubsidiadaPessoal, Prioridade = 1 });
            // The subsidy account has priority 1 and a balance of 3, enough for one meal.
            Add(new PlanoCC(Db) { refPlano = p.ID, Valor = -3 });

            Assert.Equal("Ok", new WebRefeicaoList().Marca(Ana.ID, a.ID, a.Data, Norte.ID, 0, 1));
            // The subsidy pays: 3 − 2.46 = 0.54, and the current account is untouched.
            Assert.Equal(3 - 2.46m, subsidio.SaldoInv);
            Assert.Equal(10m, Conta.SaldoInv);
            Assert.Equal("Ok", RefeicaoController.Desmarca(Ana.ID, a.ID, a.Data, Norte.ID, 1));
            // Cancelling refunds the account that paid.
            Assert.Equal(3m, subsidio.SaldoInv);
        }
    }
}
