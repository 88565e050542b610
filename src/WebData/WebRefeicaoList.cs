/*
 * Serves meal bookings to a web front end: it lists a user's scheduled meals over a date range,
 * books and cancels meals, swaps a booked meal for another agenda entry, reports holidays and
 * lists menus for a canteen and day. The listing loads products, canteens, rules, periods, menus,
 * menu components and allergens in bulk, then links them to each agenda entry in memory and wraps
 * each entry as a WebRefeicao. Booking and swapping both work out a canteen list, a rule and
 * optional class or price-table prices, then call ProdutoRefeicao.SellTicket. Swapping first
 * cancels the old meals inside a database transaction and commits only if the new sale succeeds.
 * The field ut holds the user loaded by the last listing call, and GetPage copies one page into a
 * new instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using QuabeLor;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Feriados;
using QuabeLor.Business.Familias;
using QuabeLor.Business.Menus;
using static QuabeLor.Business.MioApplication.SIGE;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Categorias;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Multilanguage;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Menus;
using QuabeLor.Sige3.Pos;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Strings;
using QuabeLor.Types.Enums;
using WebData.Refeicoes;
using MioApplication = QuabeLor.Business.MioApplication;

namespace WebData
{
    using Refeicao = QuabeLor.Business.Produtos.Refeicoes.Refeicao;

    public class WebRefeicaoList : WebListBase<WebRefeicao>
    {
        /// <summary>
        /// User loaded by the last SelectByUtilizadorIDAfterDateRefeitorio call and returned by
        /// wr_OnGetUser; Marca declares its own local ut, which hides this field.
        /// </summary>
        private Utilizador ut;

        public WebRefeicaoList()
        {
        }

        /// <summary>
        /// Método que indica se uma determinada data corresponde a um feriado.
        /// </summary>
        public bool IsFeriado(DateTime data)
        {
            // Delegates to the static FeriadoList check, unlike GetFeriado below, which queries by
            // date on the shared database.
            return FeriadoList.IsFeriado(data);
        }

        /// <summary>
        /// Método que devolve o nome do feriado de uma determinada data,
        /// ou "false" se a data não corresponder a um feriado.
        /// </summary>
        public string GetFeriado(DateTime data)
        {
            // Only the first holiday found for the date is used; the literal "false" marks a
            // normal day, the same marker the listing puts in RefeicaoViewer.Feriado.
            FeriadoList fl = new FeriadoList(Sige3AppBase.Database);
            fl.SelectRowByDate(data);
            if (fl.Count > 0)
                return fl[0].Nome;
            else
                return "false";
        }

        /// <summary>
        /// Método utilizado para Permitir substituições de almoço/jantar.
        /// </summary>
        /// <param name="UtilizadorID">
        /// Utilizador que permite efetuar a substituição.
        /// </param>
        /// <param name="RefeicaoID">ID da Agenda a substituir</param>
        /// <param name="data">Data da marcação</param>
        /// <param name="RefeitorioID">ID do refeitório</param>
        /// <param name="Quantidade">Quantidade de marcações a substituir</param>
        /// <param name="agendaNova">ID da agenda por qual irá subsituir</param>
        public Result AlteracaoPrato(long UtilizadorID, long RefeicaoID,
                                    DateTime data, long RefeitorioID,
                                    int Quantidade, long agendaNova)
        {
            // Returns an error Result as soon as any step fails; on success the old meals are
            // cancelled and the new ones sold in one transaction.
            Result res;

            try
            {
                RefeicaoAgenda r = RefeicaoAgenda.GetByID(Sige3AppBase.Database, RefeicaoID);
                RefeicaoAgenda rNova = RefeicaoAgenda.GetByID(Sige3AppBase.Database, agendaNova);
                Utilizador u = Utilizador.Select(Sige3AppBase.Database, UtilizadorID);
                if (u == null)
                {
                    return Result.Error("Utilizador Inválido");
                }
                if (r == null)
                {
                    return Result.Error("Sem Agenda");
                }

                // Reset to a new, unsaved Refeicao on every pass, so if no booked meal matches,
                // the rule lookup and cancel below receive that empty object.
                Refeicao refeicao = null;
                int i = 0;

                res = Result.NewOk();

                // Everything from here runs in one transaction; early returns that don't call
                // Rollback rely on the finally block to undo the cancellations made so far.
                Sige3AppBase.Database.StartTransaction();

                // Each pass cancels one booked meal, and i only advances after a successful
                // cancel, so Quantidade 2 means two separate cancellations, each picking the first
                // matching meal with balance left.
                while (i < Quantidade)
                {
                    refeicao = new Refeicao(Sige3AppBase.Database);
                    foreach (Refeicao refs
                             in u.Refeicoes.GetRefeicoes())
                    {
                        // A booked meal matches when it still has balance, is in the requested
                        // canteen, has the same product and period as the old agenda entry, falls
                        // on the same day, and its canteen belongs to that entry.
                        if (refs.Saldo > 0
                            && RefeitorioID == refs.refRefeitorio
                            && refs.refProduto == r.refProduto
                            && refs.refPeriodo == r.refPeriodo
                            && MioCompare.Dates(data, refs.Data) == 0
                            && VerificaRefeitorios(refs.refRefeitorio, r))
                        {
                            refeicao = refs;
							break;
                        }
                    }

                    RefeicaoRegra regra = RefeicaoRegra.GetBy(refeicao);
                    // The date check uses the server clock and compares date parts only, so
                    // swapping today's meal passes this check and is left to the rule's CanCancel.
                    if (regra == null || data.Date < Sige3AppBase.Database.GetNow().Date)
                    {
                        return Result.Error(MioResources.Fora_de_prazo);
                    }

                    RefeicaoAnulacaoResult res2 = regra.GetBusiness().CanCancel(data);
                    if (!res2.IsOk())
                    {
                        return Result.Error(res2.GetErrorMsg());
                    }

                    // A failed cancel rolls back every cancellation made in earlier passes before
                    // returning its message.
                    res2 = Pos_Refeicoes.Cancelar(false, refeicao, false);
                    if (res2.IsOk())
                    {
                        res = Result.NewOk();
                        // Reloads the user's meals so the next pass reads current balances.
                        u.Refeicoes.Refresh();
						i++;
                    }
                    else
                    {
                        Sige3AppBase.Database.Rollback();
                        return Result.Error(res2.GetErrorMsg());
                    }
                }

                MioApplicationBase.LogCustomInFile("dataserver", DateTime.Now.ToString("HH:mm:ss") + "; "
                     + "Marca; UtilizadorID= " + UtilizadorID);

                ItblRefeitorioList rList;
                // In multi-canteen mode only the requested canteen, or the new entry's own canteen
                // when RefeitorioID is 0, is used if the user may use it; otherwise the list is
                // every user canteen also offered by the new entry, without duplicates.
                if (MioApplication.SIGE.Web.Params.WebMultiRefeitorios)
                {
                    rList = GetRefeitorio(u, rNova, RefeitorioID).GetAsList();
                }
                else
                {
                    RefeitorioList refeitoriosUtilizador = new RefeitorioList(Sige3AppBase.Database);
                    foreach (Refeitorio refeitorio in u.GetRefeitorios())
                    {
                        if (rNova.Refeitorios.Contains(refeitorio.ID) &&
                            !refeitoriosUtilizador.Contains(refeitorio.ID))
                        {
                            refeitoriosUtilizador.Add(refeitorio);
                        }
                    }
                    rList = refeitoriosUtilizador;
                }

                // No usable canteen undoes the cancellations already made.
                if (rList.Count == 0)
                {
                    Sige3AppBase.Database.Rollback();
                    return
                        Result.Error(
                            "Utilizador sem permissões para o refeitório escolhido.");
                }

                // Passing 0 always selects the new agenda entry's default rule.
                RefeicaoRegra regraSelected = GetRegra(rNova, 0);
                ProdutoRefeicao produtoRefeicao =
                    new ProdutoRefeicao(
                        data,
                        rList,
                        rNova.Periodo,
                        rNova.Produto,
                        regraSelected,
                        null, rNova);

                // Obter Tabela de Preço da Classe
                ProdutoPrecoCategoria precoClasse = null;
                ProdutoPrecoCategoria precoClasseEmergencia = null;
                // The class price is the first UtilizadorClasse price row for the user's class;
                // its MultaActiva stays true only if the row allows a penalty and the cancelled
                // meal was itself a penalty meal.
                if (u.UtilizadorClasse != null)
                {
                    List<ProdutoPrecoCategoria> precoProduto =
                        ProdutoPrecoCategoriaList.GetByProduto(rNova.Produto);
                    List<ProdutoPrecoCategoria> precoProdutoFiltred =
                        precoProduto.FindAll(
                            p =>
                            p.Tipo == ProdutoPrecoCategoriaTipos.UtilizadorClasse &&
                            u.UtilizadorClasse.ID == p.refUtilizadorClasse);

                    if (precoProdutoFiltred.Count > 0)
                    {
                        bool isMulta = refeicao.IsMulta;
                        precoClasse = precoProdutoFiltred[0];
                        // The flag is written on the price object returned by the list, not on a
                        // copy made here.
                        precoClasse.MultaActiva = isMulta && precoClasse.MultaActiva;   // O preço Normal de classe tem de permitir multa
                    }
                }

                // Obter Tabela de Preço do TA
                if (MioApplication.SIGE.POS.Params.TabelaPreco != null)
                {
                    // For the terminal price table the penalty flag comes from the new rule's
                    // IsMulta at the current time, not from the cancelled meal as for the class
                    // price.
                    List<ProdutoPrecoCategoria> precoProduto =
                        ProdutoPrecoCategoriaList.GetByProduto(rNova.Produto);
                    List<ProdutoPrecoCategoria> precoProdutoFiltred =
                        precoProduto.FindAll(p => p.Tipo == ProdutoPrecoCategoriaTipos.TabelaPreco &&
                                                  MioApplication.SIGE.POS.Params.TabelaPreco.ID ==
                                                  p.refTabelaPreco);

                    if (precoProdutoFiltred.Count > 0)
                    {
                        bool isMulta = regraSelected.GetBusiness().IsMulta(data, Sige3AppBase.Now);
                        precoClasseEmergencia = precoProdutoFiltred[0];
                        precoClasseEmergencia.MultaActiva = isMulta && precoClasseEmergencia.MultaActiva;   // O preço Normal de classe tem de permitir multa
                    }
                }

                // The old meal's price is passed as the last argument of SellTicket, so the
                // replacement is sold using the price record of the meal it replaces.
                PrecoRefeicao pr = refeicao.GetPrecoRefeicao();
                Refeicao refeicaoSubstituir = refeicao;
                // Uses the account from the document of the old booking, so the new meal is
                // charged to the account that paid for the old one.
                UtilizadorConta ucx = UtilizadorConta.GetByID(refeicaoSubstituir.GetMarcacao().DocumentoLinha.Documento.refUtilizadorConta);
                TipoDocumentoSerie serie;
                // Personal subsidised accounts take the personal ticket series; every other
                // account type, or no account, takes the normal ticket series.
                if (ucx != null && ucx.Tipo == ContaTipos.SubsidiadaPessoal)
                {
                    serie = Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.SaidaSerieTicketRefeicaoPessoal);
                }
                else
                {
                    serie = Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.SaidaSerieTicketRefeicao);
                }
                RefeicaoVendaResult vs;

                // Falls back to the user's default account when the old document's account was not
                // found or has no positive ID.
                if (ucx != null && ucx.ID > 0)
                {
                    // metodo para vender as refeições
                    vs = produtoRefeicao.SellTicket(false, serie, ucx, rList, Quantidade, true, true, true, null,
                                                    precoClasse, precoClasseEmergencia, false, pr);
                }
                else
                {
                    // metodo para vender as refeições
                    vs = produtoRefeicao.SellTicket(false, serie, u.Conta, rList, Quantidade, true, true, true, null,
                                                    precoClasse, precoClasseEmergencia, false, pr);
                }

                // Commit happens only here; every other exit ends in Rollback, either explicitly
                // or in the finally block.
                if (vs.IsOk())
                {
                    Sige3AppBase.Database.Commit();
                    return Result.NewOk();
                }
                else
                {
                    Sige3AppBase.Database.Rollback();
                    return Result.Error(vs.GetErrorMsg());
                }
            }
            finally
            {
                // Rolls back only if a transaction is still open, which covers the early error
                // returns inside the loop and any exception thrown after StartTransaction.
                if (Sige3AppBase.Database.IsInTransaction)
                    Sige3AppBase.Database.Rollback();
            }
        }

        public void SelectByUtilizadorIDAfterDate(long UtilizadorID,
                                                  DateTime dataInicio,
                                                  DateTime dataFim)
        {
            
            // A canteen ID of 0 means no specific canteen was asked for.
            SelectByUtilizadorIDAfterDateRefeitorio(UtilizadorID, dataInicio, dataFim, 0);
        
        }
        public void SelectByUtilizadorIDAfterDateRefeitorio(long UtilizadorID,
                                                  DateTime dataInicio,
                                                  DateTime dataFim,
                                                  long refeitorioid)
        {
            // Times the whole load; the elapsed milliseconds are logged as a warning at the end.
            Stopwatch timer = new Stopwatch();
            timer.Start();
            try
            {
                this.ut = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
                // An unknown user leaves the list as it was and does not set Valid or
                // ErrorMessage.
                if (this.ut == null) return;

                // use multiple querys for faster fill
                ProdutoList Produtos = ProdutoList.SelectByTipo(Sige3AppBase.Database, ProdutoTipos.Refeicao); 

                RefeitorioList Refeitorios;
                // Canteen scope: with no canteen given, single-canteen mode uses only the user's
                // own canteen and multi-canteen mode uses all; with a canteen ID only that one is
                // used.
                if (refeitorioid == 0)
                {
                    if (!MioApplication.SIGE.Web.Params.WebMultiRefeitorios)
                    {
                        Refeitorios = new RefeitorioList(Sige3AppBase.Database);
                        Refeitorios.Add(Refeitorio.GetByID(ut.refRefeitorio));
                    }
                    else
                        Refeitorios = RefeitorioList.SelectAll(Sige3AppBase.Database);
                }
                else
                {
                    Refeitorios = new RefeitorioList(Sige3AppBase.Database);
                    Refeitorio refe = Refeitorio.GetByID(refeitorioid);
                    Refeitorios.Add(refe);
                }
                RefeicaoRegraList Regras = RefeicaoRegraList.SelectAll(Sige3AppBase.Database);
                ProdPeriodoList Periodos = ProdPeriodoList.SelectAll(Sige3AppBase.Database);

                AgendaRefeicaoList agendalist = null;

                // The agenda query is narrowed to the canteen when one was given; the later
                // FilterByRefeitorio still applies the canteen scope worked out above.
                if (refeitorioid != 0)
                    agendalist = AgendaRefeicaoList.GetFromUtilizadorRefeitorio(UtilizadorID, dataInicio, dataFim, refeitorioid);
                else
                    agendalist = AgendaRefeicaoList.GetFromUtilizador(UtilizadorID, dataInicio, dataFim);

                RefeicaoAgendaList ral = new RefeicaoAgendaList(Sige3AppBase.Database);
                ral.SelectAll();

                RefeicaoRegraList rrl = new RefeicaoRegraList(Sige3AppBase.Database);
                rrl.SelectAll();

                // Links each agenda entry to its product, agenda row and rule from the preloaded
                // lists by linear search, so no per-entry database query is made.
                agendalist.ForEach(p =>
                                    {
                                        p.Produto = Produtos.Find(j => j.ID == p.refProduto);
                                        p.RefeicaoAgenda = ral.Find(j => j.ID == p.AgendaID);
                                        p.RefeicaoRegra =
                                            rrl.Find(j => j.ID == p.refRefeicaoRegra);

                                    });

                // Restrictions for the user are applied first, then entries outside the chosen
                // canteens are removed.
                agendalist.FilterByRestricao(ut);
                agendalist.FilterByRefeitorio(Refeitorios);

                // prods holds all products for menu components, while Produtos holds only products
                // of type Refeicao.
                ProdutoList prods = ProdutoList.GetAll();

                RefeicaoViewerList rl = new RefeicaoViewerList(agendalist, ut);
                MenuList ml = MenuList.GetAll(Sige3AppBase.Database);
                ml.Fill(Produtos, m => m.refProduto, (m, p) => m.Produto = p);
                
                // The list is cleared only after the first loads, so an exception in those keeps
                // the previous contents, while one in the loop below leaves a partial list.
                this.Clear();

                MenuAgendaList mal = new MenuAgendaList(Sige3AppBase.Database);
                mal.SelectAll();
                // Links every menu schedule row to its menu before the rows are used by each meal
                // below.
                mal.Fill(ml,
                    p => p.refMenu,
                    (p, m) => p.Menu = m);

                FeriadoList fl2 = FeriadoList.SelectAll(Sige3AppBase.Database);

                RefeicaoEmentaList rel = new RefeicaoEmentaList(Sige3AppBase.Database);
                rel.SelectAll();

                var alergenicos = new ProdutoAlergenicoList(Sige3AppBase.Database);
                alergenicos.SelectAll();

                MenuAgendaComponenteList macl = new MenuAgendaComponenteList(Sige3AppBase.Database);
                macl.SelectAll();

                // Menu components get their product and their menu schedule row, which
                // FillComponentes later matches on by ID.
                macl.Fill(prods, m => m.refProduto, (m, p) => m.Produto = p);
                macl.Fill(mal, m => m.refMenuAgenda, (m, a) => m.Agenda = a);

                foreach (RefeicaoViewer r in rl)
                {
                    // Fills the viewer from the full RefeicaoEmentaList loaded above.
                    r.Fill(rel);

                    // Holiday found by comparing date parts only; "false" marks a normal day.
                    Feriado feriado = fl2.Find(p => p.Data.Date == r.DataHora.Date);
                    if (feriado != null)
                        r.Feriado = feriado.Nome;
                    else
                        r.Feriado = "false";

                    // Resolves the agenda entry's product, canteen, rule and period again; canteen
                    // and period are set only here, and product and rule are overwritten from the
                    // lists Produtos and Regras.
                    Fill(r.Agenda, Produtos, Refeitorios, Regras,
                         Periodos);

                    // First menu schedule row tied to this agenda entry, or null when it has no
                    // menu.
                    MenuAgenda ma =
                        mal.Find(
                            j =>
                            j.refRefeicaoAgenda ==
                            r.Agenda.AgendaID);
                   
                    r.SetMenuAgenda(ma);

                    if (ma != null)
                        ma.Menu = ml.Find(m => m.ID == ma.refMenu);
                    
                    // In multi-canteen mode every entry is kept; otherwise entries for the same
                    // product, date and period from different canteens are merged by
                    // FilterRefeitorios.
                    if (MioApplication.SIGE.Web.Params.WebMultiRefeitorios)
                    {
                        WebRefeicao rr = new WebRefeicao(r);
                        FillComponentes(prods, mal, rr, alergenicos, macl);

                        this.Add(rr);
                    }
                    else
                    {
                        WebRefeicao rr = new WebRefeicao(r);
                        FillComponentes(prods, mal, rr, alergenicos, macl);

                        if (!FilterRefeitorios(rr))
                        {
                            this.Add(rr);
                        }
                    }
                }

                timer.Stop();
                // Logs elapsed milliseconds, then the count of the list.
                MioApplicationBase.Log(timer.ElapsedMilliseconds.ToString(), EventLogEntryType.Warning);
                
                MioApplicationBase.Log("cout:" + List.Count);
            }
            catch (Exception e)
            {
                // Exceptions are logged and reported in ErrorMessage, with Valid false.
                MioApplicationBase.Log(e.ToString());
                ErrorMessage = e.Message;
                Valid = false;
            }
        }

        /// <summary>
        /// Attaches the menu components and their allergens to one WebRefeicao; with no menu
        /// schedule row for its agenda entry the item is left unchanged.
        /// </summary>
        private static void FillComponentes(ProdutoList prods, MenuAgendaList mal, WebRefeicao rr, ProdutoAlergenicoList alergenicos, MenuAgendaComponenteList macl)
        {
            MenuAgenda ma =
                mal.Find(
                         p =>
                         p.refRefeicaoAgenda ==
                         rr.Internal.Agenda.AgendaID);

            if (ma == null)
                return;

            // Components are those whose menu schedule row ID equals the matched row, each wrapped
            // as a WebMenuComponente.
            rr.Compenentes 
                = macl.FindAll(p =>
                                p.refMenuAgenda == ma.ID)
                      .ConvertAll(p => new WebMenuComponente(p));

            if (rr.Compenentes != null) {
                rr.Compenentes.ForEach(p =>
                                       {
                                           if (p.Internal != null)
                                           {
                                               // Takes the first allergen row for the component's
                                               // product; WebAlergenico receives null when there is
                                               // none.
                                               p.Alergenicos = new WebAlergenico(alergenicos.Find(j => p.Internal.refProduto == j.refProduto));
                                           }
                                       });
            
            }
            rr.SetMenuAgenda(ma);
        }

        /// <summary>
        /// Resolves an agenda entry's product, canteen, rule and period by ID from the given lists;
        /// any ID with no match sets that property to null.
        /// </summary>
        private void Fill(AgendaRefeicao agendaRefeicao,
                          ProdutoList Produtos,
                          RefeitorioList Refeitorios,
                          RefeicaoRegraList Regras,
                          ProdPeriodoList Periodos)
        {
            agendaRefeicao.Produto =
                Produtos.Find(
                    p => p.ID == agendaRefeicao.refProduto);

            agendaRefeicao.Refeitorio =
                Refeitorios.Find(
                    p => p.ID == agendaRefeicao.refRefeitorio);

            agendaRefeicao.RefeicaoRegra =
                Regras.Find(
                    p => p.ID == agendaRefeicao.refRefeicaoRegra);

            agendaRefeicao.Periodo =
                Periodos.Find(p => p.ID == agendaRefeicao.refPeriodo);
        }
        
        /// <summary>
        /// Returns true when the list already holds an item with the same product, date and period,
        /// and replaces that item when the new one is booked; for example two canteens both
        /// offering lunch product 5 on one day give one item, the booked one if either is booked.
        /// </summary>
        private bool FilterRefeitorios(WebRefeicao rr)
        {
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].ProdutoID == rr.ProdutoID &&
                    List[i].Data == rr.Data &&
                    List[i].PeriodoID == rr.PeriodoID)
                {
                    if (rr.IsMarcada)
                    {
                        List[i] = rr;
                    }
                    return true;
                }
            }
            return false;
        }

        private Utilizador wr_OnGetUser()
        {
            // Returns the user cached by the last listing call, or null if none was loaded.
            return this.ut;
        }

        /// <summary>
        /// Marca para o utilizador UtilizadorID a Refeição RefeicaoID
        /// na data, usando a conta prioritária com saldo suficiente
        /// </summary>
        /// <param name="UtilizadorID">ID do Utilizador</param>
        /// <param name="RefeicaoID">ID da Agenda</param>
        /// <param name="data">Data da marcação</param>
        /// <param name="RefeitorioID">ID do Refeitorio a Marcar</param>
        /// <param name="regraid">regra da ajenda</param>
        /// <param name="Quantidade">Quantidade de marcações</param>
        public string Marca(long UtilizadorID, long RefeicaoID,
                            DateTime data, long RefeitorioID, long regraid, int Quantidade)
        {
            // Returns "Ok", an error message from the sale, a plain message when no canteen fits,
            // or the name of a RefeicaoVendaResult.Results value, made by string concatenation,
            // for a bad user or agenda entry.
            MioApplicationBase.LogCustomInFile("dataserver", DateTime.Now.ToString("HH:mm:ss") + "; "
                 + "Marca; UtilizadorID= " + UtilizadorID);
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            if (ut == null) return RefeicaoVendaResult.Results.UtilizadorInvalido + "";

            RefeicaoAgenda ra = RefeicaoAgenda.GetByID(Sige3AppBase.Database, RefeicaoID);
            if (ra == null) return RefeicaoVendaResult.Results.AgendaInvalida + "";
            // An inactive agenda entry cannot be booked even if it exists.
            if (ra.Ativo == false) return RefeicaoVendaResult.Results.AgendaDesativada + "";

            ItblRefeitorioList rList;
            // Same canteen resolution as in AlteracaoPrato, applied to the agenda entry being
            // booked.
            if (MioApplication.SIGE.Web.Params.WebMultiRefeitorios)
            {
                rList = GetRefeitorio(ut, ra, RefeitorioID).GetAsList();
            }
            else
            {
                RefeitorioList refeitoriosUtilizador = new RefeitorioList(Sige3AppBase.Database);
                foreach (Refeitorio refeitorio in ut.GetRefeitorios())
                {
                    if (ra.Refeitorios.Contains(refeitorio.ID) &&
                        !refeitoriosUtilizador.Contains(refeitorio.ID))
                    {
                        refeitoriosUtilizador.Add(refeitorio);
                    }
                }
                rList = refeitoriosUtilizador;
            }

            if (rList.Count == 0)
            {
                return "Utilizador sem permissões para o refeitório escolhido.";
            }

            // A positive regraid loads that rule; 0 or less takes the agenda entry's default rule.
            RefeicaoRegra regraSelected = GetRegra(ra, regraid);
            ProdutoRefeicao produtoRefeicao =
                new ProdutoRefeicao(
                    data,
                    rList,
                    ra.Periodo,
                    ra.Produto,
                    regraSelected,
                    null, ra);

            ProdutoPrecoCategoria precoRefeicao = null;
            ProdutoPrecoCategoria precoRefeicaoEmergencia = null;

            // Obter Tabela de Preço da Classe
            if (ut.UtilizadorClasse != null)
            {
                List<ProdutoPrecoCategoria> precoProduto =
                    ProdutoPrecoCategoriaList.GetByProduto(ra.Produto);
                List<ProdutoPrecoCategoria> precoProdutoFiltred =
                    precoProduto.FindAll(
                        p =>
                        p.Tipo == ProdutoPrecoCategoriaTipos.UtilizadorClasse &&
                        ut.UtilizadorClasse.ID == p.refUtilizadorClasse);

                if (precoProdutoFiltred.Count > 0)
                {
                    // Here both the class price and the terminal price take the penalty flag from
                    // the chosen rule at the current time.
                    bool isMulta = regraSelected.GetBusiness().IsMulta(data, Sige3AppBase.Now);
                    precoRefeicao = precoProdutoFiltred[0];
                    precoRefeicao.MultaActiva = isMulta && precoRefeicao.MultaActiva;   // O preço Normal de classe tem de permitir multa
                }
            }

            // Obter Tabela de Preço do TA
            if (MioApplication.SIGE.POS.Params.TabelaPreco != null)
            {
                List<ProdutoPrecoCategoria> precoProduto =
                    ProdutoPrecoCategoriaList.GetByProduto(ra.Produto);
                List<ProdutoPrecoCategoria> precoProdutoFiltred =
                    precoProduto.FindAll(p => p.Tipo == ProdutoPrecoCategoriaTipos.TabelaPreco &&
                                              MioApplication.SIGE.POS.Params.TabelaPreco.ID ==
                                              p.refTabelaPreco);

                if (precoProdutoFiltred.Count > 0)
                {
                    bool isMulta = regraSelected.GetBusiness().IsMulta(data, Sige3AppBase.Now);
                    precoRefeicaoEmergencia = precoProdutoFiltred[0];
                    precoRefeicaoEmergencia.MultaActiva = isMulta && precoRefeicaoEmergencia.MultaActiva;   // O preço Normal de classe tem de permitir multa
                }
            }
           
            // Default price and account are the user's main account; they stay in use when no
            // other account qualifies below.
            PrecoRefeicao prp = produtoRefeicao.GetPrecoRefeicao(ut.Conta, precoRefeicao, precoRefeicaoEmergencia);
            // 1000 is the starting limit, so a priority account is chosen only if its
            // ContaPrioridade is below the best found so far.
            int prioridade = 1000;
            UtilizadorConta ucx = ut.Conta;
            // Among priority accounts whose plan for this product is active, the lowest priority
            // number whose price fits its balance wins; for example with A at priority 2 and
            // balance 3, B at priority 5 and balance 10, and a price of 4, A fails on balance and
            // B is used.
            if (ut.ContaList.Count > 1)
            {
                foreach (UtilizadorConta uc in ut.ContaList)
                {
                    if (uc.IsPrioritaria())
                    {
                        if (ra.Produto.GetPlanoAtivo(uc.Tipo))
                        {
                            if (uc.ContaPrioridade() < prioridade)
                            {
                                // Each account gets its own price, as the total may differ by
                                // account.
                                if (produtoRefeicao.GetPrecoRefeicao(uc, precoRefeicao, precoRefeicaoEmergencia).Total <= uc.SaldoInv)
                                {
                                    prp = produtoRefeicao.GetPrecoRefeicao(uc, precoRefeicao, precoRefeicaoEmergencia);
                                    prioridade = uc.ContaPrioridade();
                                    ucx = uc;
                                }
                            }
                        }
                    }
                }
            }
            TipoDocumentoSerie serie;
            // Personal subsidised accounts use the personal ticket series; other account types use
            // the normal series.
            if (ucx.Tipo == ContaTipos.SubsidiadaPessoal)
            {
                serie = Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.SaidaSerieTicketRefeicaoPessoal);
            }
            else
            {
                serie = Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.SaidaSerieTicketRefeicao);
            }
            // The first argument here is true, while AlteracaoPrato passes false; Marca opens no
            // transaction of its own.
            RefeicaoVendaResult vs =
                produtoRefeicao.SellTicket(true, serie, ucx, rList, Quantidade, true,
                                           true, true, null, precoRefeicao, precoRefeicaoEmergencia, false, prp);

            return vs.IsOk() ? "Ok" : vs.GetErrorMsg();
        }

        /// <summary>
        /// Uses the given canteen when RefeitorioID is positive, otherwise the agenda entry's
        /// canteen, and returns null if the user's canteen list rejects it.
        /// </summary>
        private Refeitorio GetRefeitorio(Utilizador ut, RefeicaoAgenda ra, long RefeitorioID)
        {
            Refeitorio r;
            if (RefeitorioID > 0)
            {
                r = new Refeitorio(Sige3AppBase.Database);
                r.Select(RefeitorioID);
            }
            else
            {
                r = ra.Refeitorio;
            }

            if (ut.Refeitorios.IsValid(r)) return r;

            return null;
        }

        /// <summary>
        /// Loads the given rule when regraid is positive; otherwise returns the agenda entry's
        /// default rule.
        /// </summary>
        private RefeicaoRegra GetRegra(RefeicaoAgenda ra, long regraid)
        {
            RefeicaoRegra rr;
            if (regraid > 0)
            {
                rr = new RefeicaoRegra(Sige3AppBase.Database);
                rr.Select(regraid);
            }
            else
            {
                rr = ra.GetRegraDefault();
            }

            return rr;
        }

        /// <summary>
        /// Desmarca uma determinada quantidade de uma determinada Agenda de um 
        /// determinado utilizador para uma determinada data.
        /// </summary>
        /// <param name="UtilizadorID">ID do Utilizador</param>
        /// <param name="RefeicaoID">ID da Agenda</param>
        /// <param name="data">Data da marcação</param>
        /// <param name="RefeitorioID">ID do Refeitorio</param>
        /// <param name="Quantidade">Quantidade a desmarcar</param>
        public string Desmarca(long UtilizadorID, long RefeicaoID,
                               DateTime data, long RefeitorioID, int Quantidade)
        {
            // Returns "Ok" when all requested meals were cancelled, otherwise a message saying
            // what went wrong or how many were cancelled before it stopped.
            RefeicaoAgenda r = RefeicaoAgenda.GetByID(Sige3AppBase.Database, RefeicaoID);
            Utilizador u = Utilizador.Select(Sige3AppBase.Database, UtilizadorID);
            // Messages pass through the translator here, unlike the plain messages in
            // AlteracaoPrato.
            if (u == null) return Translator.Translate("Utilizador Inválido");
            if (r == null) return Translator.Translate("Sem Agenda");

            Refeicao res = null;
            int i = 0;
            string RValue = "";

            // Bookings eligible for cancelling are loaded once before the loop and not reloaded;
            // u.Refeicoes.Refresh below refreshes the user's own collection, not rl.
            RefeicaoList rl = new RefeicaoList(Sige3AppBase.Database);

            rl.SelectRowByUtilizadorDataPeriodoRefeitorioProdutoParaAnular(
                UtilizadorID, data, r.refPeriodo, RefeitorioID, r.refProduto);

            // Partial results: if the first cancel fails its error is returned, and a later
            // failure returns a count, so Quantidade 3 with the third failing gives "Foram
            // desmarcadas 2 refeições."; running out of matches returns the shortage message even
            // after some succeeded.
            while (i < Quantidade)
            {
                res = null;
                foreach (Refeicao refs
                         in rl)
                {
                    // Picks the first booking with balance left whose canteen belongs to the
                    // agenda entry.
                    if (refs.Saldo > 0
                        && VerificaRefeitorios(refs.refRefeitorio, r))
                    {
                        res = refs;
                        break;
                    }
                }
                
                if (res == null)
                {
                    return RefeicaoAnulacaoResult.MarcacoesInsuficientes().ErrorMsg;
                }

                RefeicaoAnulacaoResult res2 = Pos_Refeicoes.Cancelar(true, res, r);

                if (res2.IsOk())
                {
                    RValue = "Ok";
                    u.Refeicoes.Refresh();
                    i++;
                }
                else
                {
                    if (i > 0)
                        RValue = string.Format("Foram desmarcadas {0} refeições.", i.ToString());
                    else
                        RValue = res2.GetErrorMsg();

                    break;
                }
            }

            return RValue;
        }

        /// <summary>
        /// A canteen is accepted when it is the agenda entry's main canteen or in the agenda
        /// entry's canteen list.
        /// </summary>
        private bool VerificaRefeitorios(long RefeitorioID, RefeicaoAgenda ra)
        {
            if (RefeitorioID == ra.refRefeitorio) return true;

            RefeitorioList rl = ra.GetRefeitorios();
            foreach (Refeitorio refeitorio in rl)
            {
                if (refeitorio.ID == RefeitorioID) return true;
            }
            return false;
        }

        /// <summary>
        /// Ementas de uma data por Refeitorio
        /// </summary>
        /// <param name="refeitorioID">ID do Refeitorio</param>
        /// <param name="data">data da Marcação</param>
        public List<WebEmenta> ListaEmentasPorRefeitorioData(long refeitorioID, DateTime data)
        {
            // In agenda mode each agenda row adds its five fixed dish fields; in menu mode each
            // info row adds one component with its type taken from the row.
            if (MioApplication.SIGE.POS.Params.TipoDeRefeicoes == TipoRefeicoes.Refeicao)
            {
                RefeicaoAgendaList ral = new RefeicaoAgendaList(Sige3AppBase.Database);
                ral.SelectRowByDataRefeitorio(data, refeitorioID);
                List<WebEmenta> wwe = new List<WebEmenta>();
                long periodo = 0;
                long produto = 0;
                WebEmenta wes = null;
                foreach (RefeicaoAgenda ra in ral)
                {
                    // A new menu group starts whenever period or product differ from the previous
                    // row, so only adjacent rows are merged and grouping follows the order the
                    // query returns.
                    if (ra.refPeriodo != periodo || ra.refProduto != produto)
                    {
                        periodo = ra.refPeriodo;
                        produto = ra.refProduto;
                        wes = new WebEmenta()
                              {
                                  Periodo = ra.PeriodoNome,
                                  Nome = ra.ProdutoNome
                              };
                        wwe.Add(wes);
                    }
                    // Five components are added per agenda row even when a dish field is empty, so
                    // two rows for the same pair give ten components.
                    wes.Componentes.Add(new WebEmentaProdutoComponente()
                                {
                                    Nome = ra.Prato1,
                                    Tipo = MenuComponenteTipos.Prato
                                });
                    wes.Componentes.Add(new WebEmentaProdutoComponente()
                                {
                                    Nome = ra.Prato2,
                                    Tipo = MenuComponenteTipos.Prato
                                });
                    wes.Componentes.Add(new WebEmentaProdutoComponente()
                                {
                                    Nome = ra.Sopa,
                                    Tipo = MenuComponenteTipos.Sopa
                                });
                    wes.Componentes.Add(new WebEmentaProdutoComponente()
                                {
                                    Nome = ra.Sobremesa,
                                    Tipo = MenuComponenteTipos.Sobremesa
                                });
                    wes.Componentes.Add(new WebEmentaProdutoComponente()
                                {
                                    Nome = ra.Outros,
                                    Tipo = MenuComponenteTipos.Outros
                                });
                }
                return wwe;
            }
            else
            {
                MenuAgendaInfoList mail = new MenuAgendaInfoList();
                mail.SelectEmenta(data, refeitorioID);
                List<WebEmenta> wwe = new List<WebEmenta>();
                long periodo = 0;
                long produto = 0;
                WebEmenta wes = null;
                foreach (MenuAgendaInfo ra in mail)
                {
                    // Same adjacent-row grouping as the agenda branch, keyed on period and product
                    // IDs.
                    if (ra.ProdPeriodoID != periodo || ra.ProdutoID != produto)
                    {
                        periodo = ra.ProdPeriodoID;
                        produto = ra.ProdutoID;
                        wes = new WebEmenta()
                              {
                                  Periodo = ra.PeriodoNome,
                                  Nome = ra.Nome
                              };
                        wwe.Add(wes);
                    }
                    wes.Componentes.Add(new WebEmentaProdutoComponente()
                                {
                                    Nome = ra.ComponenteNome,
                                    Tipo = (MenuComponenteTipos)ra.Tipo
                                });
                }
                return wwe;
            }
        }

        /// <summary>
        /// Builds a new list holding only the requested page, carrying over the page count so the
        /// caller still knows the total.
        /// </summary>
        public override object GetPage(int PageNumber)
        {
            WebRefeicaoList wrl = new WebRefeicaoList();
            wrl.NumerodePaginas = this.NumerodePaginas;
            wrl.AddRange(WebListBase<WebRefeicao>.GetPage(this, PageNumber));
            return wrl;
        }
        
    }
}
