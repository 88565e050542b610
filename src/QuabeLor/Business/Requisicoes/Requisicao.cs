/*
 * Records the items users can request and their requests for them. A Requisicao is priced from its
 * product's price for the user's class, and Requerer stores a RequisicaoUtilizador in the Pedida
 * state with a due date and that price. RequisicaoList gives every requisition by name whatever
 * the user, while RequisicaoUtilizadorList gives one user's requests newest first.
 * RequisicaoUtilizador's display properties fetch the requisition or user from the database on
 * each read.
 */
using System;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Requisicoes
{
    /// <summary>
    /// Something a user can request (a certificate, a document), with the days it takes.
    /// </summary>
    public class Requisicao : tblRequisicao
    {
        public Requisicao()
        {
        }

        public Requisicao(Database db)
            : base(db)
        {
        }

        public static Requisicao GetByID(long id)
        {
            return Obter<Requisicao>(Sige3AppBase.Database, id);
        }

        /// <summary>
        /// The price of its product for the user's class, 0 when it has none.
        /// </summary>
        public decimal GetPreco(Utilizador utilizador)
        {
            Produto p = Produto.GetByID(refProduto);
            // A requisition whose product cannot be found is priced at 0.
            if (p == null) return 0;
            // A null user is priced with class 0; the price result's TotalComIVa is what gets
            // returned.
            return p.GetBusiness().GetPrecoProduto(null, utilizador, utilizador == null ? 0 : utilizador.refUtilizadorClasse).TotalComIVa;
        }

        /// <summary>
        /// Records the user's request, to be ready DiasDePreparacao days from today; Dados is the
        /// RequisicaoUtilizador.
        /// </summary>
        public Result Requerer(Utilizador utilizador)
        {
            // Now is read once, so DataPedido and the due date share one instant. The due date
            // counts from midnight: a request at 15:30 with DiasDePreparacao 3 is due at 00:00
            // three days after that date.
            DateTime agora = Sige3AppBase.Now;
            // utilizador must not be null, since its ID is read here.
            RequisicaoUtilizador ru = new RequisicaoUtilizador(Database)
            {
                refRequisicao = ID, refUtilizador = utilizador.ID, refRequisicaoUtilizadorEstado = RequisicaoUtilizador.Pedida,
                DataPedido = agora, DataPrevistaEntrega = agora.Date.AddDays(DiasDePreparacao), Preco = GetPreco(utilizador)
            };
            // An insert returning 0 or less stops here with the row's error message, and nothing
            // else is written.
            if (ru.Insert() <= 0) return Result.Error(ru.ErrorMsg());
            return Result.NewOk(ru);
        }
    }

    public class RequisicaoList : DataList<Requisicao>
    {
        public RequisicaoList()
        {
        }

        public RequisicaoList(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// What the user may request: every requisition, by name.
        /// </summary>
        public static RequisicaoList GetByUtilizador(Utilizador utilizador)
        {
            RequisicaoList lst = new RequisicaoList(utilizador.Database);
            // The always-true "1 = 1" matches every row, so only the ordering applies; the user
            // only supplies the database.
            lst.Select("1 = 1 ORDER BY Nome");
            return lst;
        }
    }

    /// <summary>
    /// A user's request and its state.
    /// </summary>
    public class RequisicaoUtilizador : tblRequisicaoUtilizador
    {
        public RequisicaoUtilizador()
        {
        }

        public RequisicaoUtilizador(Database db)
            : base(db)
        {
        }

        public static RequisicaoUtilizador GetByID(long id)
        {
            return Obter<RequisicaoUtilizador>(Sige3AppBase.Database, id);
        }

        /// <summary>
        /// The state of a request just made.
        /// </summary>
        public const long Pedida = 1;

        public string Nome
        {
            get
            {
                // A requisition that cannot be found shows as an empty name.
                Requisicao r = Obter<Requisicao>(Database, refRequisicao);
                return r == null ? "" : r.Nome;
            }
        }

        public Utilizador Utilizador
        {
            get { return Obter<Utilizador>(Database, refUtilizador); }
        }

        public long ProcessoUtilizador
        {
            // The Utilizador getter runs twice here and in NomeUtilizador, so each read makes two
            // lookups; a missing user gives 0 or "".
            get { return Utilizador == null ? 0 : Utilizador.Processo; }
        }

        public string NomeUtilizador
        {
            get { return Utilizador == null ? "" : Utilizador.Nome; }
        }

        public string PrecoLista
        {
            get { return MioConv.MoneyToStr(Preco); }
        }
    }

    public class RequisicaoUtilizadorList : DataList<RequisicaoUtilizador>
    {
        public RequisicaoUtilizadorList()
        {
        }

        public RequisicaoUtilizadorList(Database db)
            : base(db)
        {
        }

        public static RequisicaoUtilizadorList SelectByUtilizador(Utilizador utilizador)
        {
            RequisicaoUtilizadorList lst = new RequisicaoUtilizadorList(utilizador.Database);
            // ID DESC orders requests that share a DataPedido.
            lst.Select("refUtilizador = @p0 ORDER BY DataPedido DESC, ID DESC", utilizador.ID);
            return lst;
        }
    }
}
