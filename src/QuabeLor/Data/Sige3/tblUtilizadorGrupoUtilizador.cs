/*
 * A DataObject record pairing a refUtilizador number with a refUtilizadorGrupo number; both stay 0
 * until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblUtilizadorGrupoUtilizador : DataObject
    {
        public tblUtilizadorGrupoUtilizador()
        {
        }

        public tblUtilizadorGrupoUtilizador(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refUtilizadorGrupo { get; set; }
    }
}
