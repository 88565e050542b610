/*
 * Loads social support brackets by ID through the shared Obter lookup, and builds new ones either
 * unbound or tied to a database.
 */
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Escaloes
{
    /// <summary>
    /// A social support bracket.
    /// </summary>
    public class dbEscalao : tbldbEscalao
    {
        public dbEscalao()
        {
        }

        public dbEscalao(Database db)
            : base(db)
        {
        }

        public static dbEscalao GetByID(Database db, long id)
        {
            return Obter<dbEscalao>(db, id);
        }
    }
}
