/*
 * Exposes grade publication records to web clients. SelectAll loads every NotasPublicacao from the
 * application database and fills the list. Each WebNotaPublicacao shows a record's own name and ID
 * as Periodo and PeriodoID, along with its active flag and date.
 */
using System;
using System.Collections.Generic;
using QuabeLor;
using System.Xml.Serialization;
using QuabeLor.Business;
using QuabeLor.Business.NotasFaltas;

namespace WebData
{
    public class WebNotaPublicacaoList : WebListBase<WebNotaPublicacao>
    {
        public override object GetPage(int PageNumber)
        {
            WebNotaPublicacaoList wl = new WebNotaPublicacaoList();
            wl.NumerodePaginas = NumerodePaginas;
            wl.AddRange(GetPage(this, PageNumber));
            return wl;
        }

        public override void SelectAll()
        {
            NotasPublicacaoList listr = new NotasPublicacaoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            listr.SelectAll();

            Fill(listr);
        }
    }


    public class WebNotaPublicacao : WebBase
    {
        [XmlIgnore]
        public NotasPublicacao Internal
        {
            get { return (NotasPublicacao)base.Internal; }
            set { base.Internal = value; }
        }

        public string Periodo
        {
            // Unlike WebNota, the period name and ID are the publication record's own Nome and ID,
            // not those of a related object.
            get { return Internal.Nome; }
            set { }
        }

        public long PeriodoID
        {
            get { return Internal.ID; }
            set { }
        }


        public bool Activo
        {
            get { return Internal.Activo; }
            set { }
        }


        public DateTime Data
        {
            get { return Internal.Data; }
            set { }
        }
    }
}
