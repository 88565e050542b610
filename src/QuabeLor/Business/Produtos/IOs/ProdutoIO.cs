using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Produtos.IOs
{
    public enum ProdutoIOTipo
    {
        Entrada = 0,
        EntradaInventario = 1,
        Saida = 2,
        SaidaConsumo = 3
    }

    /// <summary>
    /// A stock movement of a product in a warehouse; entries are positive, exits negative.
    /// </summary>
    public class ProdutoIO : tblProdutoIO
    {
        public ProdutoIO()
        {
        }

        public ProdutoIO(Database db)
            : base(db)
        {
        }

        public Produto Produto
        {
            get { return Obter<Produto>(Database, refProduto); }
            set { refProduto = value == null ? 0 : value.ID; }
        }
    }
}
