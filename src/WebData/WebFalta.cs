/*
 * Exposes a user's absences to web clients. Each WebFalta reads its discipline name, time, absence
 * type and justified flag from a wrapped FaltasUtilizador. WebFaltaList.SelectByUtilizadorID first
 * checks that the user exists, then loads that user's absences and fills itself.
 */
using System;
using System.Collections.Generic;
using QuabeLor;
using System.Xml.Serialization;
using QuabeLor.Sige3.Business;
using QuabeLor.Business;
using QuabeLor.Business.NotasFaltas;

namespace WebData
{
    public class WebFalta : WebBase
    {
        [XmlIgnore]
        public FaltasUtilizador Internal
        {
            get { return (FaltasUtilizador)base.Internal; }
            set { base.Internal = value; }
        }

        public string Disciplina
        {
            // The discipline name is read through the related Disciplina object, and the type name
            // through TipoFalta.
            get { return Internal.Disciplina.Nome; }
            set { }
        }

        public DateTime Data
        {
            get { return Internal.HoraDisciplina; }
            set { }
        }
        
        public string Tipo
        {
            get { return Internal.TipoFalta.Nome; }
            set { }
        }

        public bool Justificada
        {
            get { return Internal.Justificada; }
            set { }
        }
    }

    public class WebFaltaList : WebListBase<WebFalta>
    {
        public void SelectByUtilizadorID(long UtilizadorID)
        {
            FaltasUtilizadorList listr = new FaltasUtilizadorList(Sige3AppBase.Database);
            QuabeLor.Business.Utilizadores.Utilizador utilizador = QuabeLor.Business.Utilizadores.Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            // For an unknown user the method returns without filling, so the list keeps whatever
            // it already held.
            if (utilizador == null)
                return;
            listr.SelectByUtilizadorID(UtilizadorID);

            Fill(listr);
        }

        public override object GetPage(int PageNumber)
        {
            WebFaltaList wl = new WebFaltaList();
            wl.NumerodePaginas = NumerodePaginas;
            wl.AddRange(GetPage(this, PageNumber));
            return wl;
        }
    }
}
