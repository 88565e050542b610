/*
 * Checks requisitions and meal tickets. One fact lists a requisition with its formatted price and
 * preparation days, requests it, and reads the request back by user and state and by ID. The other
 * imports tickets from a URL-encoded JSON array of comma-separated entries and lists them for a
 * user.
 */
using System;
using System.Linq;
using System.Web;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Requisicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;
using Xunit;

namespace WebData.Tests
{
    public class RequisicaoTests : TestBase
    {
        [Fact]
        public void RequisitionsAreListedRequestedAndFollowed()
        {
            Utilizador ana = Add(new Utilizador(Db) { Nome = "Ana", Processo = 1234 });
            Produto certidao = Add(new Produto(Db) { Nome = "Certidão", Preco = 5 });
            Requisicao r = Add(new Requisicao(Db) { Nome = "Certidão de matrícula", refProduto = certidao.ID, DiasDePreparacao = 3 });

            WebRequisicaoList l = new WebRequisicaoList();
            l.SelectByUtilizadorID(ana.ID);
            // The price is formatted with a decimal comma and the euro sign.
            Assert.Equal("5,00 €", l.List.Single().Preco);
            Assert.Equal(3, l.List.Single().DiasParaPreparacao);

            WebRequisicao w = new WebRequisicao();
            // An unknown requisition or user gives an error message; on success Value holds the
            // new request ID.
            Assert.Equal("ID não encontrado.", w.Requerer(r.ID + 1, ana.ID).ErrorMessage);
            Assert.Equal("uid não encontrado.", w.Requerer(r.ID, ana.ID + 1).ErrorMessage);
            long id = w.Requerer(r.ID, ana.ID).Value;

            WebRequisicaoUtilizadorList pedidos = new WebRequisicaoUtilizadorList();
            pedidos.SelectByUtilizadorIDEstado(ana.ID, RequisicaoUtilizador.Pedida);
            WebRequisicaoUtilizador p = pedidos.List.Single();
            Assert.Equal(id, p.ID);
            // The expected date is today, as given by Sige3AppBase.Now, plus DiasDePreparacao 3.
            Assert.Equal(Sige3AppBase.Now.Date.AddDays(3), p.DataPrevista);
            Assert.Equal("1234", p.ProcessoUtilizador);
            pedidos = new WebRequisicaoUtilizadorList();
            // A new request is Pedida, so state 2 matches nothing; the same list is then reused
            // for SelectByID.
            pedidos.SelectByUtilizadorIDEstado(ana.ID, 2);
            Assert.Empty(pedidos.List);
            pedidos.SelectByID(id);
            Assert.Equal("Certidão de matrícula", pedidos.List.Single().Nome);
        }

        [Fact]
        public void TicketsAreImportedAndListed()
        {
            ProdPeriodo almoco = Add(new ProdPeriodo(Db) { Nome = "Almoço" });
            WebSenha s = new WebSenha();

            // Each entry has three comma-separated fields; the import is refused when an entry has
            // only two.
            Assert.True(s.ImportSenhas(almoco.ID, 1, HttpUtility.UrlEncode("[\"S001,Senha almoço,x\",\"S002,Senha jantar,y\"]")));
            Assert.False(s.ImportSenhas(almoco.ID, 1, HttpUtility.UrlEncode("[\"S003,incompleta\"]")));

            WebSenhaList l = new WebSenhaList();
            // User 1 is the ID passed to the import; tickets are listed in reverse import order.
            l.SelectByUtilizadorID(1);
            Assert.Equal(new[] { "S002", "S001" }, l.List.Select(x => x.CodigoBarras));
            Assert.Equal("Almoço", l.List[0].Periodo);
            Assert.Equal("Activa", l.List[0].Estado);
        }
    }
}
