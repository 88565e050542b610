/*
 * Builds the list of account movements for a user and serves it in pages.
 */
using QuabeLor.Business.Bonificacoes;
using QuabeLor.Data.Sige3;
using System.Collections.Generic;

namespace WebData
{
    public class WebBonificacaoContaCorrenteList : WebListBase<WebBonificacaoContaCorrente>
    {
        public void SelectByUtilizador(long UserID)
        {
            BonificacaoContaCorrenteList bonificacaos = new BonificacaoContaCorrenteList();
            bonificacaos.GetByUtilizador(UserID);
            // CalculaSaldo runs on the whole loaded list before wrapping, and the loop walks it
            // backwards, so the web list holds the items in reverse order; results are appended to
            // whatever the list already holds.
            bonificacaos.CalculaSaldo();
            for (int i = bonificacaos.Count - 1; i >= 0; i--)
            {
                WebBonificacaoContaCorrente WebP = new WebBonificacaoContaCorrente();
                WebP.Internal = bonificacaos[i];
                this.Add(WebP);
            }
        }
        public override object GetPage(int PageNumber)
        {
            WebBonificacaoContaCorrenteList lista = new WebBonificacaoContaCorrenteList();
            lista.NumerodePaginas = NumerodePaginas;
            lista.AddRange(GetPage(this, PageNumber));
            return lista;
        }
    }
}
