using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Web
{
    /// <summary>
    /// A failed portal login: from which IP, with which card, and until when it blocks.
    /// </summary>
    public class AcessoPortalInvalido : tblAcessoPortalInvalido
    {
        public AcessoPortalInvalido()
        {
        }

        public AcessoPortalInvalido(Database db)
            : base(db)
        {
        }

        public static void Registar(string ip, string cartao, string pass, DateTime dataLimite)
        {
            new AcessoPortalInvalido(Sige3AppBase.Database) { IP = ip, Cartao = cartao, Pass = pass, Data = Sige3AppBase.Now, DataLimite = dataLimite }.Insert();
        }
    }
}
