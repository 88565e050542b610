/*
 * A DataObject record pairing a refTurma number with a refUtilizador number, both 0 until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTurmaUtilizador : DataObject
    {
        public tblTurmaUtilizador()
        {
        }

        public tblTurmaUtilizador(Database db)
            : base(db)
        {
        }

        public long refTurma { get; set; }
        public long refUtilizador { get; set; }
    }
}
