/*
 * Data object with a single Nome field; one constructor passes a Database to DataObject.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblAnoEscolaridade : DataObject
    {
        public tblAnoEscolaridade()
        {
        }

        public tblAnoEscolaridade(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
    }
}
