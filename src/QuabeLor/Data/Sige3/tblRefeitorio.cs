/*
 * A DataObject record with one Nome text, null until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblRefeitorio : DataObject
    {
        public tblRefeitorio()
        {
        }

        public tblRefeitorio(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
    }
}
