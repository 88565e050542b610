/*
 * Wraps one business-layer user record as a flat web object and provides lookup, account, card and
 * login operations over the shared Sige3 database. Property getters read through Internal, which
 * creates a blank user when none is set. The class lists, accounts and card are loaded once per
 * instance and cached in fields. Lookup methods return new instances and leave this one untouched.
 * The login methods return WebResult<long> carrying the user ID and name on success, and they
 * record every success and most failures through RegistoLogin.Add.
 */
using System;
using QuabeLor;
using QuabeLor.Business;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Sistema;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Sige3.Business;
using WebData.Bases;
using System.Net;
using WebData.SIGE.PT;
using WebData.SIGE.PT.DataObjects;
using QuabeLor.Business.Documentos;
using QuabeLor.WebServices;
using QuabeLor.Data.Sige3;
using System.Text;
using Newtonsoft.Json;
using Microsoft.Win32;
using QuabeLor.Strings;



namespace WebData
{
    /// <summary>
    /// The wrapped user lives in WebBase.Internal, and the _Turmas, _Contas and _Card caches belong
    /// to whichever user was loaded when they were first read. Pointing Internal at another user
    /// after reading Turmas, Contas or card data leaves those caches describing the previous user.
    /// </summary>
    public class WebUtilizador : WebBase
    {
        public WebUtilizador() { }

        /// <summary>
        /// Cached card for NumeroCartao and the validity properties; null means it has not been
        /// loaded yet.
        /// </summary>
        private Cartao _Card = null;

        /// <summary>
        /// XmlIgnore keeps the business object out of XML serialization, so only the flat
        /// properties below are serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public QuabeLor.Business.Utilizadores.Utilizador Internal
        {
            get
            {
                // A lookup that found nothing stores null here. The next read then replaces it
                // with an empty Utilizador, so the pass-through properties read an empty record
                // instead of throwing NullReferenceException.
                if (base.Internal == null) base.Internal = new Utilizador(Sige3AppBase.Database);
                return (Utilizador)base.Internal;
            }
            set { base.Internal = value; }
        }

        private WebTurmaList _Turmas = null;

        /// <summary>
        /// The setter stores the list as given, and GetTurmas then returns it without querying the
        /// database.
        /// </summary>
        public WebTurmaList Turmas
        {
            get { return GetTurmas(); }
            set { _Turmas = value; }
        }

        private WebContaList _Contas = null;

        public WebContaList Contas
        {
            get { return GetContas(); }
            set { _Contas = value; }
        }

        /// <summary>
        /// The list is filled once with SelectByUtilizadorID and then cached, even if it is empty.
        /// Rows added to the database later are not seen by this instance.
        /// </summary>
        private WebTurmaList GetTurmas()
        {
            if (_Turmas != null) return _Turmas;
            _Turmas = new WebTurmaList();
            if (Internal == null) return _Turmas;
            _Turmas.SelectByUtilizadorID(Internal.UtilizadorID);
            return _Turmas;
        }

        /// <summary>
        /// Same load-once caching as GetTurmas, applied to the user's accounts.
        /// </summary>
        private WebContaList GetContas()
        {
            if (_Contas != null) return _Contas;
            _Contas = new WebContaList();
            if (Internal == null) return _Contas;
            _Contas.SelectByUtilizadorID(Internal.UtilizadorID);
            return _Contas;
        }

        /// <summary>
        /// When the user has no card, a detached blank Cartao is cached and ErrorMessage is set to
        /// "Cartao Null". Because the blank card is cached, the message is set only on the first
        /// read, and later reads and writes of NumeroCartao go to that placeholder.
        /// </summary>
        private Cartao InternalCard
        {
            get
            {
                if (_Card != null) return _Card;
                _Card = Internal.Cartao;
                if (_Card == null)
                {
                    _Card = new Cartao(Sige3AppBase.Database);
                    ErrorMessage = "Cartao Null";
                }
                return _Card;
            }
        }
        /// <summary>
        /// The getter returns the composed full address from GetMoradaCompleta, but the setter
        /// writes only the Morada field, so a value written may not read back unchanged.
        /// </summary>
        public string Morada
        {
            get { return Internal.GetMoradaCompleta(); }
            set
            {
                Internal.Morada = value;
            }
        }

        /// <summary>
        /// The empty setter here, and in the pass-through properties below, drops any assigned
        /// value, so these properties only report the wrapped record.
        /// </summary>
        public long UtilizadorID
        {
            get
            {
                return Internal.UtilizadorID;
            }
            set { }
        }

        public string BI
        {
            get
            {
                return Internal.BI;
            }
            set
            {}
        }
        public string BIArquivo
        {
            get
            {
                return Internal.BIArquivo;
            }
            set
            { }
        }
        public DateTime BIDataEmissao
        { 
            get
            {
                return Internal.BIDataEmissao;
            }
            set
            { }
        }
        public long Processo
        {
            get
            {
                return Internal.Processo;
            }
            set { }
        }

        public string NIF
        {
            get
            {
                return Internal.NContribuinte;
            }
            set { }
        }

        public DateTime BIValidade 
        {
            get
            {
                return Internal.BIValidade;
            }
            set { }
        }

        /// <summary>
        /// The setter changes only the cached card object. Nothing in this class saves that change.
        /// </summary>
        public long NumeroCartao
        {
            get { return InternalCard.CardNumber; }
            set { InternalCard.CardNumber = value; }
        }

        /// <summary>
        /// The getter returns NomeCompleto, but the setter writes Nome, so a written name may read
        /// back in a different form.
        /// </summary>
        public string Nome
        {
            get
            {
                return Internal.NomeCompleto;
            }
            set
            {
                Internal.Nome = value;
            }
        }

        public DateTime ValidadeCartao
        {
            get
            {
                return InternalCard.DataValidade;
            }
            set { }
        }

        public bool ValidadeActiva
        {
            get
            {
                return InternalCard.ValidadeActiva;
            }
            set { }
        }

        /// <summary>
        /// This property and the three access flags after it read UtilizadorAnoLectivo, which must
        /// be non-null for the user, or the read throws.
        /// </summary>
        public bool AcessoAlmoco
        {
            get
            {
                return Internal.UtilizadorAnoLectivo.AcessoAlmoco;
            }
            set { }
        }

        public bool AcessoUltimoTempo
        {
            get
            {
                return Internal.UtilizadorAnoLectivo.AcessoUltimoTempo;
            }
            set { }
        }
        public bool AcessoFuros
        {
            get
            {
                return Internal.UtilizadorAnoLectivo.AcessoFuros;
            }
            set { }
        }

        public bool AcessoLivre
        {
            get
            {
                return Internal.UtilizadorAnoLectivo.AcessoLivre;
            }
            set { }
        }

        public string TelefoneCasa
        {
            get
            {
                return Internal.TelCasa;
            }
            set { }
        }

        public string TelefoneEmprego
        {
            get
            {
                return Internal.TelEmprego;
            }
            set { }
        }

        public bool RefeicoesMultiplas
        {
            get
            {
                return Internal.RefeicoesMultiplas;
            }
            set { }
        }

        public string Telemovel
        {
            get
            {
                return Internal.Telemovel;
            }
            set { }
        }

        public string Email
        {
            get
            {
                return Internal.Email;
            }
            set { }
        }

        public string EncarregadoDeEducacao
        {
            get
            {
                return Internal.EncEducacao;
            }
            set { }
        }

        public bool IsAluno
        {
            get
            {
                return Internal.IsAluno;
            }
            set { }
        }

        /// <summary>
        /// Calls AlertaPontosExpirar on every read, so the text is recomputed each time and not
        /// cached.
        /// </summary>
        public string AlertaPontosExpirar
        {
            get
            {
                return Internal.AlertaPontosExpirar();
            }
            set { }
        }

        public long ImagemID {

            get { return Internal.refImagem; }
            set {}
        }

        public bool UtilizadorRegistadoSIGEPT
        {
            get { return Internal.UtilizadorRegistadoSIGEPT; }
            set { }
        }

        public bool EncarregadoRegistadoSIGEPT
        {
            get { return Internal.EncarregadoRegistadoSIGEPT; }
            set { }
        }

        /// <summary>
        /// Returns this same instance, so the caller shares its cached lists and card.
        /// </summary>
        public WebUtilizador Show()
        {
            return this;
        }

        /// <summary>
        /// If no user has this ID, Internal is null, and the Internal getter later yields a blank
        /// user rather than null.
        /// </summary>
        public WebUtilizador GetByUtilizadorID(long UtilizadorID)
        {
            return new WebUtilizador
            {
                Internal = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID)
            };
        }

        /// <summary>
        /// A missing card leaves Internal null. Otherwise the user comes from the card's Utilizador
        /// reference.
        /// </summary>
        public WebUtilizador GetByCardNumber(long cardNumber)
        {
            WebUtilizador us = new WebUtilizador();
            Cartao cat = Cartao.GetByCardNumber(Sige3AppBase.Database, cardNumber);
            us.Internal = cat == null ? null : cat.Utilizador;
            return us;
        }

        /// <summary>
        /// Matches only users of the student type. A guardian with the same process number is not
        /// returned.
        /// </summary>
        public WebUtilizador GetByUtilizadorProcesso(long processo)
        {
            QuabeLor.Applications.MioApplicationBase.Log("GetByUtilizadorProcesso: " + processo);
            return new WebUtilizador
            {
                Internal = Utilizador.GetByProcessoTipo(processo, (int)QuabeLor.Business.Sistema.enumUtilizadorTipo.Aluno)
            };
        }

        /// <summary>
        /// No user-type filter is passed, so the external ID alone selects the user.
        /// </summary>
        public WebUtilizador GetByUtilizadorExternaID(string externalID)
        {
            QuabeLor.Applications.MioApplicationBase.Log("GetByUtilizadorProcesso: " + externalID);
            return new WebUtilizador
            {
                Internal = Utilizador.GetByExternalID(externalID)
            };
        }

        /// <summary>
        /// The process number is resolved against guardian-type users. Both the user and the
        /// escalão must exist before anything changes. For example, process 1234 with no guardian
        /// returns an error naming 1234, and no database write happens.
        /// </summary>
        public WebResult<bool> AlterarEscalao(int Processo, long EscalaoID)
        {
            Utilizador ut = Utilizador.GetByProcessoTipo(Processo, (int)enumUtilizadorTipo.Encarregado);
            if (ut == null)
                return WebResult<bool>.NewErro(string.Format("O utilizador com processo {0} não existe.", Processo));

            QuabeLor.Business.Escaloes.dbEscalao esca = QuabeLor.Business.Escaloes.dbEscalao.GetByID(Sige3AppBase.Database, EscalaoID);
            if (esca == null)
                return WebResult<bool>.NewErro(string.Format("O escalão com o id {0} não existe.", EscalaoID));
           
            ut.EscalaoPrincipal = esca;
            if (ut.Update()) return WebResult<bool>.NewOk(true);
            else return WebResult<bool>.NewErro(ut.ErrorMsg());
        }


        /// <summary>
        /// Looks up the user by internal ID and stores the email exactly as given. On failure,
        /// Update's error text is returned.
        /// </summary>
        public WebResult<bool> AlterarEmail(long UtilizadorID, string email)
        {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            if (ut == null)
                return WebResult<bool>.NewErro(string.Format("O utilizador com processo {0} não existe.", UtilizadorID));
            ut.Email = email;
            if (ut.Update()) return WebResult<bool>.NewOk(true);
            else return WebResult<bool>.NewErro(ut.ErrorMsg());
        }


        /// <summary>
        /// Loads the guardian by process number, gets the account of the requested type through
        /// GetForcedConta and runs Carregamento for the amount. The ActionResult's IsOk and Message
        /// map directly onto the WebResult.
        /// </summary>
        public WebResult<bool> CarregarConta(int Processo, QuabeLor.Business.Utilizadores.Contas.ContaTipos tipo, decimal valor)
        {
            Utilizador ut = Utilizador.GetByProcessoTipo(Processo, (int)enumUtilizadorTipo.Encarregado);
            if (ut == null)
                return WebResult<bool>.NewErro(string.Format("O utilizador com o processo {0} não existe.", Processo));

            QuabeLor.Business.Utilizadores.Contas.UtilizadorConta ut_conta = ut.GetForcedConta(tipo);
            QuabeLor.ActionResult<Documento> docResult = ut_conta.Carregamento(true, valor, null);
            if (docResult.IsOk) return WebResult<bool>.NewOk(true);
            else return WebResult<bool>.NewErro(docResult.Message);
        }


        /// <summary>
        /// Treats a missing account, a missing plan or a zero balance as already settled and
        /// returns Ok without calling RetornarSaldo. For example, when Plano.Saldo is 0, the method
        /// returns Ok(true) and makes no change.
        /// </summary>
        public WebResult<bool> ResetConta(int Processo, QuabeLor.Business.Utilizadores.Contas.ContaTipos tipo)
        {
            Utilizador ut = Utilizador.GetByProcessoTipo(Processo, (int)enumUtilizadorTipo.Encarregado);
            if (ut == null)
                return WebResult<bool>.NewErro(string.Format("O utilizador com o processo {0} não existe.", Processo));

            QuabeLor.Business.Utilizadores.Contas.UtilizadorConta ut_conta = ut.GetConta(tipo);
            if (ut_conta == null || ut_conta.Plano == null || ut_conta.Plano.Saldo == 0)
                return WebResult<bool>.NewOk(true);

            QuabeLor.Business.Utilizadores.Contas.RetornarSaldoResult result = ut_conta.RetornarSaldo(true, null);
            if (result.IsOk())
                return WebResult<bool>.NewOk(true);
            else
                return WebResult<bool>.NewErro(result.ErrorMsg);
        }


        /// <summary>
        /// Checks run in this order: the card exists, the card is not expired, the card has a user,
        /// then the PIN. Failures before the user is known are logged under the card number, and
        /// later ones under the user ID.
        /// </summary>
        public WebResult<long> CheckPassword(long cartao, string Pass)
        {
            QuabeLor.Applications.MioApplicationBase.Log("CheckPassword");
            Cartao ct = Cartao.GetByCardNumber(Sige3AppBase.Database, cartao);

            if (ct == null)
            {
                QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(cartao.ToString(), "Número de Cartão", MioApplication.Aplicacao.Nome, false);
                return WebResult<long>.NewErro("Cartão não existe.");
            }


            // Expiry is enforced only when ValidadeActiva is set. A card whose DataValidade was
            // yesterday passes if ValidadeActiva is false. The strict less-than still accepts a
            // card at the exact DataValidade instant.
            if (ct.ValidadeActiva && ct.DataValidade < Sige3AppBase.Now) {
                QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(cartao.ToString(), "Número de Cartão", MioApplication.Aplicacao.Nome, false);
                return WebResult<long>.NewErro("Valida do cartão espirada.");
            }

            Utilizador utilizador = ct.GetUtilizador();

            if (utilizador == null)
            {
                QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(cartao.ToString(), "Número de Cartão", MioApplication.Aplicacao.Nome, false);
                return WebResult<long>.NewErro("Cartão não existe.");
            }

            // A null or empty PIN is rejected before any hashing, and no login record is written
            // for it.
            if (!string.IsNullOrEmpty(Pass))
            {
                // When the stored Pin equals the typed text and PinGuardadoEmHash says it is not a
                // salted hash, the stored value is treated as plain. It is replaced by SHA-256 of
                // the PIN with the salt, and a salt is generated first if there is none. The row
                // is saved with UpdateRow. This must run before the hash comparison below, or a
                // plainly stored PIN would never match.
                if (utilizador.Pin == Pass && !WebTerceiro.PinGuardadoEmHash(utilizador.Pin, utilizador.Salt))
                {
                    if (string.IsNullOrEmpty(utilizador.Salt)) utilizador.Salt = QuabeLor.Utils.Validacao.GenerateSalt();
                    
                    utilizador.Pin = QuabeLor.Utils.Validacao.CalculateSha256(Pass, utilizador.Salt);
                    utilizador.UpdateRow();
                }

                // This is exact string equality, so the stored Pin must be in the same format that
                // CalculateSha256 produces.
                if (utilizador.Pin != QuabeLor.Utils.Validacao.CalculateSha256(Pass, utilizador.Salt))
                {
                    QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(utilizador.ID.ToString(), "Número de Cartão", MioApplication.Aplicacao.Nome, false);
                    return WebResult<long>.NewErro("Pin errado.");
                }
            }
            else
            {
                return WebResult<long>.NewErro("Pin invalido.");
            }
            
            // On success, the data is UtilizadorID and the message carries the user's Nome.
            QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(utilizador.ID.ToString(), "Número de Cartão", MioApplication.Aplicacao.Nome, true);
            return WebResult<long>.NewOkWithMessage(utilizador.UtilizadorID, utilizador.Nome);
        }

        /// <summary>
        /// Exactly one backend is tried, chosen by configuration: LDAP when LDAPUsa is set,
        /// otherwise the UA service when AutenticacaoUA is set, otherwise the UCPA HTTP endpoint.
        /// </summary>
        public WebResult<long> CheckPassTorsario(string email, string Pass)
        {

            if (MioApplication.Params.LDAPUsa)
            {
                QuabeLor.Result res = LDAP.IsAuthenticated(email, Pass);

                if (res.Ok)
                {
                    // The LDAP result's Dados is unboxed to long and used as a student process
                    // number. It must hold a boxed long, or the cast throws.
                    Utilizador utilizador = Utilizador.GetByProcessoTipo((long)res.Dados, (int)enumUtilizadorTipo.Aluno);
                    if (utilizador == null)
                    {
                        QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(email, "Torsario", MioApplication.Aplicacao.Nome, false);
                        return WebResult<long>.NewErro("Falha na autenticação");
                    }
                    else
                    {
                        QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(utilizador.ID.ToString(), "Torsario", MioApplication.Aplicacao.Nome, true);
                        return WebResult<long>.NewOkWithMessage(utilizador.UtilizadorID, utilizador.Nome);
                    }

                }
                else
                {
                    QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(email, "Torsario", MioApplication.Aplicacao.Nome, false);
                    return WebResult<long>.NewErro("Falha na autenticação");
                }
                
            }
            else
            if (MioApplication.Params.AutenticacaoUA)
            {

                // Builds the UA client from the configured URL and credentials and calls
                // validarUtilizador. A null result means the credentials were rejected.
                QuabeLor.UA.Utilizador userResult = new QuabeLor.UA.UUExt()
                {
                    Url = MioApplication.SIGE.Params.Integracoes.GURU_UAServer,
                    Credentials = new NetworkCredential(MioApplication.SIGE.Params.Integracoes.GURU_UALogin, MioApplication.SIGE.Params.Integracoes.GURU_UAPass),
                    EnableDecompression = true,
                    RequestEncoding = Encoding.UTF8
                }.validarUtilizador(email, Pass);

                if (userResult == null) return WebResult<long>.NewErro("Falha na autenticação");
                else
                {
                    // The UA user's IUPI, as a string, is the key matched against the local
                    // external ID.
                    Utilizador utilizador = Utilizador.GetByExternalID(userResult.IUPI.ToString());

                    if (utilizador == null)
                    {
                        QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(email, "UA", MioApplication.Aplicacao.Nome, false);
                        return WebResult<long>.NewErro("Falha na autenticação");
                    }
                    else
                    {
                        QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(utilizador.ID.ToString(), "UA", MioApplication.Aplicacao.Nome, true);
                        return WebResult<long>.NewOkWithMessage(utilizador.UtilizadorID, utilizador.Nome);
                    }

                }
            }
            else {

                // ServicePointManager.SecurityProtocol is process-wide, so this assignment applies
                // to every later HTTP connection in the application, not only this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;

                // The API key and fields=uid travel in the query string. The email and password go
                // in the form body below.
                string uri = MioApplication.SIGE.Params.Integracoes.UCPAAuthenticationServiceUrl + string.Format("?api_key={0}&fields=uid", MioApplication.SIGE.Params.Integracoes.ImportUCPAAccountsApiKey);

                try
                {
                    System.Collections.Specialized.NameValueCollection nvc = new System.Collections.Specialized.NameValueCollection();
                    nvc.Add("email", email);
                    nvc.Add("password", Pass);

                    string response_str = "";

                    // UploadValues posts the collection as form-urlencoded data and returns the
                    // raw response bytes, which are decoded as UTF-8.
                    using (WebClient client = new WebClient())
                    {
                        client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                        client.Headers.Add("charset", "UTF-8");
                        client.Encoding = Encoding.UTF8;

                        response_str = Encoding.UTF8.GetString(client.UploadValues(uri, nvc));
                    }

                    // The reply is read for uid and message. An empty uid is treated as a rejected
                    // login.
                    UCResult res = JsonConvert.DeserializeObject<UCResult>(response_str);

                    if (string.IsNullOrEmpty(res.uid))
                    {
                        return WebResult<long>.NewErro("Falha na autenticação " + res.message ?? "");
                    }

                    Utilizador utilizador = Utilizador.GetByExternalID(res.uid);

                    if (utilizador == null)
                    {
                        QuabeLor.Applications.MioApplicationBase.Log("Utilizador não existe.");
                        QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(res.uid, "MIVIZA", MioApplication.Aplicacao.Nome, false);
                        return WebResult<long>.NewErro("Utilizador não existe.");
                    }
                    
                    // Unlike the LDAP and UA paths, this path also requires the matched user to
                    // have a card that passes the same expiry rule CheckPassword applies.
                    Cartao ct = utilizador.Cartao;

                    if (ct == null)
                    {
                        QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(utilizador.ID.ToString(), "MIVIZA", MioApplication.Aplicacao.Nome, false);
                        QuabeLor.Applications.MioApplicationBase.Log("Cartão não existe.(" + utilizador.ID + "," + res.uid + ")");
                        return WebResult<long>.NewErro("Cartão não existe.");
                    }

                    if (ct.ValidadeActiva && ct.DataValidade < Sige3AppBase.Now)
                    {
                        QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(utilizador.ID.ToString(), "MIVIZA", MioApplication.Aplicacao.Nome, false);
                        QuabeLor.Applications.MioApplicationBase.Log("Valida do cartão espirada.");
                        return WebResult<long>.NewErro("Valida do cartão espirada.");
                    }

                    QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(utilizador.ID.ToString(), "MIVIZA", MioApplication.Aplicacao.Nome, true);
                    return WebResult<long>.NewOkWithMessage(utilizador.UtilizadorID, utilizador.Nome);
                }
                catch (Exception ex)
                {
                    // Network errors, JSON errors and a null deserialized result, which throws at
                    // res.uid, all end here. They are logged in full and reported as a generic
                    // authentication failure.
                    QuabeLor.Applications.MioApplicationBase.Log("Error"+ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
                    return WebResult<long>.NewErro("Falha na autenticação");
                }
            }
        }

        /// <summary>
        /// Posts Parameters as a UTF-8 form body with a 30000 ms (30 second) timeout and returns
        /// the trimmed response text. Non-success HTTP statuses surface as WebException from
        /// GetResponse.
        /// </summary>
        public static string HttpPost(string URI, string Parameters)
        {
            System.Net.WebRequest req = System.Net.WebRequest.Create(URI);
            req.Timeout = 30000;
            req.ContentType = "application/x-www-form-urlencoded";
            req.Method = "POST";
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Parameters);
            // ContentLength must be set before GetRequestStream and must count bytes, not
            // characters. For example, "a=é" is 3 characters but 4 UTF-8 bytes.
            req.ContentLength = bytes.Length;
            System.IO.Stream os = req.GetRequestStream();
            os.Write(bytes, 0, bytes.Length);
            os.Close();
            using (System.Net.WebResponse resp = req.GetResponse())
            {
                if (resp == null) return null;
                using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
                    return sr.ReadToEnd().Trim();
            }

        }

        /// <summary>
        /// Authenticates a guardian by process number against the AcesoWeb web code. An empty
        /// AcesoWeb is treated like a missing user, and both cases return the same message.
        /// </summary>
        public WebResult<long> CheckPasswordEncarregado(int processo, string Pass)
        {
            Utilizador ut = Utilizador.GetByProcessoTipo(processo, (int)enumUtilizadorTipo.Encarregado);
            if (ut == null)
            {
                QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(processo.ToString(), "Encarregado", MioApplication.Aplicacao.Nome, false);
                return WebResult<long>.NewErro("Cartão não existe.");
            }

            if (string.IsNullOrEmpty(ut.AcesoWeb))
            {
                QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(ut.ID.ToString(), "Encarregado", MioApplication.Aplicacao.Nome, false);
                return WebResult<long>.NewErro("Cartão não existe.");
            }

            // Uses the same plain-to-hash conversion as CheckPassword, and also stamps
            // DataAlteracaoPinEncarregado with the conversion time.
            if (ut.AcesoWeb == Pass && !WebTerceiro.PinGuardadoEmHash(ut.AcesoWeb, ut.Salt))
            {
                if (string.IsNullOrEmpty(ut.Salt)) ut.Salt = QuabeLor.Utils.Validacao.GenerateSalt();

                ut.AcesoWeb = QuabeLor.Utils.Validacao.CalculateSha256(Pass, ut.Salt);
                ut.DataAlteracaoPinEncarregado = Sige3AppBase.Now;
                ut.UpdateRow();
            }

            if (ut.AcesoWeb != QuabeLor.Utils.Validacao.CalculateSha256(Pass, ut.Salt))
            {
                QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(ut.ID.ToString(), "Encarregado", MioApplication.Aplicacao.Nome, false);
                return WebResult<long>.NewErro("Pin errado.");
            }

            QuabeLor.Business.RegistoAcessoInfo.RegistoLogin.Add(ut.ID.ToString(), "Encarregado", MioApplication.Aplicacao.Nome, true);

            return WebResult<long>.NewOkWithMessage(ut.UtilizadorID, ut.Nome);
        }

        /// <summary>
        /// The old PIN is checked by hashing it with the existing salt, and the new PIN is hashed
        /// with that same salt. A Pin still stored as plain text will not match until CheckPassword
        /// has converted it. Returns false for an unknown user or a wrong old PIN, and otherwise
        /// the result of Update.
        /// </summary>
        public bool ChangePassword(long UID, string OldPass, string NewPass)
        {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UID);

            if (ut == null || ut.Pin != QuabeLor.Utils.Validacao.CalculateSha256(OldPass, ut.Salt))
                return false;

            ut.Pin = QuabeLor.Utils.Validacao.CalculateSha256(NewPass, ut.Salt);
            return ut.Update();

        }

        /// <summary>
        /// Applies the same rules as ChangePassword to the guardian's AcesoWeb code.
        /// DataAlteracaoPinEncarregado is not touched here.
        /// </summary>
        public bool ChangePasswordEncarregado(long UID, string OldPass, string NewPass)
        {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UID);

            if (ut == null || ut.AcesoWeb != QuabeLor.Utils.Validacao.CalculateSha256(OldPass, ut.Salt))
                return false;

            ut.AcesoWeb = QuabeLor.Utils.Validacao.CalculateSha256(NewPass, ut.Salt);

            return ut.Update();
        }

        /// <summary>
        /// Marks the user's card as Cancelado and saves the card. Returns false when the user or
        /// the card is missing.
        /// </summary>
        public bool CancelarCartao(long UID)
        {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UID);
            if (ut == null || ut.Cartao == null)
                return false;

            Cartao cartao = ut.Cartao;
            cartao.Estado = QuabeLor.Types.Enums2.CartaoEstados.Cancelado;

            return cartao.Update();

        }

        /// <summary>
        /// A null response becomes an empty string, so callers test for "" rather than null. The
        /// two methods below follow the same rule.
        /// </summary>
        public string GetRequestToken(long UID)
        {
            WebData.SIGE.PT.DataObjects.RequestTokenResponse resp = WebData.SIGE.PT.SecurityController.GetRequestToken(UID);
            return resp == null ? "" : resp.Token;
        }

        public string GetRequestTokenByProcesso(long processo)
        {
            QuabeLor.Applications.MioApplicationBase.Log("GetRequestTokenByProcesso: " + processo);
            WebData.SIGE.PT.DataObjects.RequestTokenResponse resp = WebData.SIGE.PT.SecurityController.GetRequestTokenProcesso(processo);
            return resp == null ? "" : resp.Token;
        }

        public string GetRequestTokenByExternalID(string externalID)
        {
            QuabeLor.Applications.MioApplicationBase.Log("GetRequestTokenByExternalID: " + externalID);
            WebData.SIGE.PT.DataObjects.RequestTokenResponse resp = WebData.SIGE.PT.SecurityController.GetRequestTokenExternalID(externalID);
            return resp == null ? "" : resp.Token;
        }

        /// <summary>
        /// Requires the user to have a Conta. The sector is looked up by refSector and passed on as
        /// returned, and the load is timestamped with Sige3AppBase.Now.
        /// </summary>
        public WebResult<bool> CarregarContaEquitrac(long UID, decimal valor, long refSector)
        {

            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UID);
            if (ut == null)
                return WebResult<bool>.NewErro("Não existe utilizador com o ID:" + UID);

            if (ut.Conta == null)
                return WebResult<bool>.NewErro("O Utilizador não tem conta configurada para o sector");


            QuabeLor.ActionResult<Documento> docResult = ut.Conta.CarregaContaEquitrac(valor, Sige3AppBase.Now, QuabeLor.Business.SectorEquitracs.SectorEquitrac.GetByID(refSector));

            if (docResult.IsOk) return WebResult<bool>.NewOk(true);
            else return WebResult<bool>.NewErro(docResult.Message);

        }

        /// <summary>
        /// Returns nothing, so a caller cannot tell whether the user existed or whether Update
        /// succeeded. MarcarRegistoEncarregadoSIGEPT below works the same way for the guardian
        /// flag.
        /// </summary>
        public void MarcarRegistoUtilizadorSIGEPT(long UID) {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UID);
            if (ut == null) return;
            ut.UtilizadorRegistadoSIGEPT = true;
            ut.Update();
        }

        public void MarcarRegistoEncarregadoSIGEPT(long UID)
        {
            Utilizador ut = Utilizador.GetByID(Sige3AppBase.Database, UID);
            if (ut == null) return;
            ut.EncarregadoRegistadoSIGEPT = true;
            ut.Update();
        }

    }
}
