using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Produtos.Categorias
{
    public enum ProdutoPrecoCategoriaTipos
    {
        UtilizadorClasse = 0,
        TabelaPreco = 1
    }

    /// <summary>
    /// A price table that a point of sale sells with.
    /// </summary>
    public class TabelaPreco : tblTabelaPreco
    {
        public TabelaPreco()
        {
        }

        public TabelaPreco(Database db)
            : base(db)
        {
        }

        public static TabelaPreco GetByID(long id)
        {
            return Obter<TabelaPreco>(Sige3AppBase.Database, id);
        }
    }

    /// <summary>
    /// A product's price for a user class or a price table, with its fine price.
    /// </summary>
    public class ProdutoPrecoCategoria : tblProdutoPrecoCategoria
    {
        public ProdutoPrecoCategoria()
        {
        }

        public ProdutoPrecoCategoria(Database db)
            : base(db)
        {
        }
    }

    public class ProdutoPrecoCategoriaList : DataList<ProdutoPrecoCategoria>
    {
        public ProdutoPrecoCategoriaList()
        {
        }

        public ProdutoPrecoCategoriaList(Database db)
            : base(db)
        {
        }

        public static ProdutoPrecoCategoriaList GetByProduto(Produto produto)
        {
            ProdutoPrecoCategoriaList lst = new ProdutoPrecoCategoriaList(Sige3AppBase.Database);
            lst.Select("refProduto = @p0 ORDER BY ID", produto == null ? 0 : produto.ID);
            return lst;
        }
    }
}
