/*
 * Price row for refProduto with a ProdutoPrecoCategoriaTipos Tipo, refUtilizadorClasse and
 * refTabelaPreco keys, a decimal Preco, and a separate decimal PrecoMulta next to a MultaActiva
 * flag.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblProdutoPrecoCategoria : DataObject
    {
        public tblProdutoPrecoCategoria()
        {
        }

        public tblProdutoPrecoCategoria(Database db)
            : base(db)
        {
        }

        public long refProduto { get; set; }
        public QuabeLor.Business.Produtos.Categorias.ProdutoPrecoCategoriaTipos Tipo { get; set; }
        public long refUtilizadorClasse { get; set; }
        public long refTabelaPreco { get; set; }
        public decimal Preco { get; set; }
        public decimal PrecoMulta { get; set; }
        public bool MultaActiva { get; set; }
    }
}
