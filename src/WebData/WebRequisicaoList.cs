/*
 * Loads the items one user can request as WebRequisicao entries, then gives that user to each
 * entry so its price can be computed.
 */
using System.Web.Services;
using System.Xml.Serialization;
using QuabeLor.Business;
using QuabeLor.Business.Requisicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;


namespace WebData
{
    public class WebRequisicaoList : WebListBase<WebRequisicao>
    {
        private Utilizador utilizador;

        public void SelectByUtilizadorID(long UtilizadorID)
        {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            // An unknown user returns without calling Fill or SetUser, so the list is left
            // unchanged.
            if (ut == null) return;
            utilizador = ut;
            Fill(RequisicaoList.GetByUtilizador(ut));
            // This call must follow Fill, since it walks the items Fill just created.
            SetUser(ut);
        }

        private void SetUser(Utilizador ut)
        {
            foreach (WebRequisicao wr in List)
                wr.Utilizador = ut;
        }

        public override object GetPage(int PageNumber)
        {
            // A page is copied into a new list that keeps the total page count.
            WebRequisicaoList WCList = new WebRequisicaoList();
            WCList.NumerodePaginas = NumerodePaginas;
            WCList.AddRange(GetPage(this, PageNumber));
            return WCList;
        }
    }
}
