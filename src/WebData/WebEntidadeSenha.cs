/*
 * Web entry points for user credentials: changing a PIN, logging in, and fetching a request token.
 * ChangePin stores a SHA-256 hash of the new PIN using the user's salt, creating a salt when none
 * exists. Login looks the user up by code and checks the PIN. It then requires an operator,
 * switches the security context to that operator to test the web login permission, and switches
 * back on both the success and the refusal path. GetRequestToken only unwraps the token from
 * SecurityController.
 */
using System;
using System.Xml.Serialization;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Utils;
using QuabeLor.Business.Senhas;
using WebData.Bases;
using SecurityNS;
using WebData.SIGE.PT;
using WebData.SIGE.PT.DataObjects;

namespace WebData
{
    public class WebEntidadeSenha : WebBase
    {
        public WebEntidadeSenha()
            : base()
        {
        }

        public bool ChangePin(Int64 user_id, string novapassword)
        {
            Utilizador u = Utilizador.GetByID(Sige3AppBase.Database, user_id);
            if (u == null || string.IsNullOrEmpty(novapassword) == true)
                return false;

            // Users without a salt get one here, which moves them from plain comparison to hashed
            // comparison in Login.
            if (string.IsNullOrEmpty(u.Salt) == true)
                u.Salt = Validacao.GenerateSalt();

            u.Pin = Validacao.CalculateSha256(novapassword, u.Salt);

            return u.Update();
        }

        public WebData.Bases.WebResult<Int64> Login(string login, string password)
        {
            Utilizador u = Utilizador.GetByCodigo(login);

            if (u == null)
                return WebData.Bases.WebResult<Int64>.NewErro("Inválido");

            // A user without a salt is compared against the stored Pin directly. With a salt, the
            // password is hashed with it first, and a null password fails.
            bool pinCorreto = string.IsNullOrEmpty(u.Salt)
                ? u.Pin == password
                : password != null && u.Pin == Validacao.CalculateSha256(password, u.Salt);

            if (pinCorreto == false)
                return WebData.Bases.WebResult<Int64>.NewErro("Pin errado.");

            if (u.IsOperador() == false || u.Operador == null)
                return WebData.Bases.WebResult<Int64>.NewErro("Inválido");

            // CheckSecurity runs under the operator set here, so VoltarAOperadorPorDefeito must
            // run on every path that follows.
            Securities.AlterarOperador(u.Operador);


            if (Sige3AppBase.Instance.CheckSecurity(QuabeLor.Types.Enums.ActionType.Login, Securities.Sistema.Aplicacoes.AppWeb.ActionName).Ok == false)
            {
                Securities.VoltarAOperadorPorDefeito();
                return WebData.Bases.WebResult<Int64>.NewErro("Acesso Recusado");
            }

            Securities.VoltarAOperadorPorDefeito();

            return WebData.Bases.WebResult<Int64>.NewOk(u.ID);

        }

        public String GetRequestToken(Int64 UID)
        {
            RequestTokenResponse r = WebData.SIGE.PT.SecurityController.GetRequestToken(UID);

            // Returns an empty string when no token response is produced.
            if (r == null)
                return "";

            return r.Token;
        }
    }
}
