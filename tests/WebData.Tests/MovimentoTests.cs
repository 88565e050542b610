/*
 * Tests how the web layer shows and changes account movements. It covers top-ups and resets of a
 * user's current account, transfers to a print-sector account, running balances for users and
 * third parties, documents gathered from several companies, stock movements, loyalty points and
 * PDF export. Ana() is the shared setup that each user test calls first. It creates the top-up
 * document series, points SIGE.Serie.Carregamento at it, and adds a student with process number
 * 1234, the key every CarregarConta call uses. Expected money and date strings use comma decimals
 * and day-month-year order, so they depend on that formatting.
 */
using System;
using System.IO;
using System.Linq;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.IOs;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;
using WebData.SIGE.PT;
using Xunit;

namespace WebData.Tests
{
    public class MovimentoTests : TestBase
    {
        private Utilizador Ana()
        {
            // The setting value 1 refers to this series, which is the first series created in
            // these tests.
            Add(new TipoDocumentoSerie(Db) { Nome = "Carregamentos", Sigla = "CR" });
            Setting("SIGE.Serie.Carregamento", "1");
            return Add(new Utilizador(Db) { NomeCompleto = "Ana Silva", Tipo = UtilizadorTipos.Aluno, Processo = 1234 });
        }

        [Fact]
        public void TopUpAndResetOfAnAccount()
        {
            Utilizador ana = Ana();
            WebUtilizador w = new WebUtilizador();

            // CarregarConta finds the user by process number, not ID; 25.5 plus 4.5 gives a
            // balance of 30, and the second top-up document is numbered CR year/2.
            Assert.True(w.CarregarConta(1234, ContaTipos.Corrente, 25.5m).Value);
            Assert.True(w.CarregarConta(1234, ContaTipos.Corrente, 4.5m).Ok);
            Assert.Equal(30m, UtilizadorController.GetSaldo(ana.ID).Saldo);
            Assert.Equal("CR " + Sige3AppBase.Now.Year + "/2", QuabeLor.Data.DataObject.Obter<Documento>(Db, 2).Descricao);
            // A zero amount fails, and an unknown process returns a message containing that
            // process number.
            Assert.False(w.CarregarConta(1234, ContaTipos.Corrente, 0).Ok);
            Assert.Equal("O utilizador com o processo 9 não existe.", w.CarregarConta(9, ContaTipos.Corrente, 5).ErrorMessage);

            // After the reset the balance is 0; the three entries added next sum exactly to 0 in
            // decimal arithmetic, so the balance still reads 0 before the second reset.
            Assert.True(w.ResetConta(1234, ContaTipos.Corrente).Ok);
            Assert.Equal(0m, UtilizadorController.GetSaldo(ana.ID).Saldo);
            Add(new PlanoCC(Db) { refPlano = ana.Conta.refPlano, Valor = -0.1m });
            Add(new PlanoCC(Db) { refPlano = ana.Conta.refPlano, Valor = -0.2m });
            Add(new PlanoCC(Db) { refPlano = ana.Conta.refPlano, Valor = 0.3m });
            Assert.Equal(0m, UtilizadorController.GetSaldo(ana.ID).Saldo);
            Assert.True(w.ResetConta(1234, ContaTipos.Corrente).Ok);
            // Top-ups and resets together leave three documents; an unknown user ID gives a zero
            // balance rather than an error.
            Assert.Equal(3, QuabeLor.Data.DataList<Documento>.Query(Db, "1 = 1").Count);
            Assert.Equal(0m, UtilizadorController.GetSaldo(999).Saldo);
        }

        [Fact]
        public void EquitracTopUpMovesBalanceToTheSectorAccount()
        {
            Utilizador ana = Ana();
            SectorEquitrac sector = Add(new SectorEquitrac(Db) { Nome = "Reprografia" });
            WebUtilizador w = new WebUtilizador();
            w.CarregarConta(1234, ContaTipos.Corrente, 10);

            // Moving 4 of the 10 leaves 6 in the current account and puts 4 into an Equitrac
            // account tied to the sector.
            Assert.True(w.CarregarContaEquitrac(ana.ID, 4, sector.ID).Ok);
            // Asking for 7 of the remaining 6 and naming an unknown sector both fail with the
            // messages shown, and neither changes the balances asserted next.
            Assert.Equal("Saldo insuficiente.", w.CarregarContaEquitrac(ana.ID, 7, sector.ID).ErrorMessage);
            Assert.Equal("O sector não existe.", w.CarregarContaEquitrac(ana.ID, 1, sector.ID + 1).ErrorMessage);
            Assert.Equal(6m, ana.Conta.SaldoInv);
            UtilizadorConta equitrac = ana.ContaList.Single(c => c.Tipo == ContaTipos.Equitrac);
            Assert.Equal(4m, equitrac.SaldoInv);
            Assert.Equal(sector.ID, equitrac.refSectorEquitrac);
        }

        [Fact]
        public void UserMovementsShowRunningBalanceNegatedAndSkipFinancialCounterparts()
        {
            Utilizador ana = Ana();
            WebUtilizador w = new WebUtilizador();
            w.CarregarConta(1234, ContaTipos.Corrente, 20);
            UtilizadorConta conta = ana.Conta;
            // The receipt series is financial; its document posts +8 and -8 to the same plan, and
            // the list queries below treat that pair differently.
            TipoDocumentoSerie recibos = Add(new TipoDocumentoSerie(Db) { Sigla = "RC", Tipo = TiposDocumento.Financeiro });
            Documento recibo = Documento.Emitir(Db, recibos, Sige3AppBase.Now, "Recibo", 8, ana.ID, conta.ID);
            Add(new PlanoCC(Db) { refPlano = conta.refPlano, refDocumento = recibo.ID, Data = Sige3AppBase.Now, Valor = 8 });
            Add(new PlanoCC(Db) { refPlano = conta.refPlano, refDocumento = recibo.ID, Data = Sige3AppBase.Now, Valor = -8 });

            WebMovimentoList l = new WebMovimentoList();
            l.SelectByUtilizadorTipoConta(ana.ID, ContaTipos.Corrente, 0);
            // Listing by account type shows one receipt row, with amount -8 and no balance text,
            // ahead of the 20 top-up; only the top-up row carries the line with product
            // Carregamento.
            Assert.Equal(new[] { -8m, 20m }, l.List.Select(m => m.Montante));
            Assert.Equal(new[] { "", "20,00" }, l.List.Select(m => m.Saldo));
            Assert.Equal("Carregamento", l.List[1].Linhas.List.Single().Produto);

            l = new WebMovimentoList();
            // A last argument of 5 instead of 0 still returns both rows.
            l.SelectByUtilizadorTipoConta(ana.ID, ContaTipos.Corrente, 5);
            Assert.Equal(2, l.List.Count);

            l = new WebMovimentoList();
            // Listing by account ID keeps all three entries, newest first, with balances 20, 12
            // and 20 traced back from the current 20; another user's ID with this account gives an
            // empty list.
            l.SelectByUtilizadorIDContaID(ana.ID, conta.ID);
            Assert.Equal(new[] { "20,00", "12,00", "20,00" }, l.List.Select(m => m.Saldo));
            l = new WebMovimentoList();
            l.SelectByUtilizadorIDContaID(ana.ID + 1, conta.ID);
            Assert.Empty(l.List);

            // With a count of 2 and a skip of 0 the controller returns the first two balances as
            // decimals.
            var movimentos = MovimentoController.GetUtilizadorTipoConta(ana.ID, ContaTipos.Corrente, 2, 0);
            Assert.Equal(new[] { 20m, 12m }, movimentos.Select(m => m.Saldo));
            // Movement 1 is the first top-up, so its detail is the Carregamento line.
            Assert.Equal("Carregamento", MovimentoDetalheController.GetByMovimento(1).Single().Produto);
        }

        [Fact]
        public void ThirdPartyMovementsKeepTheStoredSign()
        {
            Plano p = Add(new Plano(Db) { Nome = "Conta cliente" });
            Terceiro t = Add(new Terceiro(Db) { Nome = "Rui", refPlano = p.ID });
            // The invoice line is 3 × 3.333 = 9.999; with 23% VAT that is 12.29877, reported as a
            // total of 12.30, matching the 12.3 posted for the invoice.
            Documento ft = Add(new Documento(Db) { Descricao = "FT 7", refTerceiro = t.ID, Data = new DateTime(2026, 12, 1) });
            Add(new DocumentoLinha(Db) { refDocumento = ft.ID, Descricao = "Almoço", Quant = 3, PrecoUnitario = 3.333m, TaxaIva = 23 });
            Add(new PlanoCC(Db) { refPlano = p.ID, refDocumento = ft.ID, Data = ft.Data, Descricao = "Fatura", Valor = 12.3m });
            Add(new PlanoCC(Db) { refPlano = p.ID, Data = ft.Data, Descricao = "Acerto", Valor = 2 });

            WebMovimentoList l = new WebMovimentoList();
            l.SelectByTerceiroID(t.ID);
            // Newest first: the plain entry Acerto shows its own description and the invoice row
            // shows the document's FT 7; stored signs give balances 14.30 then 12.30.
            Assert.Equal(new[] { "Acerto", "FT 7" }, l.List.Select(x => x.Descricao));
            Assert.Equal(new[] { "14,30", "12,30" }, l.List.Select(x => x.Saldo));
            WebMovimento m = l.List[1];
            Assert.Equal(12.3m, m.Montante);
            Assert.Equal(12.30m, m.Linhas.List.Single().Total);
            // The invoice date falls on a Tuesday, so the weekday is Terça.
            Assert.Equal("Terça", m.DiaDaSemana);
            // MovimentoController reports the same balances with the opposite sign.
            Assert.Equal(new[] { -14.3m, -12.3m }, MovimentoController.GetByTerceiroID(t.ID, 10, 0).Select(x => x.Saldo));

            l = new WebMovimentoList();
            // SelectAll returns only the movement tied to a document, leaving out Acerto.
            l.SelectAll();
            Assert.Equal("FT 7", l.List.Single().Descricao);
        }

        [Fact]
        public void MultiportalGathersDocumentsFromEveryCompany()
        {
            // Externato gets its own database file at a random temporary path, while Sede is
            // marked as the main company.
            string outro = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Add(new Entidade(Db) { Nome = "Externato", Ficheiro = outro });
            Add(new Entidade(Db) { Nome = "Sede", Principal = true });
            Setting("DocumentosMultiportal", "1");
            Utilizador ana = Ana();
            new WebUtilizador().CarregarConta(1234, ContaTipos.Corrente, 20);
            UtilizadorConta conta = ana.Conta;
            Add(new PlanoCC(Db) { refPlano = conta.refPlano, Data = Sige3AppBase.Now, Descricao = "Transf FT 9", Valor = 5 });
            // Start is called after both companies and the setting exist; the test then writes to
            // the other company's file directly.
            Sige3AppBase.Start(Ficheiro);
            QuabeLor.Data.Database externato = new QuabeLor.Data.Database(outro);
            Add(new Documento(externato) { Descricao = "FT 9", refUtilizador = ana.ID, Data = Sige3AppBase.Now });
            // The user added to the other file must get Ana's ID so that FT 9's refUtilizador
            // points at her there too; that file also needs DocumentosMultiportal set to 1.
            Assert.Equal(ana.ID, Add(new Utilizador(externato) { NomeCompleto = "Ana Silva" }).ID);
            Add(new tblParametro(externato) { Nome = "DocumentosMultiportal", Valor = "1" });
            externato.Close();

            WebMovimentoList l = new WebMovimentoList();
            l.SelectByUtilizadorTipoConta(ana.ID, ContaTipos.Corrente, 0);

            // FT 9 from the other company comes before the local top-up CR year/1, and afterwards
            // the current company is still the first one.
            Assert.Equal("FT 9", l.List[0].Descricao);
            Assert.Equal("CR " + Sige3AppBase.Now.Year + "/1", l.List[1].Descricao);
            Assert.Equal(Sige3AppBase.Entidades[0].ID, Sige3AppBase.Database.EntidadeActual.ID);

            // After switching to the second company, a list query for an account that doesn't
            // match leaves Externato as the current company.
            Sige3AppBase.MudarEntidade(Sige3AppBase.Entidades[1]);
            new WebMovimentoList().SelectByUtilizadorIDContaID(ana.ID, conta.ID + 9);
            Assert.Equal("Externato", Sige3AppBase.Database.EntidadeActual.Nome);
            File.Delete(outro);
        }

        [Fact]
        public void StockMovementSignFollowsItsType()
        {
            Produto p = Add(new Produto(Db) { Nome = "Caderno" });
            WebMovimento w = new WebMovimento();

            // Quantities are stored positive for Entrada and negative for Saida, giving 4 and -2;
            // zero quantity and an unknown product both fail.
            Assert.True(w.MovimentoProduto(p.ID, 4, "Entrada", 2.5m, ProdutoIOTipo.Entrada, 1).Value);
            Assert.True(w.MovimentoProduto(p.ID, 2, "Consumo", 2.5m, ProdutoIOTipo.Saida, 1).Value);
            Assert.Equal("A quantidade tem de ser superior a 0", w.MovimentoProduto(p.ID, 0, "x", 1, ProdutoIOTipo.Saida, 1).ErrorMessage);
            Assert.False(w.MovimentoProduto(p.ID + 1, 1, "x", 1, ProdutoIOTipo.Saida, 1).Ok);
            Assert.Equal(new[] { 4.0, -2.0 }, QuabeLor.Data.DataList<ProdutoIO>.Query(Db, "1 = 1 ORDER BY ID").Select(io => io.Quant));
        }

        [Fact]
        public void PointsShowNewestFirstWithARunningBalance()
        {
            // The 30-point gain comes before the 10-point deduction.
            Add(new tblBonificacaoContaCorrente(Db) { refUtilizador = 1, DataMovimento = new DateTime(2026, 11, 1), PontosGanhos = 30, Validade = new DateTime(2027, 5, 1) });
            Add(new tblBonificacaoContaCorrente(Db) { refUtilizador = 1, DataMovimento = new DateTime(2026, 11, 5), pontosDescontados = 10 });

            WebBonificacaoContaCorrenteList l = new WebBonificacaoContaCorrenteList();
            l.SelectByUtilizador(1);

            // Rows come newest first: the deduction shows a balance of 20 and the earlier gain 30;
            // the second row's date and expiry are formatted day-month-year with dashes.
            Assert.Equal(new[] { 20, 30 }, l.List.Select(b => b.Saldo));
            Assert.Equal("01-11-2026", l.List[1].Data);
            Assert.Equal("01-05-2027", l.List[1].ValidadeAsStr);
        }

        [Fact]
        public void DocumentPdfIsWrittenReturnedAndCleared()
        {
            string pasta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(pasta);
            Setting("SIGE.Web.WebCaminhoReport", pasta);
            Documento doc = Add(new Documento(Db) { Descricao = "FT 2026/7", Data = Sige3AppBase.Now });
            Add(new DocumentoLinha(Db) { refDocumento = doc.ID, Descricao = "Almoço", Quant = 1, PrecoUnitario = 3 });
            WebRelatorio r = new WebRelatorio();

            // PrintPDF writes into the folder from SIGE.Web.WebCaminhoReport and returns only the
            // file name, built from the description with spaces and slashes turned into
            // underscores.
            string ficheiro = r.PrintPDF(doc.ID);
            Assert.Equal("FT_2026_7.pdf", ficheiro);
            // The bytes are read as code page 1252 so that the title and the ç in Almoço can be
            // found in the PDF text; an unknown document gives an empty name.
            string texto = System.Text.Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(Path.Combine(pasta, ficheiro)));
            Assert.StartsWith("%PDF-", texto);
            Assert.Contains("(FT 2026/7)", texto);
            Assert.Contains("Almo\u00e7o", texto);
            Assert.StartsWith("%PDF-", System.Text.Encoding.ASCII.GetString(r.PrintPDFRaw(doc.ID)));
            Assert.Equal("", r.PrintPDF(doc.ID + 1));

            File.WriteAllText(Path.Combine(Path.GetTempPath(), "fora.pdf"), "x");
            // ClearPDF refuses a name that leaves the report folder, so the outside file stays,
            // and deletes a name inside it.
            Assert.False(WebRelatorio.ClearPDF("../fora.pdf"));
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "fora.pdf")));
            Assert.True(WebRelatorio.ClearPDF(ficheiro));
            Assert.False(File.Exists(Path.Combine(pasta, ficheiro)));
            Directory.Delete(pasta);
        }
    }
}
