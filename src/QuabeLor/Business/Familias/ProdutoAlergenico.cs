using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Familias
{
    /// <summary>
    /// Whether an allergen is in a product.
    /// </summary>
    public enum AlergenicoTipos
    {
        Ausente = 0,
        Presente = 1,
        Vestigios = 2
    }

    /// <summary>
    /// A product's allergens: Cat1 to Cat14 are the fourteen allergen categories, each an
    /// AlergenicoTipos value.
    /// </summary>
    public class ProdutoAlergenico : tblProdutoAlergenico
    {
        public ProdutoAlergenico()
        {
        }

        public ProdutoAlergenico(Database db)
            : base(db)
        {
        }

        public static ProdutoAlergenico GetByProduto(long produtoID)
        {
            ProdutoAlergenicoList lst = new ProdutoAlergenicoList(Sige3AppBase.Database);
            lst.SelectByProduto(produtoID);
            return lst.Count > 0 ? lst[0] : null;
        }
    }

    public class ProdutoAlergenicoList : DataList<ProdutoAlergenico>
    {
        public ProdutoAlergenicoList()
        {
        }

        public ProdutoAlergenicoList(Database db)
            : base(db)
        {
        }

        public void SelectByProduto(long produtoID)
        {
            Select("refProduto = @p0", produtoID);
        }
    }
}
