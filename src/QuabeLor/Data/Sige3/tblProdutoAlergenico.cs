/*
 * Fourteen int fields, Cat1 to Cat14, attached to one product through refProduto; the class gives
 * them no names beyond their numbers.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblProdutoAlergenico : DataObject
    {
        public tblProdutoAlergenico()
        {
        }

        public tblProdutoAlergenico(Database db)
            : base(db)
        {
        }

        public long refProduto { get; set; }
        /// <summary>
        /// Each CatN is a plain int with no range check in this class, so any value, negatives
        /// included, can be stored.
        /// </summary>
        public int Cat1 { get; set; }
        public int Cat2 { get; set; }
        public int Cat3 { get; set; }
        public int Cat4 { get; set; }
        public int Cat5 { get; set; }
        public int Cat6 { get; set; }
        public int Cat7 { get; set; }
        public int Cat8 { get; set; }
        public int Cat9 { get; set; }
        public int Cat10 { get; set; }
        public int Cat11 { get; set; }
        public int Cat12 { get; set; }
        public int Cat13 { get; set; }
        public int Cat14 { get; set; }
    }
}
