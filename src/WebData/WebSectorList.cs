using System.Collections.Generic; 
using QuabeLor.Business.SectorEquitracs; 
using QuabeLor.Data.Sige3; 
using QuabeLor.Sige3.Business; 

namespace WebData 
{ 
    public class WebSectorList : WebListBase<WebSector> 
    { 
        public override void SelectAll() 
        { 
            // Reloads every sector from the application database on each call.
            SectorEquitracList d = new SectorEquitracList(Sige3AppBase.Database); 
            d.SelectAll(); 
            Fill(d); 
        } 

        public override object GetPage(int PageNumber) 
        { 
            WebSectorList d = new WebSectorList(); 
            d.NumerodePaginas = NumerodePaginas;
            // Builds a separate list holding only the requested page and the full list's page
            // count, so the caller gets a new WebSectorList and this full list stays unchanged.
            d.AddRange(WebListBase<WebSector>.GetPage(this, PageNumber)); 
            return d; 
        } 
    } 
}
