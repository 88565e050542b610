/*
 * Exposes a third party and its current account to web callers and handles pin login.
 * WebContaTerceiro is a read-only view over a Plano. WebTerceiro wraps a Terceiro, creating a
 * blank one on first read when none is set, and builds Conta and Dependentes on demand, caching
 * each after the first read. LoginCliente either delegates to LDAP or checks the pin of the single
 * third party with the given code. Both ChangePin and the login path store pins as salted SHA-256
 * hashes.
 */
using System;
using System.Linq;
using QuabeLor.Data;
using QuabeLor.Sige3.Business;
using QuabeLor.Business;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.Planos;
using System.Xml.Serialization;

namespace WebData
{
    /// <summary>
    /// The setters on Saldo, Nome and TipoAsInt discard their values; all three read the wrapped
    /// Plano, which must be set first.
    /// </summary>
    public class WebContaTerceiro : WebBase
    {
        public WebContaTerceiro()
        { }

        [XmlIgnore]
        public Plano Internal
        {
            get { return (Plano)base.Internal; }
            set { base.Internal = value; }
        }

        public decimal Saldo
        {
            get { return Internal.Saldo; }
            set { }
        }

        public string Nome
        {
            get { return Internal.Nome; }
            set { }
        }

        public int TipoAsInt
        {
            get { return Internal.TipoAsInt; }
            set { }
        }

        /// <summary>
        /// Retorna uma conta corrente para o terceiro com o id TerceiroID
        /// </summary>
        /// <param name="TerceiroID">id do terceiro</param>
        /// <returns>Retorna um objecto WebContaTerceiro</returns>
        public WebContaTerceiro SelectByTerceiroID(long TerceiroID)
        {
            // Returns a new object rather than filling this one, or null when no third party has
            // that id.
            Terceiro vterc = Terceiro.GetByID(Sige3AppBase.Database, TerceiroID);
            if (vterc == null)
                return null;

            return new WebContaTerceiro() { Internal = vterc.Conta };
        }
    }

    public class WebTerceiro : WebBase
    {
        public WebTerceiro()
        { }

        [XmlIgnore]
        public Terceiro Internal
        {
            get
            {
                // When nothing is wrapped, a new empty Terceiro bound to the application database
                // is created, so the properties below can be read on a fresh instance.
                if (base.Internal == null) base.Internal = new Terceiro(Sige3AppBase.Database);
                return (Terceiro)base.Internal;
            }
            set { base.Internal = value; }
        }

        #region Conta

        private WebContaTerceiro _conta;

        public WebContaTerceiro Conta
        {
            get { return GetContaTerceiro(); }
            set { _conta = value; }
        }

        private WebContaTerceiro GetContaTerceiro()
        {
            // Cached after the first call, so later changes to Internal do not reach it; assigning
            // Conta replaces the cache.
            if (_conta != null)
                return _conta;

            _conta = new WebContaTerceiro();
            if (Internal == null)
                return _conta;

            _conta.Internal = Internal.Conta;

            return _conta;
        }

        #endregion

        #region Dependentes

        WebUtilizadorList _dependentes;

        public WebUtilizadorList Dependentes
        {
            get
            { return GetDependentes(); }
            set { _dependentes = value; }
        }

        private WebUtilizadorList GetDependentes()
        {
            if (Internal == null)
                return _dependentes;
            if (_dependentes != null)
                return _dependentes;

            // Built once from Internal.Dependentes and reused until Dependentes is assigned.
            _dependentes = new WebUtilizadorList();
            _dependentes.Fill(Internal.Dependentes);

            return _dependentes;
        }

        #endregion

        /// <summary>
        /// Verifica se o cartão é válido respectivamente à password
        /// </summary>
        /// <param name="codigo">Código do cliente</param>
        /// <param name="pass">A Password do cliente</param>
        /// <returns>Retorna o tipo WebResult do objeto que poderá ser encontrado através do método .Dados</returns>
        public WebData.Bases.WebResult<long> LoginCliente(string codigo, string pass)
        {
            // Verificar se está por LDAP
            if (MioApplication.Params.LDAPUsa)
            {
                // With LDAP enabled, the stored pin is not consulted; the Dados of the LDAP result
                // is used as the code to look up the third party.
                QuabeLor.Result vr = QuabeLor.WebServices.LDAP.IsAuthenticated(codigo, pass);
                if (vr.Ok)
                {
                    Terceiro ente = Terceiro.GetByCodigo(vr.Dados.ToString());
                    if (ente == null)
                        return Bases.WebResult<long>.NewErro("Inválido");

                    return Bases.WebResult<long>.NewOk(ente.ID);
                }
                return Bases.WebResult<long>.NewErro("Inválido");
            }
            else
            {
                // Exactly one third party must have this code; finding none or several gives the
                // same error.
                TerceiroList ents = new TerceiroList(Sige3AppBase.Database);
                ents.SelectByCodigo(codigo);

                if (ents.Count == 0)
                    return Bases.WebResult<long>.NewErro("Inválido");

                if (ents.Count > 1)
                    return Bases.WebResult<long>.NewErro("Inválido");

                if (ents[0].Pin == "-1" && pass == "1234")
                {
                    return Bases.WebResult<long>.NewOkWithMessage(ents[0].ID, "substituir");
                }

                else if (ents[0].Pin == pass && (String.IsNullOrEmpty(ents[0].Salt) || !PinGuardadoEmHash(ents[0].Pin, ents[0].Salt)))
                {
                    // Reached when the stored pin equals the typed pass and either there is no
                    // salt or the stored value is not hash-length. The pin gets a salt if it needs
                    // one, is replaced by its salted hash and is saved, so later logins take the
                    // hash branch.
                    if (String.IsNullOrEmpty(ents[0].Salt))
                        ents[0].Salt = QuabeLor.Utils.Validacao.GenerateSalt();
                    ents[0].DataAlteracaoPin = Sige3AppBase.Now;
                    ents[0].Pin = QuabeLor.Utils.Validacao.CalculateSha256(pass, ents[0].Salt);
                    ents[0].Update();

                    return Bases.WebResult<long>.NewOk(ents[0].ID);
                }
                else if (ents[0].Pin == QuabeLor.Utils.Validacao.CalculateSha256(pass, ents[0].Salt))
                {
                    // Usual case: the stored value equals the hash of pass with the stored salt.
                    return Bases.WebResult<long>.NewOk(ents[0].ID);
                }
                else
                {
                    return Bases.WebResult<long>.NewErro("Inválido");
                }

            }
        }

        /// <summary>
        /// Treats a stored pin as hashed when its length equals that of a hash computed with the
        /// same salt; the content itself is not inspected.
        /// </summary>
        internal static bool PinGuardadoEmHash(string pinGuardado, string salt)
        {
            return pinGuardado != null && pinGuardado.Length == QuabeLor.Utils.Validacao.CalculateSha256(String.Empty, salt).Length;
        }

        public string Morada
        {
            // Reading returns the composed full address, but writing sets only the Morada field,
            // so the text read back can differ from the text written.
            get { return Internal.GetMoradaCompleta(); }
            set { Internal.Morada = value; }
        }

        public string NIF
        {
            get { return Internal.NIF; }
            set { Internal.NIF = value; }
        }

        public string Email
        {
            get { return Internal.email; }
            set { Internal.email = value; }
        }

        public bool ReceberFacturasEmail
        {
            get { return Internal.ReceberFacturasEmail; }
            set { Internal.ReceberFacturasEmail = value; }
        }

        public string Nome
        {
            get { return Internal.Nome; }
            set { Internal.Nome = value; }
        }

        public long ID
        {
            get { return Internal.TerceiroID; }
            set { Internal.TerceiroID = value; }
        }

        public bool SetEmailEnviar(long TerceiroID, string email, bool enviar)
        {
            // Loads the record, replaces both the email and the invoice-by-email flag, and returns
            // Update's result; returns false when the id is unknown.
            Terceiro terceiro = Terceiro.GetByID(Sige3AppBase.Database, TerceiroID);

            if (terceiro == null)
                return false;

            terceiro.email = email;
            terceiro.ReceberFacturasEmail = enviar;

            return terceiro.Update();
        }

        public bool ChangePin(long TerceiroID, string pin)
        {
            // Keeps an existing salt and creates one only when it is missing; the pin is stored as
            // its salted hash rather than as entered.
            Terceiro terceiro = new Terceiro(Sige3AppBase.Database);

            if (!terceiro.Select(TerceiroID))
                return false;

            if (String.IsNullOrEmpty(terceiro.Salt))
                terceiro.Salt = QuabeLor.Utils.Validacao.GenerateSalt();
            terceiro.Pin = QuabeLor.Utils.Validacao.CalculateSha256(pin, terceiro.Salt);

            return terceiro.Update();
        }

        public WebTerceiro GetByTerceiroID(long TerceiroID)
        {
            // When the id is not found, Internal is set to null and the getter then substitutes an
            // empty Terceiro.
            return new WebTerceiro() { Internal = Terceiro.GetByID(Sige3AppBase.Database, TerceiroID) };
        }

        public string GetRequestToken(long UID)
        {
            SIGE.PT.DataObjects.RequestTokenResponse rtr = SIGE.PT.SecurityController.GetRequestTokenTerceiro(UID);
            // An empty string stands for no response from the token request.
            return (rtr == null ? "" : rtr.Token);
        }
    }
}
