/*
 * A DataObject record with one Nome text, null until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTipoFalta : DataObject
    {
        public tblTipoFalta()
        {
        }

        public tblTipoFalta(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
    }
}
