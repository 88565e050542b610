/*
 * One movement row for a product at a refArmazem key: a ProdutoIOTipo Tipo, a double Quant, a
 * decimal PrecoUnitario, a Descricao and a Data.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblProdutoIO : DataObject
    {
        public tblProdutoIO()
        {
        }

        public tblProdutoIO(Database db)
            : base(db)
        {
        }

        public long refProduto { get; set; }
        public long refArmazem { get; set; }
        public QuabeLor.Business.Produtos.IOs.ProdutoIOTipo Tipo { get; set; }
        public double Quant { get; set; }
        public decimal PrecoUnitario { get; set; }
        public string Descricao { get; set; }
        public DateTime Data { get; set; }
    }
}
