/*
 * One document line: refDocumento and refProduto keys, a Descricao, a double Quant, and decimal
 * PrecoUnitario and TaxaIva, so quantity is floating point while money is decimal.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblDocumentoLinha : DataObject
    {
        public tblDocumentoLinha()
        {
        }

        public tblDocumentoLinha(Database db)
            : base(db)
        {
        }

        public long refDocumento { get; set; }
        public long refProduto { get; set; }
        public string Descricao { get; set; }
        public double Quant { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal TaxaIva { get; set; }
    }
}
