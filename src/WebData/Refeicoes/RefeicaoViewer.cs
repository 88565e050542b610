/*
 * RefeicaoViewer presents one scheduled meal (AgendaRefeicao) for one user (Utilizador) as
 * read-only display values. These values are dish titles and allergens looked up in a menu item
 * list, the price and the paying account, booking and consumption counts, a state code, and the
 * holiday name for the date. Most getters compute their value on first read and cache it in a
 * private field, so later reads return that first result even if the underlying objects change.
 * Saleability comes from CanSell and feeds CanBuy, CanBuyError and GetEstado. Preco fills Conta
 * and Quantidade as a side effect, so it must be read before those two.
 */
using System;
using System.Collections.Generic;

using QuabeLor;
using QuabeLor.Business;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Feriados;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Sige3.Pos;
using QuabeLor.Business.Produtos.Categorias;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Data.Sige3;

namespace WebData.Refeicoes
{
    using Refeicao = QuabeLor.Business.Produtos.Refeicoes.Refeicao;

    public class RefeicaoViewer
    {
        /// <summary>
        /// Schedule entry being shown; almost every member returns a neutral value (0, "", false)
        /// when it is null.
        /// </summary>
        AgendaRefeicao _ar;
        Utilizador _ut;
        /// <summary>
        /// Menu item list searched by ID for the titles and allergens of each course.
        /// </summary>
        RefeicaoEmentaList _ementas;
        /// <summary>
        /// Optional; set through SetMenuAgenda or loaded by CanSell from the schedule's AgendaID
        /// when pre-sale mode is active.
        /// </summary>
        MenuAgenda _MenuAgenda;

        /// <summary>
        /// Cached result of CanSell; stays null when CanSell returns through one of its early-exit
        /// checks, so those checks run again on the next call.
        /// </summary>
        private RefeicaoVendaResult canSell = null;

        public void SetMenuAgenda(MenuAgenda ma)
        {
            this._MenuAgenda = ma;
        }

        /// <summary>
        /// Has an effect only when a MenuAgenda is already present, either from SetMenuAgenda or
        /// from an earlier CanSell call; otherwise the menu is dropped.
        /// </summary>
        public void SetMenu(Menu ma)
        {
            if (_MenuAgenda != null) _MenuAgenda.Menu = ma;
        }

        public RefeicaoViewer(AgendaRefeicao ar, Utilizador ut, RefeicaoEmentaList ementas)
        {
            this._ar = ar; this._ut = ut; this._ementas = ementas;
        }

        public AgendaRefeicao Agenda { get { return this._ar; } }

        /// <summary>
        /// Runs its checks in order: missing schedule, missing user, missing canteen, pre-sale
        /// permission, then an inactive agenda. Each failing check returns its own result. Only the
        /// pre-sale refusal and the final ProdutoRefeicao.CanSell outcome are cached.
        /// </summary>
        private RefeicaoVendaResult CanSell()
        {
            if (canSell != null) return canSell;
            if (_ar == null)
                return RefeicaoVendaResult.Bloqueada();

            if (_ut == null)
                return RefeicaoVendaResult.UtilizadorNull();

            if (_ar.Refeitorio == null)
                return RefeicaoVendaResult.RefeitorioListNull();

            ProdutoRefeicao pr = new ProdutoRefeicao(_ar.Dia, _ar.Refeitorio.GetAsList(), _ar.Periodo, _ar.Produto, _ar.RefeicaoRegra);

            // In pre-sale mode the menu schedule must exist and allow this user; a missing menu
            // schedule is treated as a refusal, not as a pass.
            if (MioApplication.SIGE.POS.Params.TipoDeRefeicoes == TipoRefeicoes.PreVenda)
            {
                if (_MenuAgenda == null)
                {
                    _MenuAgenda = MenuAgenda.GetByRefeicaoAgenda(_ar.AgendaID);
                }
                if (_MenuAgenda == null || !_MenuAgenda.PodeVenderPreVenda(null, _ut.UtilizadorID))
                {

                    canSell = RefeicaoVendaResult.PreVendaNaoPermitida();
                    return canSell;

                }
            }

            if (_ar.RefeicaoAgenda != null && _ar.RefeicaoAgenda.Ativo == false)
                return RefeicaoVendaResult.AgendaIndisponivel();

            // Delegates the remaining rules to ProdutoRefeicao, passing 1, the user's account and
            // the canteen list.
            canSell = pr.CanSell(1,_ut.Conta, _ar.Refeitorio.GetAsList());

            return canSell;
        }

        string _Prato1 = null;

        /// <summary>
        /// The empty setters on this and the following properties discard any assigned value.
        /// </summary>
        public long ID { get { if (_ar == null) return 0; return _ar.AgendaID; } set { } }

        public string Refeitorio { get { if (_ar == null) return ""; return _ar.RefeitorioNome; } set { } }

        public long RefeitorioID { get { if (_ar == null) return 0; return _ar.refRefeitorio; } set { } }

        public long ProdutoID { get { if (_ar == null) return 0; return _ar.refProduto; } set { } }

        public long PeriodoID { get { if (_ar == null) return 0; return _ar.refPeriodo; } set { } }

        public long RegraID { get { if (_ar == null) return 0; return _ar.refRefeicaoRegra; } set { } }

        public string Descricao { get { if (_ar == null) return ""; return _ar.ProdutoNome; } set { } }

        /// <summary>
        /// An empty result is stored as "", which is non-null, so even a failed lookup is cached
        /// and never retried.
        /// </summary>
        public string Prato1
        {
            get
            {
                if (_Prato1 != null) return _Prato1;

                if (_ar == null || _ementas == null || _ementas.Count == 0)
                {
                    _Prato1 = "";
                    return "";
                }

                // Uses the first menu item whose ID equals the schedule's EmentaPrato1; if nothing
                // matches, the title is "".
                RefeicaoEmenta re = _ementas.Find(p => p.ID == _ar.EmentaPrato1);
                if (re == null) _Prato1 = "";

                _Prato1 = re == null ? "" : re.Titulo;

                return _Prato1;
            }
            set
            {
            }
        }

        string _AlergenicoPrato1 = null;

        /// <summary>
        /// Same lookup as Prato1, returning the matched item's Alergenicos instead of its Titulo.
        /// </summary>
        public string AlergenicoPrato1
        {
            get
            {
                if (_AlergenicoPrato1 != null) return _AlergenicoPrato1;

                if (_ar == null || _ementas == null || _ementas.Count == 0)
                {
                    _AlergenicoPrato1 = "";
                    return "";
                }

                RefeicaoEmenta re = _ementas.Find(p => p.ID == _ar.EmentaPrato1);
                if (re == null) _AlergenicoPrato1 = "";

                _AlergenicoPrato1 = re == null ? "" : re.Alergenicos;

                return _AlergenicoPrato1;
            }
            set
            {
            }
        }

        string _Produto;

        public string Produto
        {
            get
            {
                if (_Produto != null) return _Produto;
                if (_ar == null) return "";

                _Produto = _ar.ProdutoNome;
                return _Produto;
            }
            set
            {
            }
        }

        string _Prato2;

        /// <summary>
        /// Looks up EmentaPrato2; the result is cached, including "" when the list is empty or has
        /// no match.
        /// </summary>
        public string Prato2
        {
            get
            {
                if (_Prato2 != null) return _Prato2;

                if (_ar == null || _ementas == null || _ementas.Count == 0)
                {
                    _Prato2 = "";
                    return "";
                }

                RefeicaoEmenta re = _ementas.Find(p => p.ID == _ar.EmentaPrato2);
                if (re == null) _Prato2 = "";
                else _Prato2 = re.Titulo;

                return _Prato2;
            }
            set
            {
            }
        }

        string _AlergenicoPrato2;

        /// <summary>
        /// Allergens of the EmentaPrato2 item; "" when there is no schedule, no list, or no match.
        /// </summary>
        public string AlergenicoPrato2
        {
            get
            {
                if (_AlergenicoPrato2 != null) return _AlergenicoPrato2;

                if (_ar == null || _ementas == null || _ementas.Count == 0)
                {
                    _AlergenicoPrato2 = "";
                    return "";
                }

                RefeicaoEmenta re = _ementas.Find(p => p.ID == _ar.EmentaPrato2);
                if (re == null) _AlergenicoPrato2 = "";

                _AlergenicoPrato2 = re == null ? "" : re.Alergenicos;

                return _AlergenicoPrato2;
            }
            set
            {
            }
        }

        string _Sopa;

        /// <summary>
        /// Title of the item matching EmentaSopa, cached after the first read.
        /// </summary>
        public string Sopa
        {
            get
            {
                if (_Sopa != null) return _Sopa;

                if (_ar == null || _ementas == null || _ementas.Count == 0)
                {
                    _Sopa = "";
                    return "";
                }

                RefeicaoEmenta re = _ementas.Find(p => p.ID == _ar.EmentaSopa);
                if (re == null) _Sopa = "";
                else _Sopa = re.Titulo;

                return _Sopa;
            }
            set
            {
            }
        }

        string _AlergenicoSopa;

        /// <summary>
        /// Allergens of the EmentaSopa item, cached including "".
        /// </summary>
        public string AlergenicoSopa
        {
            get
            {
                if (_AlergenicoSopa != null) return _AlergenicoSopa;

                if (_ar == null || _ementas == null || _ementas.Count == 0)
                {
                    _AlergenicoSopa = "";
                    return "";
                }

                RefeicaoEmenta re = _ementas.Find(p => p.ID == _ar.EmentaSopa);
                if (re == null) _AlergenicoSopa = "";

                _AlergenicoSopa = re == null ? "" : re.Alergenicos;

                return _AlergenicoSopa;
            }
            set
            {
            }
        }

        string _Periodo;

        /// <summary>
        /// Period name from the schedule; "" when there is no schedule.
        /// </summary>
        public string Periodo
        {
            get
            {
                if (_Periodo != null) return _Periodo;

                if (_ar == null) _Periodo = "";
                else _Periodo = _ar.PeriodoNome;

                return _Periodo;
            }
            set
            {
            }
        }

        string _Sobremesa;

        /// <summary>
        /// Title of the item matching EmentaSobremesa, cached after the first read.
        /// </summary>
        public string Sobremesa
        {
            get
            {
                if (_Sobremesa != null) return _Sobremesa;

                if (_ar == null || _ementas == null || _ementas.Count == 0)
                {
                    _Sobremesa = "";
                    return "";
                }

                RefeicaoEmenta re = _ementas.Find(p => p.ID == _ar.EmentaSobremesa);
                if (re == null) _Sobremesa = "";

                _Sobremesa = re == null ? "" : re.Titulo;

                return _Sobremesa;
            }

            set
            {
            }
        }

        string _AlergenicoSobremesa;

        /// <summary>
        /// Allergens of the EmentaSobremesa item, cached including "".
        /// </summary>
        public string AlergenicoSobremesa
        {
            get
            {
                if (_AlergenicoSobremesa != null) return _AlergenicoSobremesa;

                if (_ar == null || _ementas == null || _ementas.Count == 0)
                {
                    _AlergenicoSobremesa = "";
                    return "";
                }

                RefeicaoEmenta re = _ementas.Find(p => p.ID == _ar.EmentaSobremesa);
                if (re == null) _AlergenicoSobremesa = "";

                _AlergenicoSobremesa = re == null ? "" : re.Alergenicos;

                return _AlergenicoSobremesa;
            }
            set
            {
            }
        }

        public DateTime DataHora
        {
            get
            {
                // With no schedule the date is 1 January 1800, so Data reads "01-01-1800" and Hora
                // reads "00:00".
                if (this._ar == null) return new DateTime(1800, 1, 1);
                return this._ar.Dia;
            }
            set
            {
            }
        }

        public string Data { get { return DataHora.ToString("dd-MM-yyyy"); } set { } }

        public string Hora { get { return DataHora.ToString("HH:mm"); } set { } }

        private RefeicaoAnulacaoResult _CanCancelar = null;

        /// <summary>
        /// Returns false without consulting CanSell when there is no schedule; otherwise true only
        /// when the sale result is OK.
        /// </summary>
        public bool CanBuy { get { if (_ar == null) return false; return CanSell().IsOk(); } set { } }

        /// <summary>
        /// Requires both _ut and _ar to be non-null; the result for this rule and DataHora is
        /// cached on first call.
        /// </summary>
        private RefeicaoAnulacaoResult CanCancelar()
        {
            if (_CanCancelar != null) return _CanCancelar;

            QuabeLor.Sige3.Utilizadores.Utilizador_Refeicoes refeicoesUtilizador = _ut.GetRefeicoes();

            _CanCancelar = refeicoesUtilizador.CanCancel(_ar.RefeicaoRegra, this.DataHora, true, true);
            return _CanCancelar;
        }

        private bool? _PodeAnular = null;

        /// <summary>
        /// Answers whether the user has a booking for this period on DataHora's day. It uses the
        /// canteen-specific query when the POS is configured to choose a canteen. The answer is
        /// cached and needs _ut and _ar.
        /// </summary>
        public bool PodeAnular()
        {
            if (_PodeAnular != null) return _PodeAnular.Value;

            RefeicaoList rl = null;

            if (!MioApplication.SIGE.POS.Params.RefeicoesChooseRefeitorio)
                rl = _ut.Refeicoes.GetRefeicoesParaConsumo(_ar.Periodo, DataHora);
            else
                rl = _ut.Refeicoes.GetRefeicoesParaConsumo(_ar.Refeitorio, _ar.Periodo, DataHora);

            // Keeps only bookings on DataHora's day, whatever its time of day.
            rl.RemoveAll(p => p.Data.Date != DataHora.Date);

            _PodeAnular = rl.Count > 0;

            return _PodeAnular.Value;
        }

        public bool CanCancel { get { if (_ar == null) return false; return CanCancelar().IsOk(); } set { } }

        /// <summary>
        /// Has no _ar guard, unlike CanBuy, because CanSell itself returns a blocked result when
        /// the schedule is missing.
        /// </summary>
        public string CanBuyError { get { return CanSell().GetErrorMsg(); } set { } }

        /// <summary>
        /// Account type label and affordable count; both keep their defaults ("" and 0) until Preco
        /// has been read.
        /// </summary>
        private string _Conta = "";
        public string Conta { get { return _Conta; } }

        private int _Quantidade = 0;
        public int Quantidade { get { return _Quantidade; } }

        decimal? _Preco = null;

        /// <summary>
        /// Price for this meal, resolved in stages: the price already paid for a booking, then
        /// category prices, then the cheapest eligible priority account. Setting this value also
        /// sets Conta and Quantidade.
        /// </summary>
        public decimal Preco
        {
            get
            {
                if (_Preco != null) return _Preco.Value;

                // A missing schedule, one with no period, a missing user or a missing canteen gives
                // 0; this value is not cached.
                if (_ar == null || _ar.refPeriodo == 0) return 0;

                if (_ut == null) return 0;

                if (_ar.Refeitorio == null) return 0;

                ProdutoPrecoCategoria ppc = null;
                ProdutoPrecoCategoria ppc2 = null;

                // An existing booking, when the user cannot book multiple meals, is priced from
                // its document line. This value is returned without being cached, so each read
                // queries again.
                if (this.IsMarcada && !_ut.RefeicoesMultiplas)
                {
                    RefeicaoList rl = null;

                    if (!MioApplication.SIGE.POS.Params.RefeicoesChooseRefeitorio)
                        rl = _ut.Refeicoes.GetRefeicoesParaConsumo(_ar.Periodo, DataHora);
                    else
                        rl = _ut.Refeicoes.GetRefeicoesParaConsumo(_ar.Refeitorio, _ar.Periodo, DataHora);

                    if (rl.Count > 0)
                    {
                        Refeicao r = rl[0];

                        if (r.GetMarcacao().DocumentoLinha.Documento.Conta != null)
                            _Conta = r.GetMarcacao().DocumentoLinha.Documento.Conta.TipoAsStr;
                        _Quantidade = rl.Count;
                        // Unit price is line total with VAT divided by the truncated quantity; for
                        // example, a total of 5.00 over quantity 2 gives 2.50. Quantidade becomes
                        // the number of bookings found.
                        return r.GetMarcacao().DocumentoLinha.TotalComIva / (int)r.GetMarcacao().DocumentoLinha.Quant;
                    }
                }

                if (_ut.UtilizadorClasse != null)
                {
                    UtilizadorClasse cc = _ut.UtilizadorClasse;

                    ProdutoPrecoCategoriaList ppcl1 = ProdutoPrecoCategoriaList.GetByProduto(_ar.Produto);
                    // Uses the first price category of the UtilizadorClasse type that matches the
                    // user's class.
                    List<ProdutoPrecoCategoria> ppcl = ppcl1.FindAll(p => p.Tipo == ProdutoPrecoCategoriaTipos.UtilizadorClasse && cc.ID == p.refUtilizadorClasse);

                    if (ppcl.Count > 0)
                    {
                        bool Multa = _ar.RefeicaoRegra.GetBusiness().IsMulta(_ar.Dia, QuabeLor.Sige3.Business.Sige3AppBase.Now);
                        ppc = ppcl[0];
                        // The fine stays active only when the rule says a fine applies now and the
                        // category also has it enabled. This changes the category object itself.
                        ppc.MultaActiva = Multa && ppc.MultaActiva;
                    }
                }

                if (MioApplication.SIGE.POS.Params.TabelaPreco != null)
                {
                    ProdutoPrecoCategoriaList ppcl2 = ProdutoPrecoCategoriaList.GetByProduto(_ar.Produto);
                    // Same selection for the POS price table configured in the parameters, giving
                    // the second category passed to the price calculation.
                    List<ProdutoPrecoCategoria> ppcl3 = ppcl2.FindAll(p => p.Tipo == ProdutoPrecoCategoriaTipos.TabelaPreco
                        && MioApplication.SIGE.POS.Params.TabelaPreco.ID == p.refTabelaPreco);

                    if (ppcl3.Count > 0)
                    {
                        bool Multa = _ar.RefeicaoRegra.GetBusiness().IsMulta(_ar.Dia, QuabeLor.Sige3.Business.Sige3AppBase.Now);
                        ppc2 = ppcl3[0];
                        ppc2.MultaActiva = Multa && ppc2.MultaActiva;
                    }
                }

                ProdutoRefeicao pr = new ProdutoRefeicao(_ar.Dia, _ar.Refeitorio.GetAsList(), _ar.Periodo, _ar.Produto, _ar.RefeicaoRegra,
                    null, _ar.RefeicaoAgenda);
                // Starting priority ceiling; an account can be chosen only if its ContaPrioridade
                // is below this, so accounts at 1000 or above are never picked.
                int prioridade = 1000;

                // Default price for the user's main account, including any fine; Quantidade
                // defaults to 1.
                _Preco =
                pr.GetPrecoRefeicao(_ut.Conta, ppc, ppc2).PrecoComMulta;

                _Quantidade = 1;

                // With several accounts, scans for a priority account that has an active plan for
                // the product and a priority lower than the best found so far. The meal's Total
                // must also fit within the account's SaldoInv. The last account to pass is the one
                // with the lowest priority number.
                if (_ut.ContaList.Count > 1)
                {
                    foreach (UtilizadorConta wconta in _ut.ContaList)
                    {
                        if (wconta.IsPrioritaria()
                            && _ar.Produto.GetPlanoAtivo(wconta.Tipo)
                            && wconta.ContaPrioridade() < prioridade
                            && pr.GetPrecoRefeicao(wconta, ppc, ppc2).Total <= wconta.SaldoInv)
                        {
                            _Preco = pr.GetPrecoRefeicao(wconta, ppc, ppc2).PrecoComMulta;
                            prioridade = wconta.ContaPrioridade();

                            _Conta = wconta.TipoAsStr;

                            // Affordable count is the balance divided by the price, truncated; for
                            // example, balance 10 and price 3 gives 3. A zero price gives -1.
                            if (_Preco > 0 && _Preco != null)
                                _Quantidade = (int)(wconta.SaldoInv / (_Preco == null ? 1 : _Preco.Value));
                            else
                                _Quantidade = -1;
                        }
                    }
                }

                return _Preco.Value;
            }
            set
            {
            }
        }

        private bool? _IsMarcada = null;

        /// <summary>
        /// True while booked minus consumed is positive; for example, 3 booked and 1 consumed gives
        /// true. The result is cached.
        /// </summary>
        public bool IsMarcada
        {
            get
            {
                if (_IsMarcada != null) return _IsMarcada.Value;

                if (_ar == null) return false;

                _IsMarcada = _ar.GetMarcadasSaldo() - _ar.Consumidas > 0;

                return _IsMarcada.Value;
            }
            set
            {
            }
        }

        private bool? _IsServida = null;

        /// <summary>
        /// True only when every booked meal has been consumed and at least one was booked; 0 booked
        /// and 0 consumed gives false.
        /// </summary>
        public bool IsServida
        {
            get
            {
                if (_IsServida != null) return _IsServida.Value;

                if (_ar == null) return false;

                _IsServida = _ar.GetMarcadasSaldo() == _ar.Consumidas && _ar.GetMarcadasSaldo() != 0;

                return _IsServida.Value;
            }
            set
            {
            }
        }

        public int Marcadas
        {
            get
            {
                if (_ar == null) return 0;

                return _ar.GetMarcadasSaldo();
            }
        }

        public int Consumidas
        {
            get
            {
                if (_ar == null) return 0;

                return _ar.Consumidas;
            }
        }

        private RefeicaoEstados _Estado = RefeicaoEstados.Bloqueada;

        /// <summary>
        /// Numeric form of GetEstado's enum value, recomputed on every read.
        /// </summary>
        public int Estado { get { return (int)GetEstado(); } }

        /// <summary>
        /// Recomputes on each call, and _Estado only holds the last result. If every booking is
        /// consumed, the state is Consumida. If some bookings are still unconsumed, the state comes
        /// from a date comparison. Otherwise it comes from CanSell, and this branch also covers
        /// consumed exceeding booked.
        /// </summary>
        public RefeicaoEstados GetEstado()
        {
            if (Marcadas != 0 && Marcadas == Consumidas) _Estado = RefeicaoEstados.Consumida;
            else if (Marcadas > Consumidas)
            {
                // When MioCompare.Dates of the meal date against now is 0 or less, the meal is
                // Reservada; otherwise it is EsgotadaCancelada.
                if (MioCompare.Dates(DataHora, QuabeLor.Sige3.Business.Sige3AppBase.Now) <= 0)
                    _Estado = RefeicaoEstados.Reservada;
                else _Estado = RefeicaoEstados.EsgotadaCancelada;
            }
            else
            {
                RefeicaoVendaResult bb = CanSell();

                switch (bb.Result)
                {
                    // Sale result mapping: a sellable meal is Disponivel, insufficient or
                    // unavailable balance shows as Reservada, and an expired schedule is
                    // Bloqueada.
                    case RefeicaoVendaResult.Results.AcrescentaLinha:
                        _Estado = RefeicaoEstados.Disponivel; break;
                    case RefeicaoVendaResult.Results.SaldoInsuficienteInv:
                    case RefeicaoVendaResult.Results.SaldoNaoDisponivel:
                        _Estado = RefeicaoEstados.Reservada; break;
                    case RefeicaoVendaResult.Results.HorarioExpirado:
                        _Estado = RefeicaoEstados.Bloqueada; break;
                    default:
                        // Any other refusal is Bloqueada or Esgotada, chosen by the same date
                        // comparison used for bookings.
                        if (MioCompare.Dates(DataHora, QuabeLor.Sige3.Business.Sige3AppBase.Now) <= 0)
                            _Estado = RefeicaoEstados.Bloqueada;
                        else _Estado = RefeicaoEstados.Esgotada;
                        break;
                }
            }

            return _Estado;
        }

        private bool feriadoLoad = false;
        string _Feriado = null;

        /// <summary>
        /// The setter stores a value and marks it loaded. Until the setter runs, each read calls
        /// GetFeriado and queries again.
        /// </summary>
        public string Feriado
        {
            get
            {
                if (feriadoLoad) return _Feriado;
                _Feriado = GetFeriado();
                return _Feriado;
            }
            set
            {
                feriadoLoad = true;
                _Feriado = value;
            }
        }

        /// <summary>
        /// Returns the first holiday's name on DataHora's date, or the literal string "false" when
        /// there is none.
        /// </summary>
        public string GetFeriado()
        {
            FeriadoList fl = FeriadoList.SelectByData(DataHora);

            if (fl.Count > 0) return fl[0].Nome;

            return "false";
        }

        internal void Fill(RefeicaoEmentaList rel)
        {
            Prato1 = FillTitulo(rel, _ar.EmentaPrato1);
            Prato2 = FillTitulo(rel, _ar.EmentaPrato2);
            Sopa = FillTitulo(rel, _ar.EmentaSopa);
            Sobremesa = FillTitulo(rel, _ar.EmentaSobremesa);

            AlergenicoPrato1 = FillAlergenicos(rel, _ar.EmentaPrato1);
            AlergenicoPrato2 = FillAlergenicos(rel, _ar.EmentaPrato2);
            AlergenicoSopa = FillAlergenicos(rel, _ar.EmentaSopa);
            AlergenicoSobremesa = FillAlergenicos(rel, _ar.EmentaSobremesa);
        }

        /// <summary>
        /// Returns null, not "", when there is no schedule or no item with the given ID, unlike the
        /// property getters.
        /// </summary>
        internal string FillTitulo(RefeicaoEmentaList rel, long id)
        {
            if (_ar == null) return null;

            RefeicaoEmenta re = rel.Find(p => p.ID == id);

            if (re == null) return null;

            return re.Titulo;
        }

        /// <summary>
        /// Same lookup as FillTitulo, returning the item's Alergenicos, or null when there is no
        /// schedule or no match.
        /// </summary>
        internal string FillAlergenicos(RefeicaoEmentaList rel, long id)
        {
            if (_ar == null) return null;

            RefeicaoEmenta re = rel.Find(p => p.ID == id);

            if (re == null) return null;

            return re.Alergenicos;
        }
    }
}
