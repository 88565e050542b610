/*
 * Fills a web list of WebAgenda items for one canteen on one day and serves it page by page.
 */
using System;
using System.Web.Services;
using System.Xml.Serialization;
using QuabeLor.Business;
using QuabeLor.Sige3;
using WebData.Refeicoes;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Sige3.Business;


namespace WebData
{
    public class WebAgendaList : WebListBase<WebAgenda>
    {
        public WebAgendaList()
        {
        }
        
        public void SelectByData(DateTime data, long RefeitorioID)
        {
            RefeicaoAgendaList db = new RefeicaoAgendaList(Sige3AppBase.Database);
            // data.Date drops the time of day, so any moment on that day selects the same rows.
            db.SelectRowByDataRefeitorio(data.Date, RefeitorioID);
            Fill(db);
        }

        public override object GetPage(int PageNumber)
        {
            // Each page is a new list that carries over the total page count, so a single page
            // still reports how many pages exist.
            WebAgendaList WCList = new WebAgendaList();
            WCList.NumerodePaginas = NumerodePaginas;
            WCList.AddRange(GetPage(this, PageNumber));
            return WCList;
        }
    }
}
