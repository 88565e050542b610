/*
 * Product row: Nome, a ProdutoTipos Tipo, decimal Preco and TaxaIva, and PlanosAtivos held as one
 * string rather than a list of keys.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblProduto : DataObject
    {
        public tblProduto()
        {
        }

        public tblProduto(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public QuabeLor.Business.Produtos.ProdutoTipos Tipo { get; set; }
        public decimal Preco { get; set; }
        public decimal TaxaIva { get; set; }
        public string PlanosAtivos { get; set; }
    }
}
