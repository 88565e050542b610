/*
 * Wraps a RefeicaoViewer, stored through the base class's Internal slot, and exposes its values as
 * flat public properties, two of them reformatted from DataHora. Every property except Compenentes
 * has an empty setter, so assigned values are dropped and reads always come from the wrapped
 * object. Marcadas and Estado first return a nullable override field when it holds a value.
 * Compenentes is built lazily from the database on first read, and SetMenuAgenda can supply the
 * MenuAgenda ahead of time so that lookup is skipped.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using QuabeLor.Business;

using QuabeLor.Business.Menus;
using QuabeLor.Business.Utilizadores;

using QuabeLor.Sige3.Business;
using WebData.Produtos;
using WebData.Refeicoes;

using QuabeLor.Data.Sige3 ;




 
using System.Diagnostics;

namespace WebData
{
    public class WebRefeicao : WebBase,IWebRefeicao
    {
        public delegate Utilizador GetUser();
        /// <summary>
        /// Handlers are invoked only through RaiseOnGetUser below.
        /// </summary>
        public event GetUser OnGetUser;

        public WebRefeicao()
        {

        }

        internal WebRefeicao(RefeicaoViewer Internal)
        {
            // Assigns through the typed Internal property so the viewer lands in the base class's
            // storage.
            this.Internal = Internal;
        }

        /// <summary>
        /// XmlIgnore keeps the wrapped viewer out of XML output. XmlSerializer writes only public
        /// properties that have both get and set, which is what the empty setters on the flat
        /// properties below satisfy.
        /// </summary>
        [XmlIgnore]
        public RefeicaoViewer Internal
        {
            get
            {
                // The cast throws if the base slot holds an object that is not a RefeicaoViewer.
                return (RefeicaoViewer)base.Internal;
            }

            set
            {
                base.Internal = value;
            }
        }

        public Int64 ID
        {
            get
            {
                return Internal.ID;
            }
            set
            {
            }
        }
        public Int64 PeriodoID
        {
            get
            {
                return Internal.PeriodoID;
            }
            set
            {
            }
        }
        public Int64 RefeitorioID
        {
            get
            {
                return Internal.RefeitorioID;
            }
            set
            {
            }
        }
        public Int64 ProdutoID
        {
            get
            {
                return Internal.ProdutoID;
            }
            set
            {
            }
        }
        public Int64 RegraID
        {
            get
            {
                return Internal.RegraID;
            }
            set
            {
            }
        }
        public string RefeitorioNome
        {
            get
            {
                return Internal.Refeitorio;
            }
            set
            {
            }
        }

        public string Descricao
        {
            get
            {
                return Internal.Descricao;
            }
            set
            {
            }
        }



        public string Prato1
        {
            get
            {
                return Internal.Prato1;
            }
            set
            {
            }
        }


        public string AlergenicoPrato1
        {
            get
            {
                return Internal.AlergenicoPrato1;
            }
            set
            {
            }
        }

        public string Produto
        {
            get
            {
                return Internal.Produto;
            }
            set
            {
            }
        }

        public string Prato2
        {
            get
            {
                return Internal.Prato2;
            }
            set
            {
            }
        }

        public string AlergenicoPrato2
        {
            get
            {
                return Internal.AlergenicoPrato2;
            }
            set
            {
            }
        }

        public string AlergenicoSopa
        {
            get
            {
                return Internal.AlergenicoSopa;
            }
            set
            {
            }
        }

        public string Sopa
        {
            get
            {
                return Internal.Sopa;
            }
            set
            {
            }
        }

        public string Periodo
        {
            get
            {
                return Internal.Periodo;
            }
            set
            {
            }
        }


        public string Sobremesa
        {
            get
            {
                return Internal.Sobremesa;
            }
            set
            {
            }
        }

        public string AlergenicoSobremesa
        {
            get
            {
                return Internal.AlergenicoSobremesa;
            }
            set
            {
            }
        }

        public DateTime DataHora
        {
            get
            {
                return Internal.DataHora;
            }
            set
            {
            }
        }

        public string Data
        {
            get
            {
                // The pattern gives two-digit day, two-digit month and four-digit year, joined by
                // hyphens.
                return Internal.DataHora.ToString("dd-MM-yyyy");
            }
            set
            {
            }
        }

        public string Hora
        {
            get
            {
                // HH is the 24-hour clock, so half past two in the afternoon gives "14:30".
                return Internal.DataHora.ToString("HH:mm");
            }
            set
            {
            }
        }



        public bool CanBuy
        {
            get
            {
                return Internal.CanBuy;
            }
            set
            {
            }
        }

        public string CanBuyError
        {
            get
            {
                return Internal.CanBuyError;
            }
            set
            {
            }
        }

        public decimal Preco
        {
            get
            {
                return Internal.Preco;
            }
            set
            {
            }
        }

        public Boolean IsMarcada
        {
            get
            {
                return Internal.IsMarcada;
            }
            set
            {
            }
        }

        public Boolean IsServida
        {
            get
            {
                return Internal.IsServida;
            }
            set
            {
            }
        }



        /// <summary>
        /// When this public field is non-null, Marcadas returns it instead of Internal.Marcadas.
        /// Setting it back to null restores the wrapped value.
        /// </summary>
        public int? _Marcadas;
        public int Marcadas
        {
            get
            {
                if (_Marcadas.HasValue)
                    return _Marcadas.Value;

                return Internal.Marcadas;
            }
            set
            {

            }
        }

        /// <summary>
        /// Works like _Marcadas, but it is private, so only code in this class can set the value
        /// Estado returns first.
        /// </summary>
        int? _Estado;

        public int Estado
        {
            get
            {
                if (_Estado.HasValue)
                    return _Estado.Value;

                
                // Debug.WriteLine is marked Conditional("DEBUG"), so this trace of the date and
                // state exists only in debug builds.
                System.Diagnostics.Debug.WriteLine(DataHora.ToString("dd-MM-yyyy") + "Estado:" + Internal.Estado);
                return Internal.Estado;
            }
            set
            {                
            }
        }


        public string Feriado
        {
            get
            {
                // Debug-only trace, as in Estado; it does not affect the returned value.
                System.Diagnostics.Debug.WriteLine(DataHora.ToString("dd-MM-yyyy") + "Estado:" + Internal.Feriado);
                return Internal.Feriado;

            }

            set
            {
            }
        }


        public Boolean CanCancel
        {
            get
            {
                    return Internal.CanCancel;
            }
            set
            {
            }
        }

        

        public string Conta
        {
            get
            {
                return Internal.Conta;
            }
            set
            {
            }
        }

        public int Quantidade
        {
            get
            {
                return Internal.Quantidade;                
            }
            set
            {
            }
        }


        /// <summary>
        /// Returns null when no handler is subscribed. With several handlers, the multicast call
        /// returns the last handler's result.
        /// </summary>
        private Utilizador RaiseOnGetUser()
        {
            if (OnGetUser == null)
                return null;

            return OnGetUser();
        }

        MenuAgenda _MenuAgenda;
        /// <summary>
        /// Supplying the agenda here lets Compenentes skip its own lookup. It has effect only while
        /// the list has not yet been built or assigned.
        /// </summary>
        public void SetMenuAgenda(MenuAgenda menu)
        {
                _MenuAgenda = menu;                
        }

        List<WebMenuComponente> _Compenentes;
        public List<WebMenuComponente> Compenentes
        {
            get
            {
                // This check runs on every read, before the cache, so the property returns null
                // whenever the application's meal type is not CaloriasProteinasHidratos, even if a
                // list was assigned.
                if (MioApplication.SIGE.POS.Params.TipoDeRefeicoes != TipoRefeicoes.CaloriasProteinasHidratos)                
                    return null;                

                if (_Compenentes == null)
                {
                    // Runs only when SetMenuAgenda was not called. The agenda it finds is kept for
                    // later reads.
                    if (_MenuAgenda == null)
                    {
                        // Lazy lookup from the meal's agenda.
                        _MenuAgenda = MenuAgenda.GetByRefeicaoAgenda(Internal.Agenda.AgendaID);                    

                    }

                    // The empty list is not cached, so each later read repeats the agenda lookup
                    // until one is found.
                    if (_MenuAgenda == null)
                        return new List<WebMenuComponente>();

                    // Loads the agenda's components from the shared Sige3 database and wraps each
                    // one as a WebMenuComponente. The result is cached so later reads do not query
                    // again.
                    MenuAgendaComponenteList Componentes = new MenuAgendaComponenteList(Sige3AppBase.Database);
                    Componentes.SelectByrefMenuAgenda(_MenuAgenda.ID);

                    _Compenentes = Componentes.ConvertAll(p => new WebMenuComponente(p));



                    return _Compenentes;
                }
                else
                    return _Compenentes;
            }

            // Assigning a list replaces the cache. Assigning null forces the next read to rebuild
            // it from the database.
            set
            {
                _Compenentes = value;
            }
        }

    }
}
