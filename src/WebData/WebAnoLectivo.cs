/*
 * Wraps a school-year business object so it can be sent to web clients, with read-only Nome and
 * Ano taken from the wrapped object. The list class loads every year from the application database
 * and fills itself. GetPage builds a page list, and GetLast wraps the year returned by
 * AnoLectivo.GetLastActivo.
 */
using System.Collections.Generic;
using QuabeLor;
using QuabeLor.Business;
using QuabeLor.Business.NotasFaltas;

namespace WebData
{
    public class WebAnoLectivo : WebBase
    {
        public WebAnoLectivo()
        { }

        public WebAnoLectivo(AnoLectivo ano)
            : base()
        {
            this.Internal = ano;
        }

        [System.Xml.Serialization.XmlIgnore]
        public AnoLectivo Internal
        {
            // The cast throws if the base holds an object that is not an AnoLectivo.
            get { return (AnoLectivo)base.Internal; }
            set { base.Internal = value; }
        }

        public string Nome
        {
            get { return Internal.Nome; }
            // XmlSerializer only writes public properties that have a setter, so this empty setter
            // keeps Nome in the output and ignores any value read back in.
            set { }
        }

        public int Ano
        {
            get { return Internal.Ano; }
            set { }
        }
    }


    public class WebAnoLectivoList : WebListBase<WebAnoLectivo>
    {
        public override void SelectAll()
        {
            AnoLectivoList listr = new AnoLectivoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            listr.SelectAll();

            Fill(listr);
        }


        public override object GetPage(int PageNumber)
        {
            WebAnoLectivoList wl = new WebAnoLectivoList();
            // The page count is copied so the page still reports the total number of pages.
            wl.NumerodePaginas = NumerodePaginas;
            wl.AddRange(GetPage(this, PageNumber));
            return wl;
        }

        public static WebAnoLectivo GetLast()
        {
            return new WebAnoLectivo(AnoLectivo.GetLastActivo());
        }
    }
}
