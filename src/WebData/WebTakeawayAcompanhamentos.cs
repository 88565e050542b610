/*
 * Supplies takeaway side items for the web, each with a name, weight, id and a price worked out
 * for one user. The list loads every side item, then asks the product business layer for each
 * product's price for that user and the user's class reference, and keeps the total including VAT.
 * Paging works the same way as in the other web lists.
 */
using QuabeLor.Business.Produtos;

namespace WebData
{
    using System.Collections.Generic;

    #region WebTakeawayAcompanhamentosList
    /// <summary>
    /// Plain data holder for one side item, filled by WebTakeawayAcompanhamentosList.
    /// </summary>
    public class WebTakeawayAcompanhamentos : WebBase
    {
        private int _peso;
        private string _nome;
        private long _ID;
        private decimal _Preco;

        public WebTakeawayAcompanhamentos()
        {
        }

        public int Peso
        {
            get { return _peso; }
            set { _peso = value; }
        }
        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public decimal Preco
        {
            get { return _Preco; }
            set { _Preco = value; }
        }
    }
    public class WebTakeawayAcompanhamentosList : WebListBase<WebTakeawayAcompanhamentos>
    {
        public WebTakeawayAcompanhamentosList()
        {
        }
        /// <summary>
        /// A user id of 0, or one that matches no user, leaves the list empty. Otherwise every side
        /// item is added, because SelectAll does not filter by user.
        /// </summary>
        public void SelectTodos(long UtilizadorID)
        {
            if (UtilizadorID == 0)
                return;
            QuabeLor.Business.Utilizadores.Utilizador ut = QuabeLor.Business.Utilizadores.Utilizador.GetByID(UtilizadorID);
            if (ut == null)
                return;
            WebTakeawayAcompanhamentos oAcompanhamento;
            QuabeLor.Business.Takeaways.TakeawayAcompanhamentoList oList = new QuabeLor.Business.Takeaways.TakeawayAcompanhamentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            oList.SelectAll();
            for (int i = 0; i < oList.Count; i++)
            {
                oAcompanhamento = new WebTakeawayAcompanhamentos();
                oAcompanhamento.Nome = oList[i].ProdutoNome;
                oAcompanhamento.Peso = oList[i].Peso;
                oAcompanhamento.ID = oList[i].ID;
                // Only the price depends on the user: GetPrecoProduto receives the user and the
                // user's class reference, and TotalComIVa is kept.
                oAcompanhamento.Preco = oList[i].Produto.GetBusiness().GetPrecoProduto(null, ut, ut != null ? ut.refUtilizadorClasse : 0).TotalComIVa;
                this.Add(oAcompanhamento);
            }
        }
        /// <summary>
        /// Builds a new list holding one page of items and carries over NumerodePaginas.
        /// </summary>
        public override object GetPage(int PageNumber)
        {
            WebTakeawayAcompanhamentosList mvList = new WebTakeawayAcompanhamentosList();
            mvList.NumerodePaginas = this.NumerodePaginas;
            mvList.AddRange(GetPage(this, PageNumber));
            return mvList;
        }
    }
    #endregion
}
