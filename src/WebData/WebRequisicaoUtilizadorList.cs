/*
 * Fills a list with one user's requests in a single state, or with one request found by ID, and
 * serves pages as new lists.
 */
using System.Web.Services;
using System.Xml.Serialization;
using QuabeLor.Business;
using QuabeLor.Business.Requisicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;


namespace WebData
{
    public class WebRequisicaoUtilizadorList : WebListBase<WebRequisicaoUtilizador>
    {

        public void SelectByUtilizadorIDEstado(long UtilizadorID, long estado)
        {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            if (ut == null) return;
            RequisicaoUtilizadorList requl = RequisicaoUtilizadorList.SelectByUtilizador(ut);
            // Removes every entry whose state differs from estado. If nothing matches, the list
            // passed to Fill is empty.
            requl.RemoveAll(ru => ru.refRequisicaoUtilizadorEstado != estado);

            if (ut != null)
                Fill(requl);
        }

        public override object GetPage(int PageNumber)
        {
            // A page is copied into a new list that carries over the page count.
            WebRequisicaoUtilizadorList WCList = new WebRequisicaoUtilizadorList();
            WCList.NumerodePaginas = NumerodePaginas;
            WCList.AddRange(GetPage(this, PageNumber));
            return WCList;
        }

        public void SelectByID(long ID)
        {
            // An unknown ID still calls Fill with an empty list, unlike the user lookup above,
            // which returns early.
            RequisicaoUtilizador ru = RequisicaoUtilizador.GetByID(ID);
            RequisicaoUtilizadorList db = new RequisicaoUtilizadorList(Sige3AppBase.Database);
            if (ru != null) db.Add(ru);
            Fill(db);
        }
    }
}
