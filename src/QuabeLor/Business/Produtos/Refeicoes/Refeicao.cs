using System;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Produtos.Categorias;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Refeicoes;

namespace QuabeLor.Business.Produtos.Refeicoes
{
    /// <summary>
    /// A booking of a meal: how many were booked, consumed and cancelled, and the document line
    /// that charged it.
    /// </summary>
    public class Refeicao : tblRefeicao
    {
        public Refeicao()
        {
        }

        public Refeicao(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// Units still to be eaten or cancelled.
        /// </summary>
        public int Saldo
        {
            get { return Quantidade - Consumidas - Anuladas; }
        }

        public Marcacao GetMarcacao()
        {
            return new Marcacao(this);
        }

        /// <summary>
        /// The price paid for one unit of this booking.
        /// </summary>
        public PrecoRefeicao GetPrecoRefeicao()
        {
            return new PrecoRefeicao { Total = Preco, PrecoComMulta = Preco };
        }
    }

    /// <summary>
    /// How a booking was charged.
    /// </summary>
    public class Marcacao
    {
        private readonly Refeicao _Refeicao;

        public Marcacao(Refeicao refeicao)
        {
            _Refeicao = refeicao;
        }

        public DocumentoLinha DocumentoLinha
        {
            get { return DataObject.Obter<DocumentoLinha>(_Refeicao.Database, _Refeicao.refDocumentoLinha); }
        }
    }

    public class RefeicaoList : DataList<Refeicao>
    {
        public RefeicaoList()
        {
        }

        public RefeicaoList(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// The user's bookings of that product, period and canteen on that day.
        /// </summary>
        public void SelectByUtilizadorDiaPeriodoRefeitorioProduto(long utilizadorID, DateTime dia, long periodoID, long refeitorioID, long produtoID)
        {
            Select("refUtilizador = @p0 AND Data >= @p1 AND Data < @p2 AND refPeriodo = @p3 AND refRefeitorio = @p4 AND refProduto = @p5 ORDER BY ID",
                utilizadorID, dia.Date, dia.Date.AddDays(1), periodoID, refeitorioID, produtoID);
        }

        /// <summary>
        /// The same, only the bookings that still have units to cancel.
        /// </summary>
        public void SelectRowByUtilizadorDataPeriodoRefeitorioProdutoParaAnular(long utilizadorID, DateTime data, long periodoID, long refeitorioID, long produtoID)
        {
            SelectByUtilizadorDiaPeriodoRefeitorioProduto(utilizadorID, data, periodoID, refeitorioID, produtoID);
            RemoveAll(r => r.Saldo <= 0);
        }

        public void SelectByUtilizador(long utilizadorID)
        {
            Select("refUtilizador = @p0 ORDER BY Data, ID", utilizadorID);
        }
    }

    /// <summary>
    /// The price of one meal for an account: the normal price, the fine price and the total.
    /// </summary>
    public class PrecoRefeicao
    {
        private decimal _Total;
        private decimal _PrecoComMulta;

        public decimal Total
        {
            get { return _Total; }
            set { _Total = value; }
        }

        public decimal PrecoComMulta
        {
            get { return _PrecoComMulta; }
            set { _PrecoComMulta = value; }
        }
    }

    /// <summary>
    /// A meal of the agenda as a product to sell: its checks, price and sale.
    /// </summary>
    public class ProdutoRefeicao
    {
        private readonly DateTime _Dia;
        private readonly ProdPeriodo _Periodo;
        private readonly Produto _Produto;
        private readonly RefeicaoRegra _Regra;

        public ProdutoRefeicao(DateTime dia, ItblRefeitorioList refeitorios, ProdPeriodo periodo, Produto produto, RefeicaoRegra regra, MenuAgenda menuAgenda = null, RefeicaoAgenda agenda = null, long refeicaoID = 0)
        {
            _Dia = dia;
            _Periodo = periodo;
            _Produto = produto;
            _Regra = regra;
        }

        /// <summary>
        /// Whether quantidade of this meal may be sold now to the account: a canteen, the rule's
        /// booking time and the account's balance for the price of the user's class or of the
        /// point of sale's price table.
        /// </summary>
        public RefeicaoVendaResult CanSell(int quantidade, UtilizadorConta conta, ItblRefeitorioList refeitorios)
        {
            if (refeitorios == null || refeitorios.Count == 0) return RefeicaoVendaResult.RefeitorioListNull();
            if (_Produto == null || _Periodo == null) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.AgendaInvalida, "Agenda inválida.");
            DateTime limite = _Regra == null ? _Dia : _Regra.GetBusiness().LimiteMarcacao(_Dia);
            if (Sige3AppBase.Now > limite) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.HorarioExpirado, QuabeLor.Strings.MioResources.Fora_de_prazo);
            if (conta == null) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.SaldoNaoDisponivel, "O utilizador não tem conta.");
            Utilizador utilizador = conta.Utilizador;
            PrecoRefeicao preco = GetPrecoRefeicao(conta, Categoria(ProdutoPrecoCategoriaTipos.UtilizadorClasse, utilizador == null ? 0 : utilizador.refUtilizadorClasse),
                Categoria(ProdutoPrecoCategoriaTipos.TabelaPreco, MioApplication.SIGE.POS.Params.TabelaPreco == null ? 0 : MioApplication.SIGE.POS.Params.TabelaPreco.ID));
            if (preco.Total * quantidade > conta.SaldoInv) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.SaldoInsuficienteInv, "Saldo insuficiente.");
            return new RefeicaoVendaResult(RefeicaoVendaResult.Results.AcrescentaLinha, "");
        }

        /// <summary>
        /// The product's price category of that kind for that class or table, its fine on only
        /// when the rule puts a fine on booking now; null when there is none.
        /// </summary>
        private ProdutoPrecoCategoria Categoria(ProdutoPrecoCategoriaTipos tipo, long referencia)
        {
            if (referencia == 0) return null;
            ProdutoPrecoCategoria c = ProdutoPrecoCategoriaList.GetByProduto(_Produto)
                .Find(p => p.Tipo == tipo && (tipo == ProdutoPrecoCategoriaTipos.UtilizadorClasse ? p.refUtilizadorClasse : p.refTabelaPreco) == referencia);
            if (c != null) c.MultaActiva = c.MultaActiva && _Regra != null && _Regra.GetBusiness().IsMulta(_Dia, Sige3AppBase.Now);
            return c;
        }

        /// <summary>
        /// One meal's price: the class price, else the price table's, else the product's with
        /// VAT; the category's fine is added when its fine is on.
        /// </summary>
        public PrecoRefeicao GetPrecoRefeicao(UtilizadorConta conta, ProdutoPrecoCategoria precoClasse, ProdutoPrecoCategoria precoTabela)
        {
            ProdutoPrecoCategoria categoria = precoClasse ?? precoTabela;
            decimal preco = categoria != null ? categoria.Preco : Math.Round(_Produto.Preco * (1 + _Produto.TaxaIva / 100), 2);
            decimal multa = categoria != null && categoria.MultaActiva ? categoria.PrecoMulta : 0;
            return new PrecoRefeicao { PrecoComMulta = preco + multa, Total = preco + multa };
        }

        /// <summary>
        /// Sells quantidade of this meal to the account: a sale document of the series, its amount
        /// off the account's balance, and the booking at the first canteen, in a transaction when
        /// startTrans. The price is the one given, else the class's or the price table's (free
        /// when gratuita). verificaHorario checks the rule's booking time, verificaSaldo the
        /// balance, verificaRegras a single booking for users without multiple meals.
        /// </summary>
        public RefeicaoVendaResult SellTicket(bool startTrans, TipoDocumentoSerie serie, UtilizadorConta conta, ItblRefeitorioList refeitorios, int quantidade, bool verificaSaldo, bool verificaHorario, bool verificaRegras, Operador operador, ProdutoPrecoCategoria precoClasse, ProdutoPrecoCategoria precoTabela, bool gratuita, PrecoRefeicao preco)
        {
            RefeitorioList lista = refeitorios as RefeitorioList;
            if (lista == null || lista.Count == 0 || lista[0] == null) return RefeicaoVendaResult.RefeitorioListNull();
            if (_Produto == null || _Periodo == null) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.AgendaInvalida, "Agenda inválida.");
            if (quantidade <= 0) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.Bloqueada, "A quantidade tem de ser superior a 0.");
            if (verificaHorario && Sige3AppBase.Now > (_Regra == null ? _Dia : _Regra.GetBusiness().LimiteMarcacao(_Dia)))
                return new RefeicaoVendaResult(RefeicaoVendaResult.Results.HorarioExpirado, QuabeLor.Strings.MioResources.Fora_de_prazo);
            if (conta == null) return new RefeicaoVendaResult(RefeicaoVendaResult.Results.SaldoNaoDisponivel, "O utilizador não tem conta.");
            Utilizador utilizador = conta.Utilizador;
            RefeicaoList marcadas = new RefeicaoList(conta.Database);
            marcadas.SelectByUtilizadorDiaPeriodoRefeitorioProduto(conta.refUtilizador, _Dia, _Periodo.ID, lista[0].ID, _Produto.ID);
            if (verificaRegras && (utilizador == null || !utilizador.RefeicoesMultiplas) && (quantidade > 1 || marcadas.Exists(r => r.Saldo > 0)))
                return new RefeicaoVendaResult(RefeicaoVendaResult.Results.RefeicoesMultiplas, "O utilizador não pode marcar mais do que uma refeição.");

            PrecoRefeicao unidade = preco ?? GetPrecoRefeicao(conta, precoClasse, precoTabela);
            decimal unitario = gratuita ? 0 : unidade.PrecoComMulta;
            if (verificaSaldo && unitario * quantidade > conta.SaldoInv)
                return new RefeicaoVendaResult(RefeicaoVendaResult.Results.SaldoInsuficienteInv, "Saldo insuficiente.");

            conta.Database.StartTransactionIfStartedByMe(startTrans);
            try
            {
                DocumentoLinha linha = Documento.Emitir(conta.Database, serie, Sige3AppBase.Now, _Produto.Nome + " " + _Dia.ToString("dd-MM-yyyy"), _Produto.ID, quantidade, unitario, conta.refUtilizador, conta.ID);
                conta.Movimento(linha.Documento, unitario * quantidade);
                Refeicao marcacao = new Refeicao(conta.Database)
                {
                    refUtilizador = conta.refUtilizador, refRefeitorio = lista[0].ID, refProduto = _Produto.ID, refPeriodo = _Periodo.ID,
                    refRefeicaoRegra = _Regra == null ? 0 : _Regra.ID, refDocumentoLinha = linha.ID, Data = _Dia, Quantidade = quantidade,
                    Preco = unitario, IsMulta = (precoClasse ?? precoTabela) != null && (precoClasse ?? precoTabela).MultaActiva
                };
                if (marcacao.Insert() <= 0) throw new InvalidOperationException(marcacao.ErrorMsg());
                conta.Database.CommitIfStartedByMe(startTrans);
                return new RefeicaoVendaResult(RefeicaoVendaResult.Results.AcrescentaLinha, "");
            }
            catch (Exception ex)
            {
                conta.Database.RollbackIfStartedByMe(startTrans);
                return new RefeicaoVendaResult(RefeicaoVendaResult.Results.Bloqueada, ex.Message);
            }
        }
    }

    /// <summary>
    /// A meal period (lunch, dinner) with its hours.
    /// </summary>
    public class ProdPeriodo : tblProdPeriodo
    {
        public ProdPeriodo()
        {
        }

        public ProdPeriodo(Database db)
            : base(db)
        {
        }

        public static ProdPeriodo GetByID(long id)
        {
            return Obter<ProdPeriodo>(Sige3AppBase.Database, id);
        }
    }

    public class ProdPeriodoList : DataList<ProdPeriodo>
    {
        public ProdPeriodoList()
        {
        }

        public ProdPeriodoList(Database db)
            : base(db)
        {
        }

        public static ProdPeriodoList SelectAll(Database db)
        {
            ProdPeriodoList lst = new ProdPeriodoList(db);
            lst.SelectAll();
            return lst;
        }
    }
}
