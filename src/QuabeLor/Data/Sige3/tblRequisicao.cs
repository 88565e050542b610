/*
 * A DataObject record of a Nome, a refProduto number and an int DiasDePreparacao, 0 until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblRequisicao : DataObject
    {
        public tblRequisicao()
        {
        }

        public tblRequisicao(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public long refProduto { get; set; }
        public int DiasDePreparacao { get; set; }
    }
}
