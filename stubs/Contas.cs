// Accounts that the sign-in stand-ins answer from: the file named by the WEBDATA_CONTAS
// environment variable, one account a line, "service;login;password;id" (service ldap, ua or ucpa).
using System;
using System.IO;

namespace Stubs
{
    public static class Contas
    {
        /// <summary>
        /// The id of the service's account with this login and password, null when there is none.
        /// </summary>
        public static string Autenticar(string servico, string login, string password)
        {
            string ficheiro = Environment.GetEnvironmentVariable("WEBDATA_CONTAS");
            if (string.IsNullOrEmpty(ficheiro) || !File.Exists(ficheiro)) return null;
            foreach (string linha in File.ReadAllLines(ficheiro))
            {
                string[] c = linha.Split(';');
                if (c.Length == 4 && c[0] == servico && c[1] == login && c[2] == password) return c[3];
            }
            return null;
        }
    }
}
