/*
 * Turns takeaway business data into web list objects and places takeaway orders. Each list class
 * follows the same pattern: a Select method reads rows through Sige3AppBase.Database, copies the
 * needed fields into a web item and adds it, and GetPage returns a new list of the same type
 * holding one page. Agenda and drink prices are computed for a given user's class, so those
 * selects need a valid user and add nothing without one. WebTakeawayEncomenda checks ids parsed
 * from '|'-separated strings, submits the order and writes a PDF of it when the order succeeds.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.IO;
using QuabeLor.Data;
using QuabeLor.Sige3.Business;
using QuabeLor.Business;
using QuabeLor.Business.Takeaways;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.SIGE3.Reports.Takeaways;
using QuabeLor.Business.Pos;

namespace WebData
{
    public class WebTakeawayAgendaList : WebListBase<WebTakeawayAgenda>
    {
        public WebTakeawayAgendaList()
        { }

        /// <summary>
        /// Lists the agenda products for a day, point and period, each priced for the given user.
        /// Returns with the list left empty when the user id is 0, or when the user or the point is
        /// not found.
        /// </summary>
        public void SelectByDia(DateTime dia, long UtilidadorID, long postoid, long periodoid)
        {
            if (UtilidadorID == 0)
                return;

            TakeawayPostos vPosto = TakeawayPostos.GetByID(postoid);
            Utilizador vutilizador = Utilizador.GetByID(UtilidadorID);
            if (vutilizador == null)
                return;
            if (vPosto == null)
                return;
            WebTakeawayAgenda vWAgenda;

            TakeawayAgendaList vlist = new TakeawayAgendaList(Sige3AppBase.Database);
            // The query is given the point's refPosto value, not postoid itself.
            vlist.SelectByDataPostoPeriodo(dia, vPosto.refPosto, periodoid);
            for (int i = 0; i < vlist.Count; i++)
            {
                vWAgenda = new WebTakeawayAgenda();
                vWAgenda.Nome = vlist[i].ProdutoNome;
                vWAgenda.ID = vlist[i].ID;
                vWAgenda.DataLimite = vlist[i].DataLimiteReserva;
                vWAgenda.Peso = vlist[i].Peso;
                vWAgenda.TempoPreparacao = vlist[i].TempoPreparacao;
                // Price including VAT, taken from the product's business object for this user and
                // the user's class.
                vWAgenda.Preco = vlist[i].Produto.GetBusiness().GetPrecoProduto(null, vutilizador, vutilizador != null ? vutilizador.refUtilizadorClasse : 0).TotalComIVa;

                Add(vWAgenda);
            }
        }

        /// <summary>
        /// Same paging pattern as the other lists here: a new instance, the source's page count,
        /// and the requested page's items.
        /// </summary>
        public override object GetPage(int PageNumber)
        {
            WebTakeawayAgendaList vData = new WebTakeawayAgendaList();
            vData.NumerodePaginas = NumerodePaginas;
            vData.AddRange(GetPage(this, PageNumber));

            return vData;
        }
    }

    /// <summary>
    /// Plain data holder for one drink offered for takeaway.
    /// </summary>
    public class WebTakeawayBebidas : WebBase
    {
        string _nome;
        long _ID;
        decimal _Preco;

        public WebTakeawayBebidas()
        { }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public decimal Preco
        {
            get { return _Preco; }
            set { _Preco = value; }
        }
    }

    public class WebTakeawayBebidasList : WebListBase<WebTakeawayBebidas>
    {
        public WebTakeawayBebidasList()
        { }

        /// <summary>
        /// Fills the list with every takeaway drink, each priced with VAT for the user's class.
        /// Adds nothing if the id is 0 or no user has that id.
        /// </summary>
        public void SelectTodos(long UtilizadorID)
        {
            if (UtilizadorID == 0)
                return;

            Utilizador vutilizador = Utilizador.GetByID(UtilizadorID);
            if (vutilizador == null)
                return;
            WebTakeawayBebidas vWBebida;

            TakeawayBebidasList vlist = new TakeawayBebidasList(Sige3AppBase.Database);
            vlist.SelectAll();
            for (int i = 0; i < vlist.Count; i++)
            {
                vWBebida = new WebTakeawayBebidas();
                vWBebida.Nome = vlist[i].ProdutoNome;
                vWBebida.Preco = vlist[i].Produto.GetBusiness().GetPrecoProduto(null, vutilizador, vutilizador != null ? vutilizador.refUtilizadorClasse : 0).TotalComIVa;
                vWBebida.ID = vlist[i].ID;
                Add(vWBebida);
            }
        }

        public override object GetPage(int PageNumber)
        {
            WebTakeawayBebidasList vData = new WebTakeawayBebidasList();
            vData.NumerodePaginas = NumerodePaginas;
            vData.AddRange(GetPage(this, PageNumber));

            return vData;
        }

    }

    public class WebTakeawayEncomenda : WebBase
    {
        public WebTakeawayEncomenda()
        { }

        /// <summary>
        /// Checks the input, places a takeaway order and returns a message, with each check
        /// returning a Portuguese error text at the first failure. Products, drinks and side dishes
        /// arrive as ids joined by '|'. At least one product is required; drinks and side dishes
        /// may be empty strings but not null, since Split is called on each.
        /// </summary>
        public string Encomendar(long utilizadorid, long refeitorioid, long periodoid, string agendasid, string acompanhamentosid, string bebidasid, int hora, int minuto, int anoencomenda, int mesencomenda, int diaencomenda)
        {
            if (utilizadorid == 0)
                return "Utilizador inválido";

            Utilizador vutilizador = Utilizador.GetByID(utilizadorid);
            if (vutilizador == null)
                return "Utilizador inválido";
            if (refeitorioid == 0)
                return "Refeitório inválido";
            if (periodoid == 0)
                return "Periodo inválido";

            // RemoveEmptyEntries drops blanks, so "3||7|" gives the two ids "3" and "7", while ""
            // or "|" gives none.
            string[] vAgendas = agendasid.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (vAgendas.Length == 0)
                return "É necessário encomendar pelo menos um produto";

            string[] vAcompanhamentos = acompanhamentosid.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string[] vBebidas = bebidasid.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            // Only the time of day is used here, so the date is fixed. hora must be 0 to 23 and
            // minuto 0 to 59, or the DateTime constructor throws.
            DateTime vHoraEncomenda = new DateTime(2000, 1, 1, hora, minuto, 0);

            ProdutoQuantidadeList vPAcompanhamentos = null,
                vPBebidas = null,
                vpAgenda = TakeawayAgendaList.GetProdutosByIDS(vAgendas);
            // Fails the order if the product ids resolve to nothing. Drinks and side dishes are
            // looked up only when ids were given for them, and stay null otherwise.
            if (vpAgenda == null || vpAgenda.Count == 0)
                return "Os produtos seleccionados são inválidos";
            if (vBebidas.Length > 0)
            {
                vPBebidas = TakeawayBebidasList.GetProdutosByIDS(vBebidas);
                if (vPBebidas == null || vPBebidas.Count == 0)
                    return "As bebidas seleccionadas são inválidas";
            }
            if (vAcompanhamentos.Length > 0)
            {
                vPAcompanhamentos = TakeawayAcompanhamentoList.GetProdutosByIDS(vAcompanhamentos);
                if (vPAcompanhamentos == null || vPAcompanhamentos.Count == 0)
                    return "Os acompanhamentos seleccionados são inválidos";
            }

            // The order date is built from year, month and day, and the constructor throws on an
            // impossible date such as month 13.
            PosSessionResult vRp = TakeawayEncomendas.Encomendar(vpAgenda, vPBebidas, vPAcompanhamentos, vutilizador, vHoraEncomenda, refeitorioid, periodoid, true, new DateTime(anoencomenda, mesencomenda, diaencomenda));
            // On success, the PDF goes into the configured report folder and is named after the
            // new order id, for example 42.pdf.
            if (vRp.IsOk())
            {
                string ficheiro = Path.Combine(MioApplication.SIGE.Web.Params.WebCaminhoReport, vRp.ID.ToString() + ".pdf");
                DocEncomenda.Run(ficheiro, TakeawayEncomendas.GetByID(vRp.ID));
            }

            // Returned whether or not the order succeeded; the PDF step does not change it.
            return vRp.GetErrorMsg();
        }
    }

    /// <summary>
    /// Plain data holder for a meal period with its start and end times.
    /// </summary>
    public class WebTakeawayPeriodo : WebBase
    {
        string _nome;
        long _ID;
        DateTime _inicio;
        DateTime _fim;

        public WebTakeawayPeriodo()
        { }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public DateTime Inicio
        {
            get { return _inicio; }
            set { _inicio = value; }
        }

        public DateTime Fim
        {
            get { return _fim; }
            set { _fim = value; }
        }


    }

    public class WebTakeawayPeriodoList : WebListBase<WebTakeawayPeriodo>
    {
        public WebTakeawayPeriodoList()
        { }

        /// <summary>
        /// Copies every meal period with its name, id, start and end time; no user or filter is
        /// involved.
        /// </summary>
        public void SelectTodos()
        {
            WebTakeawayPeriodo vWAPeriodo;
            ProdPeriodoList lista = new ProdPeriodoList(Sige3AppBase.Database);
            lista.SelectAll();

            for (int i = 0; i < lista.Count; i++)
            {
               vWAPeriodo = new WebTakeawayPeriodo();
               vWAPeriodo.Nome = lista[i].Nome;
               vWAPeriodo.ID = lista[i].ID;
               vWAPeriodo.Inicio = lista[i].HoraInicio;
               vWAPeriodo.Fim = lista[i].HoraFim;
               Add(vWAPeriodo);
            }


        }

        public override object GetPage(int PageNumber)
        {
            WebTakeawayPeriodoList vData = new WebTakeawayPeriodoList();
            vData.NumerodePaginas = NumerodePaginas;
            vData.AddRange(GetPage(this, PageNumber));

            return vData;
        }
    }

    public class WebTakeawayPosto : WebBase
    {
        string _nome;
        long _ID;

        public WebTakeawayPosto()
        { }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
    }

    public class WebTakeawayPostoList : WebListBase<WebTakeawayPosto>
    {

        public WebTakeawayPostoList()
        { }

        /// <summary>
        /// Fills the list with every takeaway point, copying only name and id.
        /// </summary>
        public void SelectTodos()
        {
            WebTakeawayPosto vWAPosto;
            TakeawayPostosList lista = new TakeawayPostosList(Sige3AppBase.Database);
            lista.SelectAll();

            for (int i = 0; i < lista.Count; i++)
            {
                vWAPosto = new WebTakeawayPosto();
                vWAPosto.Nome = lista[i].Nome;
                vWAPosto.ID = lista[i].ID;
                Add(vWAPosto);
            }
        }

        public override object GetPage(int PageNumber)
        {
            WebTakeawayPostoList vData = new WebTakeawayPostoList();
            vData.NumerodePaginas = NumerodePaginas;
            vData.AddRange(GetPage(this, PageNumber));

            return vData;
        }
    }
}
