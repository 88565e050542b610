/*
 * Fills a list of WebRefeitorio either with every canteen sorted by name or with the canteens
 * linked to one user, and serves pages as new lists.
 */
using System;
using System.Web.Services;
using System.Xml.Serialization;
using QuabeLor.Business;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3;
using QuabeLor.Sige3.Business;

namespace WebData
{
    public class WebRefeitorioList : WebListBase<WebRefeitorio>
    {

        public WebRefeitorioList()
        {
        }

        public override void SelectAll()
        {
            RefeitorioList db = RefeitorioList.SelectAll(Sige3AppBase.Database);
            // String.Compare(string, string) compares using the current culture, so the order
            // follows it. A null Nome sorts before any name.
            db.Sort((Refeitorio n1, Refeitorio n2) => String.Compare(n1.Nome, n2.Nome));
            Fill(db);
        }

        public void SelectByUtilizador(long userid)
        {
            Utilizador ut = Utilizador.GetByID(userid);
            // An unknown user ID returns without calling Fill, so the list is left as it was and
            // no error is raised.
            if (ut != null)
                Fill(ut.GetRefeitorios());
        }

        public override object GetPage(int PageNumber)
        {
            // A page is copied into a fresh list that keeps the total page count.
            WebRefeitorioList WCList = new WebRefeitorioList();
            WCList.NumerodePaginas = NumerodePaginas;
            WCList.AddRange(GetPage(this, PageNumber));
            return WCList;
        }
    }
}
