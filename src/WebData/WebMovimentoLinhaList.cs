using System.Collections.Generic;

namespace WebData
{
    public class WebMovimentoLinhaList : WebListBase<WebMovimentoLinha>
    {
        #region WebListBase<WebMovimentoLinha> Members

        /// <summary>
        /// Retorna uma nova lista somente com a página que foi solicitada.
        /// </summary>
        /// <param name="PageNumber">Número da página.</param>
        /// <returns>Nova lista.</returns>
        public override object GetPage(int PageNumber)
        {
            // Returns a new list holding only the requested page and keeping the source page
            // count, so the page can be sent on its own.
            WebMovimentoLinhaList PageList = new WebMovimentoLinhaList();

            //Este valor vai ser fixo, para já os ficheiro app não enviam o numerodepaginas
            PageList.NumerodePaginas = NumerodePaginas;

            PageList.AddRange(WebListBase<WebMovimentoLinha>.GetPage(this, PageNumber));

            return PageList;
        }

        #endregion //WebListBase<WebMovimentoLinha> Members
    }

    
}
