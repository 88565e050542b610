using System;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Produtos.Categorias;
using QuabeLor.Business.Refeicoes;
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

        public PrecoRefeicao GetPrecoRefeicao()
        {
            throw new NotImplementedException();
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

        public void SelectRowByUtilizadorDataPeriodoRefeitorioProdutoParaAnular(long utilizadorID, DateTime data, long periodoID, long refeitorioID, long produtoID)
        {
            throw new NotImplementedException();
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
        private readonly ItblRefeitorioList _Refeitorios;
        private readonly ProdPeriodo _Periodo;
        private readonly Produto _Produto;
        private readonly RefeicaoRegra _Regra;
        private readonly MenuAgenda _MenuAgenda;
        private readonly RefeicaoAgenda _Agenda;
        private readonly long _RefeicaoID;

        public ProdutoRefeicao(DateTime dia, ItblRefeitorioList refeitorios, ProdPeriodo periodo, Produto produto, RefeicaoRegra regra, MenuAgenda menuAgenda = null, RefeicaoAgenda agenda = null, long refeicaoID = 0)
        {
            _Dia = dia;
            _Refeitorios = refeitorios;
            _Periodo = periodo;
            _Produto = produto;
            _Regra = regra;
            _MenuAgenda = menuAgenda;
            _Agenda = agenda;
            _RefeicaoID = refeicaoID;
        }

        public RefeicaoVendaResult CanSell(int quantidade, UtilizadorConta conta, ItblRefeitorioList refeitorios)
        {
            throw new NotImplementedException();
        }

        public PrecoRefeicao GetPrecoRefeicao(UtilizadorConta conta, ProdutoPrecoCategoria precoClasse, ProdutoPrecoCategoria precoTabela)
        {
            throw new NotImplementedException();
        }

        public RefeicaoVendaResult SellTicket(bool startTrans, TipoDocumentoSerie serie, UtilizadorConta conta, ItblRefeitorioList refeitorios, int quantidade, bool verificaSaldo, bool verificaHorario, bool verificaRegras, Operador operador, ProdutoPrecoCategoria precoClasse, ProdutoPrecoCategoria precoTabela, bool gratuita, PrecoRefeicao preco)
        {
            throw new NotImplementedException();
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
