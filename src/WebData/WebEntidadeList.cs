/*
 * Loads every entity from the database into a list of WebEntidade wrappers and serves it page by
 * page. Separately, it returns the school's display name.
 */
using QuabeLor.Business.Config;
using QuabeLor.Business.Entidades;
using QuabeLor.Sige3.Business;


namespace WebData
{
    public class WebEntidadeList : WebListBase<WebEntidade>
    {
        public override void SelectAll()
        {
            var l = new EntidadeList(Sige3AppBase.Database);
            l.SelectAll();
            Fill(l);
        }

        public override object GetPage(int PageNumber)
        {
            return GetPage<WebEntidadeList>(PageNumber);
        }

        public string SelectEscola()
        {
            // SelectEscola reads the school record directly and leaves the list's contents
            // untouched.
            Escola escola = Escola.Get();
            return escola.DisplayName;
        }
    }
}
