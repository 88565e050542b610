// Stand-in for the university user service (a sign-in service), which cannot be reached from here.
using System;
using System.Web.Services.Protocols;

namespace QuabeLor.UA
{
    public class UUExt : SoapHttpClientProtocol
    {
        public Utilizador validarUtilizador(string login, string password)
        {
            throw new NotImplementedException();
        }
    }

    public class Utilizador
    {
        public long IUPI { get; set; }
    }
}
