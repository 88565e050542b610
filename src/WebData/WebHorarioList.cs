/*
 * Fills a list of WebHorario wrappers from one user's timetable, sorted by day of week, and
 * returns pages of it as new lists.
 */
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Horarios;
using QuabeLor.Sige3.Business;

namespace WebData
{
    public class WebHorarioList : WebListBase<WebData.Horarios.WebHorario>
    {
        

        public override object GetPage(int PageNumber)
        {
           
            WebHorarioList l1 = new WebHorarioList();
            l1.NumerodePaginas = this.NumerodePaginas;
            // The page copy keeps NumerodePaginas, so a caller holding one page still knows the
            // page count.
            l1.AddRange(GetPage(this, PageNumber));
            return l1;         
            
        }

        public void SelectByUtilizadorID(long UtilizadorID)
        {
            Utilizador utilizador = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            // An unknown user ID leaves the list as it was.
            if (utilizador != null)
            {
                HorarioList l = utilizador.GetHorario();
                l.Sort("DiaDaSemana");
                this.Fill(l);
            }
        }
    }
}
