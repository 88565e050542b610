// Stand-in for the LDAP directory (a sign-in service), which cannot be reached from here.
using System;

namespace QuabeLor.WebServices
{
    public class LDAP
    {
        public static QuabeLor.Result IsAuthenticated(string login, string password)
        {
            throw new NotImplementedException();
        }
    }
}
