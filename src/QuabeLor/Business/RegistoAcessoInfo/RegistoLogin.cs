using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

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
            new RegistoLogin(Sige3AppBase.Database) { Login = login, Tipo = tipo, Aplicacao = aplicacao, Sucesso = sucesso, Data = Sige3AppBase.Now }.Insert();
        }
    }
}
