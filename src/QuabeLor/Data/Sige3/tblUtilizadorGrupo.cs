/*
 * A DataObject record of a Nome and a UtilizadorGrupoTipos Tipo, which holds the member numbered 0
 * until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblUtilizadorGrupo : DataObject
    {
        public tblUtilizadorGrupo()
        {
        }

        public tblUtilizadorGrupo(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public QuabeLor.Business.Utilizadores.Grupos.UtilizadorGrupoTipos Tipo { get; set; }
    }
}
