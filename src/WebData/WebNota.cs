/*
 * Exposes a user's grades to web clients. WebNotaList checks that the user exists, then loads
 * either all of that user's grades or only those for one school year, and fills itself. Each
 * WebNota reads its discipline, grade, remark, absence counts and period from a wrapped
 * NotasUtilizador, and shows a missing or zero grade as "--".
 */
using System.Collections.Generic;
using QuabeLor;
using System.Xml.Serialization;
using QuabeLor.Business;
using QuabeLor.Business.NotasFaltas;
using QuabeLor.Sige3.Business;

namespace WebData
{
    public class WebNotaList : WebListBase<WebNota>
    {
        public void SelectByUtilizadorID(long UtilizadorID)
        {
            NotasUtilizadorList listr = new NotasUtilizadorList(Sige3AppBase.Database);
            QuabeLor.Business.Utilizadores.Utilizador utilizador = QuabeLor.Business.Utilizadores.Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            // For an unknown user the method returns without loading, so the list keeps whatever
            // it already held.
            if (utilizador == null)
                return;
            listr.SelectByUtilizador(UtilizadorID);
                  
            Fill(listr);
        }


        public void SelectByUtilizadorAnoLectivo(long UtilizadorID, int Ano)
        {
            NotasUtilizadorList listr = new NotasUtilizadorList(Sige3AppBase.Database);
            QuabeLor.Business.Utilizadores.Utilizador utilizador = QuabeLor.Business.Utilizadores.Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            if (utilizador == null)
                return;
            // Ano is passed straight through as the school-year filter.
            listr.SelectByUtilizadorAnoLectivo(UtilizadorID, Ano);

            Fill(listr);
        }

        public override object GetPage(int PageNumber)
        {
            WebNotaList wl = new WebNotaList();
            wl.NumerodePaginas = NumerodePaginas;
            wl.AddRange(GetPage(this, PageNumber));
            return wl;
        }
    }
    
    
    public class WebNota : WebBase
    {
        [XmlIgnore]
        public NotasUtilizador Internal
        {
            get { return (NotasUtilizador)base.Internal; }
            set { base.Internal = value; }
        }

        public string Disciplina
        {
            get { return Internal.DisciplinaNome; }
            set { }
        }
        
        public string Nota
        {
            get
            {
                // Null, empty and "0" all show as "--". For example "0" gives "--", while "14" is
                // returned as is.
                if (string.IsNullOrEmpty(Internal.Nota) || Internal.Nota == "0")
                    return "--";
                return Internal.Nota;
            }
            set { }
        }

        public string Observacao
        {
            get { return Internal.Observacao; }
            set { }
        }

        public int FaltasJustificadas
        {
            get { return Internal.FaltasJustificadas; }
            set { }
        }

        public int FaltasInjustificadas
        {
            get { return Internal.FaltasInjustificadas; }
            set { }
        }

        public string Periodo
        {
            // The period name and ID are read through the related Periodo object.
            get { return Internal.Periodo.Nome; }
            set { }
        }


        public long PeriodoID
        {
            get { return Internal.Periodo.ID; }
            set { }
        }


        public long DisciplinaID
        {
            // DisciplinaID comes from the stored foreign key refDisciplina, not from a loaded
            // discipline object.
            get { return Internal.refDisciplina; }
            set { }
        }
    }
}
