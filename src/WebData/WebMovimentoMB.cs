/*
 * Lists a user's payment-platform movements for web clients. SelectByUtilizador asks
 * PlataformaCarregamento for the user's movements and wraps each MovimentosResponse in a
 * WebMovimentoMB. That class exposes the date, invoice URL, amount and fee as formatted strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using QuabeLor;
using QuabeLor.Business;
using QuabeLor.PlataformaMB;
using QuabeLor.Business.Documentos;
using System.Xml.Serialization;

namespace WebData
{
    public class WebMovimentoMB : WebBase
    {
        public WebMovimentoMB()
        {

        }

        [XmlIgnoreAttribute]
        public MovimentosResponse Internal
        {
            // With nothing wrapped, a new empty MovimentosResponse is returned so the getters
            // still work. It is not stored, so each read makes a fresh one.
            get { if (base.Internal == null) return new MovimentosResponse(); else return (MovimentosResponse)base.Internal; }
            set { base.Internal = value; }
        }

        public string Data
        {
            get { return QuabeLor.MioConv.DateTimeToStr(Internal.Data, false); }
            set { }
        }

        public string URL
        {
            get { return Internal.FacturadoURL; }
            set { }
        }
        public string Valor
        {
            get { return QuabeLor.MioConv.ToStr(Internal.valor); }
            set { }
        }


        public string Taxa
        {
            get { return QuabeLor.MioConv.ToStr(Internal.Taxa); }
            set { }
        }
    }

    public class WebMovimentoMBList : WebListBase<WebMovimentoMB>
    {
        public void SelectByUtilizador(long userid)
        {
            Result resut = PlataformaCarregamento.GetListaMovimentosByUser(userid);
            // A failed platform result leaves the list unchanged and reports no error.
            if (resut.Ok)
            {
                // The platform result's Dados is expected to be a MovimentosResponseList, and the
                // cast throws otherwise.
                MovimentosResponseList br = (MovimentosResponseList)resut.Dados;
                foreach (MovimentosResponse bref in br)
                {
                    WebMovimentoMB bw = new WebMovimentoMB();

                    bw.Internal = bref;

                    this.Add(bw);
                }
            }
        }

        public override object GetPage(int PageNumber)
        {
            WebMovimentoMBList wl = new WebMovimentoMBList();
            wl.NumerodePaginas = this.NumerodePaginas;
            wl.AddRange(GetPage(this, PageNumber));
            return wl;
        }
    }
}
