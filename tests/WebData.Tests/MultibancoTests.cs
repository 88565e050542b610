/*
 * Tests the payment flows that credit a user's current account. They cover membership registration
 * for reference payments, fees, top-up requests, callbacks for paid operations applied to the
 * account or to a document, and MB WAY requests with their state changes. The constructor gives
 * each test Ana with a current account on her own plan, a cash register and a top-up series. It
 * stores the system ID ESC01, the register and the series in settings. Operations are marked paid
 * with PlataformaCarregamento.MarcarPago or by writing a JSON file named after the database file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Business.Documentos.Multibanco;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Utilizadores.MB;
using QuabeLor.Data;
using QuabeLor.PlataformaMB;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;
using WebData.SIGE.PT;
using Xunit;

namespace WebData.Tests
{
    public class MultibancoTests : TestBase
    {
        private readonly Utilizador Ana;
        private readonly UtilizadorConta Conta;

        public MultibancoTests()
        {
            Ana = Add(new Utilizador(Db) { NomeCompleto = "Ana", Tipo = UtilizadorTipos.Aluno, Processo = 1234 });
            Plano p = Add(new Plano(Db) { Nome = "Conta Ana" });
            Conta = Add(new UtilizadorConta(Db) { refUtilizador = Ana.ID, refPlano = p.ID, Tipo = ContaTipos.Corrente });
            Caixa caixa = Add(new Caixa(Db) { Nome = "Caixa Web" });
            TipoDocumentoSerie serie = Add(new TipoDocumentoSerie(Db) { Sigla = "MB" });
            Setting("Licenca.SYSID", "ESC01");
            Setting("SIGE.Caixa", caixa.ID.ToString());
            Setting("SIGE.Multibanco.SerieCarregamentoMB", serie.ID.ToString());
        }

        [Fact]
        public void MembershipDataFeesAndPayments()
        {
            // Neither reference counts as a membership, one being inactive and the other expired,
            // so the lookups return null and Carregar and AlteraDados first require a membership.
            Add(new ReferenciaUtilizador(Db) { refUtilizador = Ana.ID, Referencia = "1", Activa = 0, DataLimite = DateTime.Now.AddYears(1) });
            Add(new ReferenciaUtilizador(Db) { refUtilizador = Ana.ID, Referencia = "2", Activa = 1, DataLimite = DateTime.Now.AddDays(-1) });
            WebMultibanco mb = new WebMultibanco();

            Assert.Null(mb.ExisteAdesao(Ana.ID));
            Assert.Null(mb.GetDadosCliente(Ana.ID));
            Assert.Equal("É necessário registar adesão", mb.Carregar(Ana.ID, 10, 1).Message);
            Assert.Equal("É necessário registar adesão", mb.AlteraDados(Ana.ID, "Ana", "1", "Rua", "Lx", "1000", "a@x.pt", "910000000", "").Message);

            Assert.True(mb.RegistaAdesao(Ana.ID, "Ana Silva", "123456789", "Rua A", "Lisboa", "1000-001", "ana@x.pt", "10.0.0.1").Ok);
            Assert.Equal(PlataformaCarregamento.Entidade, mb.ExisteAdesao(Ana.ID).Entidade);
            Assert.True(mb.AlteraDados(Ana.ID, "Ana M", "123456789", "Rua B", "Porto", "4000", "ana@y.pt", "910000000", "").Ok);
            Assert.Equal("Porto", mb.GetDadosCliente(Ana.ID).Localidade);

            // A 20 top-up with method 1 carries a 0.30 fee.
            Assert.Equal(0.30m, mb.GetTaxa(20, 1).Dados);
            // Method 1 returns text starting with the platform entity and a comma, method 4
            // returns a https link, method 5 succeeds, and method 2 is refused; the three accepted
            // requests are listed with their values.
            Assert.StartsWith(PlataformaCarregamento.Entidade + ",", (string)mb.Carregar(Ana.ID, 20, 1).Dados);
            Assert.StartsWith("https://", (string)mb.Carregar(Ana.ID, 15, 4).Dados);
            Assert.True(mb.Carregar(Ana.ID, 5, 5).Ok);
            Assert.Equal("Método não defenido", mb.Carregar(Ana.ID, 5, 2).Message);

            WebMovimentoMBList l = new WebMovimentoMBList();
            l.SelectByUtilizador(Ana.ID);
            Assert.Equal(new[] { "20,00", "15,00", "5,00" }, l.List.Select(m => m.Valor));
        }

        [Fact]
        public void ConfirmedPaymentCreditsOnceAndOtherSystemsAreRefused()
        {
            WebMultibanco mb = new WebMultibanco();
            mb.RegistaAdesao(Ana.ID, "Ana", "1", "Rua", "Lx", "1000", "a@x.pt", "");
            mb.Carregar(Ana.ID, 20, 1);

            // A callback before OP1 is marked paid credits nothing.
            MBCallbackController.CarregarNotThread("OP1");
            Assert.Equal(0m, Conta.SaldoInv);

            PlataformaCarregamento.MarcarPago("OP1");
            Assert.Equal("OK", mb.Processar("OP1"));
            // The credit after Processar appears asynchronously, so this waits up to 15 seconds
            // (150 × 100 ms) until no transaction is open and a DocumentoCarregamentoMB row
            // exists.
            for (int i = 0; i < 150 && (Db.IsInTransaction || DataList<DocumentoCarregamentoMB>.Query(Db, "1 = 1").Count == 0); i++) Thread.Sleep(100);
            Assert.Equal(20m, Conta.SaldoInv);
            // A second callback for OP1 leaves the balance at 20, and the movement document is
            // numbered MB year/1 in the configured series.
            MBCallbackController.CarregarNotThread("OP1");
            Assert.Equal(20m, Conta.SaldoInv);
            Assert.Equal("MB " + Sige3AppBase.Now.Year + "/1", DocumentoCarregamentoMB.DocumentoMovimento("OP1").Descricao);

            // The request made while the system ID is OUTRA is not credited, even though OP2 is
            // marked paid and called back under ESC01.
            Db.ExecuteNonQuery("UPDATE Parametro SET Valor = 'OUTRA' WHERE Nome = 'Licenca.SYSID'");
            mb.Carregar(Ana.ID, 7, 1);
            Db.ExecuteNonQuery("UPDATE Parametro SET Valor = 'ESC01' WHERE Nome = 'Licenca.SYSID'");
            PlataformaCarregamento.MarcarPago("OP2");
            MBCallbackController.CarregarNotThread("OP2");
            Assert.Equal(20m, Conta.SaldoInv);
        }

        [Fact]
        public void DocumentPaymentCallbackPaysOncePerOperation()
        {
            Documento fatura = Documento.Emitir(Db, null, Sige3AppBase.Now, "Fatura", 12, Ana.ID, Conta.ID);
            Conta.Movimento(fatura, 12);
            // The paid operation's key embeds the system ID and the invoice ID.
            File.WriteAllText(Ficheiro + ".plataformamb.json", "[{\"OperationID\":\"OP9\",\"Chave\":\"ESC01_EPAG_" + fatura.ID + "\",\"Valor\":12,\"Pago\":true}]");

            MBCallbackController.CarregarNotThread("OP9");
            MBCallbackController.CarregarNotThread("OP9");

            // Two callbacks for OP9 pay the invoice once: the balance returns to 0 and only two
            // documents exist; paying an unknown document with the same operation returns null.
            Assert.Equal("Pagamento Fatura OP9", DocumentoCarregamentoMB.DocumentoMovimento("OP9").Descricao);
            Assert.Equal(0m, Conta.SaldoInv);
            Assert.Equal(2, DataList<Documento>.Query(Db, "1 = 1").Count);
            Assert.Null(APIPagamentos.PagarDocumento("999", 1, "OP9"));
        }

        [Fact]
        public void MbWayRequestsStatesAndErrors()
        {
            // The server opened on this random port is disposed when the using block ends.
            int porta = new Random().Next(20000, 40000);
            Setting("SIGE.POS.UrlCarregamentoAPI", "http://127.0.0.1:" + porta);
            WebMBWay w = new WebMBWay();
            using (new Stubs.ServidorStubs(porta))
            {
                // The first request gets ID 1; a short phone number and an amount of 600 are
                // refused with resource messages, and a pending request reports state -1.
                Assert.Equal(1L, w.Carregar(10, Ana.ID, "912345678").Dados);
                Assert.Equal(QuabeLor.Strings.MioResources.MBWay_sem_telefone_ativo, w.Carregar(10, Ana.ID, "12345").Message);
                Assert.Equal(QuabeLor.Strings.MioResources.MBWay_excedeu_limite_diario, w.Carregar(600, Ana.ID, "912345678").Message);
                Assert.Equal(-1, w.GetEstado(1).Dados);

                // Estado 000 completes the request: the account receives 10 and cash register 1 is
                // open; asking again returns -1 without crediting twice.
                Db.ExecuteNonQuery("UPDATE DocumentoAPI SET Estado = '000' WHERE ID = 1");
                Assert.Equal(QuabeLor.Strings.MioResources.CarregamentoEfectuado, w.GetEstado(1).Message);
                Assert.Equal(10m, Conta.SaldoInv);
                Assert.True(Caixa.GetByID(1).Aberta);
                Assert.Equal(-1, w.GetEstado(1).Dados);
                Assert.Equal(10m, Conta.SaldoInv);

                // After Anular the state reads as cancelled; another Estado code and a zero Valor
                // map to the messages shown.
                Assert.True(w.Anular(1).Ok);
                Assert.Equal(QuabeLor.Strings.MioResources.MovimentoCancelado, w.GetEstado(1).Message);
                Db.ExecuteNonQuery("UPDATE DocumentoAPI SET Estado = '123' WHERE ID = 1");
                Assert.Equal(QuabeLor.Strings.MioResources.OperacaoFinanceiraNaoEncontrada, w.GetEstado(1).Message);
                Db.ExecuteNonQuery("UPDATE DocumentoAPI SET Estado = '000', Valor = 0 WHERE ID = 1");
                Assert.Equal(QuabeLor.Strings.MioResources.MBWay_Ocorreu_erro_transacao, w.GetEstado(1).Message);
                Db.ExecuteNonQuery("UPDATE DocumentoAPI SET Estado = '123' WHERE ID = 1");

                // The WebCGDMBWay path, given the MBWay payment type, creates request 2.
                Assert.Equal(2L, new Multibancos.WebCGDMBWay().Carregar(8, Ana.ID, "912345678", QuabeLor.Business.APIPagamentoTipos.MBWay).Dados);

                // Under system ID OBRONIA the request succeeds, but its row appears
                // asynchronously, so the loop waits for a third DocumentoAPI row and then expects
                // a Valor of 900 for an amount of 9.
                Db.ExecuteNonQuery("UPDATE Parametro SET Valor = 'OBRONIA' WHERE Nome = 'Licenca.SYSID'");
                Assert.True(w.Carregar(9, Ana.ID, "912345678").Ok);
                for (int i = 0; i < 150 && DataList<DocumentoAPI>.Query(Db, "1 = 1").Count < 3; i++) Thread.Sleep(100);
                Assert.Equal(900, DataObject.Obter<DocumentoAPI>(Db, 3).Valor);
            }
        }
    }
}
