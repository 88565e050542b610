/*
 * Places a menu on a meal agenda entry through refMenu and refRefeicaoAgenda, with a PreVenda
 * flag.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMenuAgenda : DataObject
    {
        public tblMenuAgenda()
        {
        }

        public tblMenuAgenda(Database db)
            : base(db)
        {
        }

        public long refMenu { get; set; }
        public long refRefeicaoAgenda { get; set; }
        public bool PreVenda { get; set; }
    }
}
