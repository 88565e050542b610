/*
 * Loads portal information items for a location key into a list of WebInformacao wrappers, and
 * returns pages of it as new lists that keep the total page count.
 */
using QuabeLor.Business.PortalInformacao;
using QuabeLor.Sige3.Business;

namespace WebData
{
    public class WebInformacaoList : WebListBase<WebData.Informacao.WebInformacao>
    {
        public override object GetPage(int PageNumber)
        {
            WebInformacaoList l1 = new WebInformacaoList();
            l1.NumerodePaginas = this.NumerodePaginas;
            l1.AddRange(GetPage(this, PageNumber));
            return l1;
        }

        public void SelectByChaveLocalizacaoID(long ChaveLocalizacaoID)
        {

            PortalInformacaoList _PortalInformacaoList = new PortalInformacaoList(Sige3AppBase.Database);
            // Loads only the items linked to the given ChaveLocalizacaoID; Fill then wraps them.
            _PortalInformacaoList.SelectByChaveLocalizacao(ChaveLocalizacaoID);

            if (_PortalInformacaoList != null)
                base.Fill(_PortalInformacaoList);
        }
    }
}
