// Stand-in for the LDAP directory (a sign-in service), which cannot be reached from here: it
// answers from the ldap accounts of the stand-ins' accounts file (Contas.cs); Dados is the
// account's number.
namespace QuabeLor.WebServices
{
    public class LDAP
    {
        public static QuabeLor.Result IsAuthenticated(string login, string password)
        {
            string id = Stubs.Contas.Autenticar("ldap", login, password);
            if (id == null) return QuabeLor.Result.Error("Credenciais inválidas.");
            return QuabeLor.Result.NewOk(long.Parse(id));
        }
    }
}
