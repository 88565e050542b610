/*
 * A DataObject record of a Nome with refDirectorTurma and refAnoEscolaridade numbers, 0 until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTurma : DataObject
    {
        public tblTurma()
        {
        }

        public tblTurma(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public long refDirectorTurma { get; set; }
        public long refAnoEscolaridade { get; set; }
    }
}
