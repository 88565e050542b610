/*
 * List of WebSenha items filled from a user's SenhaCustom rows. Its paging returns a new
 * WebSenhaList holding one page.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Senhas;

namespace WebData
{
	public class WebSenhaList : WebListBase<WebSenha>
	{
        public WebSenhaList()
			: base()
		{
		}

        public void SelectByUtilizadorID(Int64 userid)
        {
            SenhaCustomList lst = new SenhaCustomList(Sige3AppBase.Database);

            lst.SelectRowByUtilizador(userid);

            this.Fill(lst);
        }

        public override Object GetPage(int PageNumber)
        {
            //this is used so we can serialize it via XML
            WebSenhaList temp = new WebSenhaList();

            // The page copy keeps NumerodePaginas, so the total page count travels with the single
            // page that is returned.
            temp.NumerodePaginas = this.NumerodePaginas;
            temp.AddRange(WebListBase<WebSenha>.GetPage(this, PageNumber));

            return temp;
        }
    }
}
