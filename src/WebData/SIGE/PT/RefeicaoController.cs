/*
 * Static helpers let a web layer read meals and book or cancel them for one user, working through
 * Sige3AppBase.Database. GetByUtilizador builds the user's agenda for a date range, keeps only
 * rows for one canteen and period, attaches the related objects from preloaded lists, and converts
 * each row to a Refeicao. GetRefeitorios and GetPeriodos map entities to ID/Name data objects.
 * Marca resolves canteens, rule and prices, then sells a ticket. Desmarca cancels meals one at a
 * time. Marca and Desmarca report their outcome as strings, with "Ok" meaning success.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Services;

using QuabeLor;
using QuabeLor.Applications;
using QuabeLor.Sige3.Business;
using WebData.SIGE.PT;
using WebData.SIGE.PT.DataObjects;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Sige3.Refeicoes;
using WebData.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Sige3.Pos;
using QuabeLor.Types.Enums;

using System.IO;
using QuabeLor.Strings;
using QuabeLor.Core;

using QuabeLor.Business.Produtos.Categorias;

using Newtonsoft.Json;


namespace WebData.SIGE.PT
{
    public class RefeicaoController
    {
        /// <summary>
        /// Returns an empty list when the user is unknown. The product, canteen, rule and period
        /// lists are loaded once, so that Fill can resolve each agenda row's references by matching
        /// IDs in memory.
        /// </summary>
        public static List<Refeicao> GetByUtilizador(Int64 UtilizadorID, DateTime dataInicio, DateTime dataFim, Int64 RefeitorioID, Int64 PeriodoID)
        {
            ProdutoList knownProdutos = ProdutoList.SelectByTipo(Sige3AppBase.Database, ProdutoTipos.Refeicao);
            RefeitorioList knownRefeitorios = new RefeitorioList(Sige3AppBase.Database);
            knownRefeitorios.Add(Refeitorio.GetByID(RefeitorioID));
            RefeicaoRegraList knownRegras = RefeicaoRegraList.SelectAll(Sige3AppBase.Database);
            ProdPeriodoList knownPeriodos = new ProdPeriodoList(Sige3AppBase.Database);
            knownPeriodos.Add(ProdPeriodo.GetByID(PeriodoID));

            Utilizador knownUt = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            if (knownUt == null)
                return new List<Refeicao>();

            // The agenda for the range is narrowed by FilterByRestricao against this user before
            // it is wrapped in viewers.
            AgendaRefeicaoList agendaRefeicao = AgendaRefeicaoList.GetFromUtilizador(UtilizadorID, dataInicio, dataFim);
            agendaRefeicao.FilterByRestricao(knownUt);
            RefeicaoViewerList refeicoesVendas = new RefeicaoViewerList(agendaRefeicao, knownUt);
            List<Refeicao> refeicoes = new List<Refeicao>();
            foreach (RefeicaoViewer rv in refeicoesVendas)
            {
                // A row is kept only if its canteen and period match the request and the user's
                // own canteens include it. For example, with RefeitorioID 3 and PeriodoID 1, a row
                // for canteen 3 and period 2 is skipped.
                if (rv.RefeitorioID == RefeitorioID && rv.PeriodoID == PeriodoID && knownUt.Refeitorios.Refeitorios.Contains(rv.RefeitorioID))
                {
                    // Fill runs before Convert so that the agenda row already has its Produto,
                    // Refeitorio, RefeicaoRegra and Periodo set.
                    Fill(rv.Agenda, knownProdutos, knownRefeitorios, knownRegras, knownPeriodos);
                    refeicoes.Add(Convert(rv, knownUt));
                }
            }

            return refeicoes;
        }

        /// <summary>
        /// Returns an empty list for an unknown user. Otherwise each of the user's canteens maps to
        /// an ID plus Nome as Name.
        /// </summary>
        public static List<global::Sige.pt.Business.DataObjects.Refeitorio> GetRefeitorios(Int64 UtilizadorID)
        {
            Utilizador ut = Utilizador.GetByID(UtilizadorID);
            if (ut == null) return new List<global::Sige.pt.Business.DataObjects.Refeitorio>();
            return ut.Refeitorios.Refeitorios.ConvertAll(p => new global::Sige.pt.Business.DataObjects.Refeitorio() { ID = p.ID, Name = p.Nome });
        }

        public static List<global::Sige.pt.Business.DataObjects.Periodo> GetPeriodos()
        {
            ProdPeriodoList periodos = new ProdPeriodoList(Sige3AppBase.Database);
            periodos.SelectAll();
            return periodos.ConvertAll(p => new global::Sige.pt.Business.DataObjects.Periodo() { ID = p.ID, Name = p.Nome });
        }

        /// <summary>
        /// Checks run in order: user, agenda entry, permitted canteens, rule, prices, then the
        /// sale. An invalid user or agenda returns the enum name as text. No permitted canteen
        /// returns a Portuguese message. A sale returns "Ok" or the sale's error text.
        /// </summary>
        public static string Marca(Int64 UtilizadorID, Int64 RefeicaoAgendaID, DateTime data, Int64 RefeitorioID, Int64 regraid, int Quantidade)
        {
            MioApplicationBase.Log("1");
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            MioApplicationBase.Log("2");
            if (ut == null)
                return RefeicaoVendaResult.Results.UtilizadorInvalido.ToString();

            RefeicaoAgenda ra = RefeicaoAgenda.GetByID(Sige3AppBase.Database, RefeicaoAgendaID);
            MioApplicationBase.Log("3");
            if (ra == null)
                return RefeicaoVendaResult.Results.AgendaInvalida.ToString();

            MioApplicationBase.Log("4");
            ItblRefeitorioList refeitorios;
            // When this parameter is set, the single canteen from GetRefeitorio is used. Otherwise
            // the set is the canteens held by both the user and the agenda entry.
            if (QuabeLor.Business.MioApplication.SIGE.POS.Params.RefeicoesChooseRefeitorio)
            {
                MioApplicationBase.Log("5");
                refeitorios = GetRefeitorio(ut, ra, RefeitorioID).GetAsList();
            }
            else
            {
                MioApplicationBase.Log("6");
                RefeitorioList refeitoriosValidos = new RefeitorioList(Sige3AppBase.Database);
                List<Refeitorio> refeitoriosUt = ut.GetRefeitorios();
                foreach (Refeitorio r in refeitoriosUt)
                {
                    MioApplicationBase.Log("7");
                    // Duplicates are skipped by ID. For example, user canteens 1, 2, 2 and agenda
                    // canteens 2, 5 give a list holding canteen 2 once.
                    if (ra.Refeitorios.Contains(r.ID) && !refeitoriosValidos.Contains(r.ID))
                        refeitoriosValidos.Add(r);
                }
                refeitorios = refeitoriosValidos;
            }

            if (refeitorios.Count == 0)
                return "Utilizador sem permissões para o refeitório escolhido.";

            RefeicaoRegra regra = GetRegra(ra, regraid);
            MioApplicationBase.Log("8");
            ProdutoPrecoCategoria precoClasse = null;
            ProdutoPrecoCategoria precoTabela = null;
            // The class price is the first category of type UtilizadorClasse for this product and
            // the user's class. Its MultaActiva stays true only if the rule also reports a penalty
            // for the meal date at the current time. For example, a category with MultaActiva true
            // and IsMulta false ends with false.
            if (ut.UtilizadorClasse != null)
            {
                UtilizadorClasse classe = ut.UtilizadorClasse;
                List<ProdutoPrecoCategoria> knowPrecos = ProdutoPrecoCategoriaList.GetByProduto(ra.Produto).FindAll(p => p.Tipo == ProdutoPrecoCategoriaTipos.UtilizadorClasse && classe.ID == p.refUtilizadorClasse);
                if (knowPrecos.Count > 0)
                {
                    bool multa = regra.GetBusiness().IsMulta(data, Sige3AppBase.Now);
                    precoClasse = knowPrecos[0];
                    precoClasse.MultaActiva = multa && precoClasse.MultaActiva;
                }
            }
            MioApplicationBase.Log("9");
            // The same selection is done against the configured price table, when there is one.
            // Either price may stay null, and both are passed to the sale.
            if (QuabeLor.Business.MioApplication.SIGE.POS.Params.TabelaPreco != null)
            {
                List<ProdutoPrecoCategoria> knowPrecos = ProdutoPrecoCategoriaList.GetByProduto(ra.Produto).FindAll(p => p.Tipo == ProdutoPrecoCategoriaTipos.TabelaPreco && QuabeLor.Business.MioApplication.SIGE.POS.Params.TabelaPreco.ID == p.refTabelaPreco);
                if (knowPrecos.Count > 0)
                {
                    bool multa = regra.GetBusiness().IsMulta(data, Sige3AppBase.Now);
                    precoTabela = knowPrecos[0];
                    precoTabela.MultaActiva = multa && precoTabela.MultaActiva;
                }
            }

            ProdutoRefeicao produtoRefeicao = new ProdutoRefeicao(data, refeitorios, ra.Periodo, ra.Produto, regra, null, ra, 0);
            // The series comes from the Refeicoes configuration at the current time. The ticket is
            // charged to the user's account for Quantidade meals across the resolved canteens.
            RefeicaoVendaResult result = produtoRefeicao.SellTicket(true, QuabeLor.Business.MioApplication.SIGE.Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.Refeicoes), ut.Conta, refeitorios, Quantidade, true, true, true, null, precoClasse, precoTabela, false, null);
            if (result.IsOk())
                return "Ok";
            return result.GetErrorMsg();
        }

        /// <summary>
        /// Cancels up to Quantidade meals, one per loop pass, and stops at the first failure. If
        /// Quantidade is zero or negative, the loop never runs and an empty string is returned. For
        /// example, with Quantidade 3, two successes and then a failure return "Foram desmarcadas 2
        /// refeições."
        /// </summary>
        public static string Desmarca(Int64 UtilizadorID, Int64 RefeicaoAgendaID, DateTime data, Int64 RefeitorioID, int Quantidade)
        {
            RefeicaoAgenda ra = RefeicaoAgenda.GetByID(Sige3AppBase.Database, RefeicaoAgendaID);
            Utilizador ut = Utilizador.Select(Sige3AppBase.Database, UtilizadorID);
            // The user is checked before the agenda entry, so when both are missing the user
            // message is returned.
            if (ut == null)
                return "Utilizador Inválido";
            if (ra == null)
                return "Sem Agenda";

            int desmarcadas = 0;
            string resultado = "";
            while (desmarcadas < Quantidade)
            {
                // If none of the user's meals matches, this newly built Refeicao is the one passed
                // to Cancelar.
                QuabeLor.Business.Produtos.Refeicoes.Refeicao refeicao = new QuabeLor.Business.Produtos.Refeicoes.Refeicao(Sige3AppBase.Database);
                foreach (QuabeLor.Business.Produtos.Refeicoes.Refeicao r in ut.Refeicoes.GetRefeicoes())
                {
                    // A match needs a positive Saldo, the requested canteen, the agenda's product
                    // and period, and the same day as data. Its canteen must also be valid for the
                    // agenda entry.
                    if (r.Saldo > 0 && RefeitorioID == r.refRefeitorio && r.refProduto == ra.refProduto && r.refPeriodo == ra.refPeriodo && MioCompare.Dates(data, r.Data) == 0 && VerificaRefeitorios(r.refRefeitorio, ra))
                    {
                        refeicao = r;
                        break;
                    }
                }

                RefeicaoAnulacaoResult anulacao = Pos_Refeicoes.Cancelar(true, refeicao, ra);
                if (anulacao.IsOk())
                {
                    resultado = "Ok";
                    // Refresh reloads the user's meals so that the next pass sees the lowered
                    // Saldo and does not pick the same meal again.
                    ut.Refeicoes.Refresh();
                    desmarcadas++;
                }
                else
                {
                    // Once at least one meal has been cancelled, the count message replaces the
                    // failure text.
                    if (desmarcadas > 0)
                        resultado = string.Format("Foram desmarcadas {0} refeições.", desmarcadas.ToString());
                    else
                        resultado = anulacao.GetErrorMsg();
                    break;
                }
            }

            return resultado;
        }

        /// <summary>
        /// True when the canteen is the agenda entry's own canteen or appears in the entry's
        /// canteen list.
        /// </summary>
        static bool VerificaRefeitorios(Int64 RefeitorioID, RefeicaoAgenda ra)
        {
            if (RefeitorioID == ra.refRefeitorio)
                return true;

            RefeitorioList refeitorios = ra.GetRefeitorios();
            foreach (Refeitorio r in refeitorios)
            {
                if (r.ID == RefeitorioID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Links each reference ID on the agenda row to the matching object in the preloaded lists.
        /// </summary>
        static void Fill(AgendaRefeicao agendaRefeicao, ProdutoList Produtos, RefeitorioList Refeitorios, RefeicaoRegraList Regras, ProdPeriodoList Periodos)
        {
            agendaRefeicao.Produto = Produtos.Find(p => p.ID == agendaRefeicao.refProduto);
            agendaRefeicao.Refeitorio = Refeitorios.Find(p => p.ID == agendaRefeicao.refRefeitorio);
            agendaRefeicao.RefeicaoRegra = Regras.Find(p => p.ID == agendaRefeicao.refRefeicaoRegra);
            agendaRefeicao.Periodo = Periodos.Find(p => p.ID == agendaRefeicao.refPeriodo);
        }

        /// <summary>
        /// A positive ID loads that canteen. Zero or a negative ID falls back to the agenda entry's
        /// canteen. The result is returned only when the user's canteens accept it through IsValid;
        /// otherwise null is returned.
        /// </summary>
        static Refeitorio GetRefeitorio(Utilizador ut, RefeicaoAgenda ra, Int64 RefeitorioID)
        {
            Refeitorio refeitorio;
            if (RefeitorioID > 0)
            {
                refeitorio = new Refeitorio(Sige3AppBase.Database);
                refeitorio.Select(RefeitorioID);
            }
            else
                refeitorio = ra.Refeitorio;

            if (ut.Refeitorios.IsValid(refeitorio))
                return refeitorio;
            return null;
        }

        /// <summary>
        /// A positive regraid loads that rule. Otherwise the agenda entry's default rule is used.
        /// </summary>
        static RefeicaoRegra GetRegra(RefeicaoAgenda ra, Int64 regraid)
        {
            RefeicaoRegra regra;
            if (regraid > 0)
            {
                regra = new RefeicaoRegra(Sige3AppBase.Database);
                regra.Select(regraid);
            }
            else
                regra = ra.GetRegraDefault();
            return regra;
        }

        static Refeicao Convert(RefeicaoViewer rv, Utilizador ut)
        {
            Refeicao refeicao = new Refeicao();
            refeicao.Data = rv.DataHora;
            // Estado is "Marcada" when the meal is booked, otherwise "Por Marcar" when it can be
            // bought, otherwise the viewer's CanBuyError text.
            refeicao.Estado = rv.IsMarcada ? "Marcada" : rv.CanBuy ? "Por Marcar" : rv.CanBuyError;

            refeicao.PodeMarcar = rv.CanBuy;
            // Cancelling is offered only when both CanCancel and PodeAnular() allow it.
            refeicao.PodeCancelar = rv.CanCancel && rv.PodeAnular();
            refeicao.Prato = rv.Prato1;
            refeicao.PratoAlternativo = rv.Prato2;
            refeicao.Sopa = rv.Sopa;
            refeicao.Sobremesa = rv.Sobremesa;
            refeicao.RegraID = rv.RegraID;
            refeicao.RefeitorioID = rv.RefeitorioID;
            refeicao.RefeicaoAgendaID = rv.ID;
            refeicao.PeriodoID = rv.PeriodoID;
            refeicao.Marcadas = rv.Marcadas;
            refeicao.Preco = rv.Preco;
            refeicao.EstadoEnum = rv.GetEstado();

            return refeicao;
        }
    }
}
