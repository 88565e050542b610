// Stand-in for the university user service (a sign-in service), which cannot be reached from
// here: it answers from the ua accounts of the stand-ins' accounts file (Contas.cs).
using System.Web.Services;
using System.Web.Services.Protocols;

namespace QuabeLor.UA
{
    [WebServiceBinding(Name = "UUExtSoap", Namespace = "http://tempuri.org/")]
    public class UUExt : SoapHttpClientProtocol
    {
        /// <summary>
        /// The account's user, null when the login or password is wrong.
        /// </summary>
        public Utilizador validarUtilizador(string login, string password)
        {
            string id = Stubs.Contas.Autenticar("ua", login, password);
            return id == null ? null : new Utilizador { IUPI = long.Parse(id) };
        }
    }

    public class Utilizador
    {
        public long IUPI { get; set; }
    }
}
