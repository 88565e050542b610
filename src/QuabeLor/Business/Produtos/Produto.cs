/*
 * Models products and works out their prices. A ProdutoBusiness wraps one Produto and picks a
 * price that includes VAT. It tries a user-class category price first, then a price-table category
 * price, then the product's own Preco grossed up by TaxaIva. ProdutoList loads all products or
 * those of one ProdutoTipos value.
 */
using System;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Produtos
{
    public enum ProdutoTipos
    {
        Produto = 0,
        Refeicao = 1,
        Takeaway = 2
    }

    /// <summary>
    /// A product; Preco is without VAT, TaxaIva a percentage, PlanosAtivos the account types
    /// (numbers, comma separated) that may pay for it, empty for all.
    /// </summary>
    public class Produto : tblProduto
    {
        public Produto()
        {
        }

        public Produto(Database db)
            : base(db)
        {
        }

        public static Produto GetByID(long id)
        {
            return Obter<Produto>(Sige3AppBase.Database, id);
        }

        public bool GetPlanoAtivo(ContaTipos tipo)
        {
            if (string.IsNullOrEmpty(PlanosAtivos)) return true;
            // The enum's number must equal one comma-separated item exactly. For example, "1,3"
            // accepts type 3, but "1, 3" does not, because the second item is " 3".
            return Array.IndexOf(PlanosAtivos.Split(','), ((int)tipo).ToString()) >= 0;
        }

        public ProdutoBusiness GetBusiness()
        {
            return new ProdutoBusiness(this);
        }
    }

    /// <summary>
    /// The product's pricing rules.
    /// </summary>
    public class ProdutoBusiness
    {
        private readonly Produto _Produto;

        public ProdutoBusiness(Produto produto)
        {
            _Produto = produto;
        }

        /// <summary>
        /// The product's price with VAT: the class's price when the product has one for that user
        /// class, else the price table's, else its own.
        /// </summary>
        public PrecoProduto GetPrecoProduto(QuabeLor.Business.Produtos.Categorias.TabelaPreco tabela, Utilizador utilizador, long refUtilizadorClasse)
        {
            // The product's categories are loaded again on every call, since nothing is kept
            // between calls.
            QuabeLor.Business.Produtos.Categorias.ProdutoPrecoCategoriaList categorias = QuabeLor.Business.Produtos.Categorias.ProdutoPrecoCategoriaList.GetByProduto(_Produto);
            // A class match is only tried when refUtilizadorClasse is nonzero, and a table match
            // only when tabela is given. When both exist, the class match wins.
            QuabeLor.Business.Produtos.Categorias.ProdutoPrecoCategoria c =
                categorias.Find(p => p.Tipo == QuabeLor.Business.Produtos.Categorias.ProdutoPrecoCategoriaTipos.UtilizadorClasse && refUtilizadorClasse != 0 && p.refUtilizadorClasse == refUtilizadorClasse)
                ?? categorias.Find(p => p.Tipo == QuabeLor.Business.Produtos.Categorias.ProdutoPrecoCategoriaTipos.TabelaPreco && tabela != null && p.refTabelaPreco == tabela.ID);
            // A category's Preco is used as is, already including VAT. The fallback rounds to two
            // places, so Preco 10 with TaxaIva 23 gives 10 × 1.23 = 12.30.
            return new PrecoProduto { TotalComIVa = c != null ? c.Preco : Math.Round(_Produto.Preco * (1 + _Produto.TaxaIva / 100), 2) };
        }
    }

    public class PrecoProduto
    {
        private decimal _TotalComIVa;

        public decimal TotalComIVa
        {
            get { return _TotalComIVa; }
            set { _TotalComIVa = value; }
        }
    }

    public class ProdutoList : DataList<Produto>
    {
        public ProdutoList()
        {
        }

        public ProdutoList(Database db)
            : base(db)
        {
        }

        public static ProdutoList GetAll()
        {
            ProdutoList lst = new ProdutoList(Sige3AppBase.Database);
            lst.SelectAll();
            return lst;
        }

        public static ProdutoList SelectByTipo(Database db, ProdutoTipos tipo)
        {
            ProdutoList lst = new ProdutoList(db);
            lst.Select("Tipo = @p0", tipo);
            return lst;
        }
    }
}
