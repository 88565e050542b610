/*
 * A DataObject record holding a Nome text and a long refPlano, 0 until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblSectorEquitrac : DataObject
    {
        public tblSectorEquitrac()
        {
        }

        public tblSectorEquitrac(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public long refPlano { get; set; }
    }
}
