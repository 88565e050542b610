/*
 * Handles MB WAY account recharges for a user. Carregar sends the recharge request to the
 * configured API, either through a SOAP client for one SYSID or through an HTTP GET whose JSON
 * result code is turned into a localized message. GetEstado reads the stored transfer state and,
 * once it is accepted, credits the user, opening the cash register first if needed, and then marks
 * the transfer done. Anular asks the same API to cancel a transfer. GetMessage and IsErro share
 * one set of result codes.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using QuabeLor;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Business.Config;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Sige3.Business;
using QuabeLor.Data;
using System.Net;

namespace WebData
{
    public class WebMBWay : WebBase
    {
        /// <summary>
        /// Maps a result code to localized text. Any code not listed, null included, falls to the
        /// default "request sent successfully" text.
        /// </summary>
        private string GetMessage(string erro)
        {
            switch (erro)
            {
                case "010":
                    return QuabeLor.Strings.MioResources.AliasRegeitadoNaAplicacao;
                case "020":
                case "005":
                    return QuabeLor.Strings.MioResources.OperacaoFinanceiraRecusadaNaAplicacao;
                case "100":
                    return QuabeLor.Strings.MioResources.ErroInternoDoServico;
                case "101":
                    return QuabeLor.Strings.MioResources.TimeoudeExecucao;
                case "102":
                    return QuabeLor.Strings.MioResources.ErroNaValidacaoDoConteudoDaMensagem;
                case "103":
                    return QuabeLor.Strings.MioResources.POSInvalido;
                case "104":
                    return QuabeLor.Strings.MioResources.OperacaoRecusadaProblemaComOServicoDoUtilizador;
                case "111":
                case "112":
                case "113":
                case "110":
                    return QuabeLor.Strings.MioResources.MBWay_sem_telefone_ativo;
                case "120":
                    return QuabeLor.Strings.MioResources.IdentificacaoDeOperacaoFinanceiraDuplicada;
                case "121":
                    return QuabeLor.Strings.MioResources.TipoDeOperacaoFinanceiraInvalida;
                case "122":
                    return QuabeLor.Strings.MioResources.MBWay_excedeu_limite_diario;
                case "123":
                    return QuabeLor.Strings.MioResources.OperacaoFinanceiraNaoEncontrada;
                case "124":
                    return QuabeLor.Strings.MioResources.ImpossivelAssociarAlias;
                case "125":
                    return QuabeLor.Strings.MioResources.OperacaoFinanceiraRecusada;
                case "200":
                    return QuabeLor.Strings.MioResources.MovimentoCancelado;
                default:
                    return QuabeLor.Strings.MioResources.PedidoEnviadoComSucesso;
            }
        }


        /// <summary>
        /// Returns true for exactly the 19 codes that have their own message in GetMessage, so a
        /// new code has to be added to both switches.
        /// </summary>
        private bool IsErro(string erro)
        {
            switch (erro)
            {
                case "010":
                case "005":
                case "020":
                case "100":
                case "101":
                case "102":
                case "103":
                case "104":
                case "111":
                case "112":
                case "113":
                case "110":
                case "120":
                case "121":
                case "122":
                case "123":
                case "124":
                case "125":
                case "200":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The amount is sent as whole cents with the fraction cut off, for example 12.345 becomes
        /// (int)1234.5 = 1234.
        /// </summary>
        public WebResult Carregar(decimal value, long utilizadorID, string telemovel)
        {
            QuabeLor.Business.Utilizadores.Utilizador pUtilizador = QuabeLor.Business.Utilizadores.Utilizador.GetByID(utilizadorID);
            if (pUtilizador == null)
                return WebResult.Error(QuabeLor.Strings.MioResources.Utilizador_nao_existe);
            if (QuabeLor.Business.Licences.Licenca.SYSID == "OBRONIA")
            {
                ApiCarregamento.Service1 cli = new WebData.ApiCarregamento.Service1();
                cli.Url = QuabeLor.Business.MioApplication.SIGE.POS.Params.UrlCarregamentoAPI;
                // The timeout is 30000 ms, which is 30 seconds.
                cli.Timeout = 30000;
                cli.AskRechargeAsync((int)(value * 100), pUtilizador.Processo, pUtilizador.TipoAsInt, QuabeLor.Business.MioApplication.PostoNome, telemovel);
                // AskRechargeAsync only starts the call, so Ok is returned at once, without a
                // value and without waiting for the service's answer.
                return QuabeLor.WebResult.NewOk();
            }
            else
            {
                string sRes = null;
                try
                {
                    // The placeholders are cents, processo, user type as an int, station name,
                    // phone, tipo 0 and chanel "03". Only the phone number is URL-escaped.
                    string uri = QuabeLor.Business.MioApplication.SIGE.POS.Params.UrlCarregamentoAPI + "/PedidoCarregamento/AskRecharge?valor={0}&processo={1}&tipoutilizador={2}&Identificador={3}&telemovel={4}&tipo={5}&chanel={6}";
                    WebRequest req = WebRequest.Create(string.Format(uri, (int)(value * 100),pUtilizador.Processo, pUtilizador.TipoAsInt, QuabeLor.Business.MioApplication.PostoNome, Uri.EscapeDataString(telemovel),0,"03"));
                    using (WebResponse resp = req.GetResponse())
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
                        sRes = sr.ReadToEnd();
                }
                catch (Exception ex)
                {
                    // Network and HTTP failures, including error status codes that make
                    // GetResponse throw, are logged, and their message goes back to the caller.
                    QuabeLor.Applications.MioApplicationBase.Log(ex);
                    return WebResult.Error(ex.Message);
                }

                // On success the long Value from the API's JSON Result is handed back to the
                // caller inside the WebResult.
                Result<long> retval = JsonConvert.DeserializeObject<Result<long>>(sRes);
                if (retval.Ok)
                {
                    return WebResult.NewOk(retval.Value);
                }
                else
                {
                    // The message may be a bare code or text ending in one. For example "ERR113"
                    // is not a listed code, but EndsWith("113") still gives the no-active-phone
                    // message.
                    if (IsErro(retval.Message))
                        return WebResult.Error(GetMessage(retval.Message));
                    else if (retval.Message.EndsWith("113"))
                        return WebResult.Error(QuabeLor.Strings.MioResources.MBWay_sem_telefone_ativo);
                    else if (retval.Message.EndsWith("122"))
                        return WebResult.Error(QuabeLor.Strings.MioResources.MBWay_excedeu_limite_diario);
                    else
                        return WebResult.Error(QuabeLor.Strings.MioResources.MBWay_Ocorreu_erro_transacao);

                }

            }
            
        }


        /// <summary>
        /// The lock is static, so GetEstado runs one call at a time across all instances.
        /// Concurrent polls of one transfer therefore cannot both credit the user before the state
        /// becomes "004".
        /// </summary>
        private static readonly object estadoLock = new object();

        public WebResult GetEstado(long transferenciaid)
        {
            lock (estadoLock)
            {
                QuabeLor.Business.Documentos.DocumentoAPI documento = new QuabeLor.Business.Documentos.DocumentoAPI(Sige3AppBase.Database);
                documento.Select(transferenciaid);

                // Error codes return their localized message before any credit is attempted.
                if (IsErro(documento.Estado))
                {
                    return WebResult.Error(GetMessage(documento.Estado));
                }
                else if (documento.Estado =="003" || documento.Estado == "000")
                {
                    // The user to credit comes from the stored transfer's refUtilizador, not from
                    // the caller.
                    QuabeLor.Business.Utilizadores.Utilizador utilizador = QuabeLor.Business.Utilizadores.Utilizador.GetByID(documento.refUtilizador);
                    if (utilizador == null)
                        return WebResult.Error(QuabeLor.Strings.MioResources.Utilizador_nao_existe);

                    // SE a caixa está fechada abrir
                    if (!QuabeLor.Business.MioApplication.SIGE.Params.Caixa.IsInCaixaAberta())
                    {
                        // A recharge needs an open cash register, so the configured Caixa is
                        // opened at the application's current time.
                        FechoCaixa.ExecutaAbertura(true, QuabeLor.Business.MioApplication.SIGE.Params.Caixa, QuabeLor.Sige3.Business.Sige3AppBase.Now, null, 0);
                    }
                    // Valor is stored in cents and cast to decimal before dividing, so 1234
                    // becomes 12.34 and not 12.
                    QuabeLor.Business.Documentos.Documento doc = utilizador.Carregamento(true, (decimal)documento.Valor / 100);
                    if (doc != null)
                    {
                        // State "004" records the credit. Later polls of the same transfer fall
                        // through to the final branch and do not credit again.
                        documento.Estado = "004";
                        documento.DataEstado = QuabeLor.Sige3.Business.Sige3AppBase.Now;
                        documento.Update();
                    }
                    else
                        return WebResult.Error(QuabeLor.Strings.MioResources.MBWay_Ocorreu_erro_transacao);

                    return WebResult.NewOk(transferenciaid, QuabeLor.Strings.MioResources.CarregamentoEfectuado);
                }
                else if (IsErro(documento.Estado)|| documento.Estado == "100")
                {
                    return WebResult.Error(GetMessage(documento.Estado));
                }
                else
                    return WebResult.NewOk(-1, "");
            }
        }

        public WebResult Anular(long transferenciaid)
        {
            try
            {
                // The transfer id and chanel "03" go in the query string.
                string uri = QuabeLor.Business.MioApplication.SIGE.POS.Params.UrlCarregamentoAPI + "/PedidoCarregamento/AnularTransacao?tid="+transferenciaid+"&chanel="+"03";
                WebRequest req = WebRequest.Create(uri);
                using (WebResponse resp = req.GetResponse())
                using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
                {
                    // The body is read and thrown away, so any response that does not throw counts
                    // as a successful cancellation.
                    sr.ReadToEnd();
                    return WebResult.NewOk();
                }
            }
            catch (Exception ex)
            {
                // Unlike Carregar, the exception is returned without being logged.
                return WebResult.Error(ex);
            }
        }
    }
}
