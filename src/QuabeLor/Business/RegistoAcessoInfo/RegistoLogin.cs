using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.RegistoAcessoInfo
{
    /// <summary>
    /// One login attempt: who, by which means, in which application, and whether it succeeded.
    /// </summary>
    public class RegistoLogin : tblRegistoLogin
    {
        public RegistoLogin()
        {
        }

        public RegistoLogin(Database db)
            : base(db)
        {
        }

        public static void Add(string login, string tipo, string aplicacao, bool sucesso)
        {
            throw new NotImplementedException();
        }
    }
}
