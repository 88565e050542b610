using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Config.Operadores
{
    /// <summary>
    /// An operator of the back office, with the actions it is allowed.
    /// </summary>
    public class Operador : tblOperador
    {
        public Operador()
        {
        }

        public Operador(Database db)
            : base(db)
        {
        }
    }
}
