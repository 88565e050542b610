/*
 * Web entry point for Multibanco payments: the payment callback, the user's membership and
 * customer data, fees and account loading. Most methods load the user's ReferenciaUtilizador
 * records, drop inactive or expired ones and use the first that remains. With no usable record
 * they return null or a membership-required error. The real work is done by
 * PlataformaCarregamento, and its Result is turned into a WebDSResult.
 */
using System;
using QuabeLor;
using QuabeLor.Business;
using WebData.SIGE.PT;
using QuabeLor.PlataformaMB;
using System.Xml.Serialization;
using QuabeLor.Business.Config;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Strings;
using QuabeLor.Sige3.Business;

namespace WebData
{
    [Serializable]
    public class WebMultibanco : QuabeLor.Data.IWebCustomObject
    {
        public WebMultibanco()
            : base()
        {
        }

        /// <summary>
        /// Handles a payment callback by operation id. It returns plain status strings, and "OK" is
        /// returned after MBCallbackController.Carregar without checking what that call did.
        /// </summary>
        public string Processar(string opid)
        {
            if (QuabeLor.Sige3.Business.Sige3AppBase.Info.Computer == null)
            {
                return "ERRO 1";
            }

            // The error comes only when both registers are missing, so either CaixaMB or Caixa is
            // enough.
            if (QuabeLor.Business.MioApplication.SIGE.Params.CaixaMB == null && QuabeLor.Business.MioApplication.SIGE.Params.Caixa == null)
            {
                return "ERRO 2";
            }
            MBCallbackController.Carregar(opid);
            return "OK";
        }

        // obter os dados do Utilzador para o formulario de MB
        public WebDadosUtilizadorMB GetDadosCliente(long UserID)
        {
            QuabeLor.Business.Utilizadores.MB.ReferenciaUtilizadorList listr = QuabeLor.Business.Utilizadores.MB.ReferenciaUtilizadorList.GetByUtilizadorID(UserID);
            if (listr == null)
                return null;


            // Records with Activa 0 are dropped, and so are those whose DataLimite is before the
            // local current time, for example one that expired yesterday.
            listr.RemoveAll(p => p.Activa == 0 || p.DataLimite < DateTime.Now);
            if (listr.Count > 0)
            {
                WebDadosUtilizadorMB webWebUser = new WebDadosUtilizadorMB();
                // The customer data comes from the first remaining record, in the order
                // GetByUtilizadorID returned them.
                webWebUser.Email = listr[0].EmailCliente;
                webWebUser.Morada = listr[0].MoradaCliente;
                webWebUser.Nome = listr[0].NomeCliente;
                webWebUser.NIF = listr[0].NIFCliente;
                webWebUser.Telemovel = listr[0].Telemovel;
                webWebUser.TelemovelAlternativo = listr[0].TelemovelAlternativo;
                webWebUser.CodigoPostal = listr[0].CodigoPostal;
                webWebUser.Localidade = listr[0].LocalidadeCliente;
                return webWebUser;
            }
            else
            {
                return null;
            }
        }

        public WebDSResult AlteraDados(long UserID, string nome, string nif, string morada,
                                       string locallidade, string cp, string email,
                                       string telemovel, string telemovelAlternativo)
        {
            QuabeLor.Business.Utilizadores.MB.ReferenciaUtilizadorList listr = QuabeLor.Business.Utilizadores.MB.ReferenciaUtilizadorList.GetByUtilizadorID(UserID);
            if (listr == null)
                return WebDSResult.Error("É necessário registar adesão");

            listr.RemoveAll(p => p.Activa == 0 || p.DataLimite < DateTime.Now);
            if (listr == null || listr.Count == 0)
                return WebDSResult.Error("É necessário registar adesão");

            // The changes are applied to the first active, unexpired record.
            Result resut = PlataformaCarregamento.AlteraDadosUtilizador(listr[0], nome, morada, locallidade, cp, nif, email, telemovel, telemovelAlternativo, UserID);
            return WebDSResult.FromResult(resut);
        }

        //obtem a referencia do utlizador
        public WebReferenciaUtilizador ExisteAdesao(long UserID)
        {
            QuabeLor.Business.Utilizadores.MB.ReferenciaUtilizadorList listr = QuabeLor.Business.Utilizadores.MB.ReferenciaUtilizadorList.GetByUtilizadorID(UserID);
            if (listr == null)
                return null;
            listr.RemoveAll(p => p.Activa == 0 || p.DataLimite < DateTime.Now);
            if (listr.Count > 0)
            {
                //não passar a ref caso ela esteja desativa
                WebReferenciaUtilizador rr = new WebReferenciaUtilizador();
                rr.Internal = listr[0];
                return rr;
            }
            else
            {
                return null;
            }
        }

        // efetua a adesão á aplicação
        public WebDSResult RegistaAdesao(long UserID, string nome, string nif, string morada, string locallidade, string cp, string email, string ip)
        {
            // Membership is registered on the platform from the customer data and user id.
            Result resut = PlataformaCarregamento.RegistarUtilizador(nome, morada, locallidade, cp, nif, email, UserID);
            return WebDSResult.FromResult(resut);
        }

        public WebDSResult GetTaxa(decimal valor, int tipo)
        {
            // decimal.ToString uses the current culture, so 12.5 may be sent as "12,5" under a
            // Portuguese culture.
            Result resut = PlataformaCarregamento.GetTaxa(valor.ToString(), tipo);
            return WebDSResult.FromResult(resut);
        }

        public WebDSResult Carregar(long UserID, decimal valor,int tipo)
        {

            QuabeLor.Business.Utilizadores.MB.ReferenciaUtilizadorList listr = QuabeLor.Business.Utilizadores.MB.ReferenciaUtilizadorList.GetByUtilizadorID(UserID);
            if (listr == null)
                return WebDSResult.Error("É necessário registar adesão");

            listr.RemoveAll(p =>p.Activa == 0 || p.DataLimite < DateTime.Now);

            if (listr == null || listr.Count == 0)
                return WebDSResult.Error("É necessário registar adesão");

            //carrega MB
            switch (tipo)
            {
                // Type 1 asks for a payment reference and returns "entity,reference" as one
                // comma-separated string.
                case 1:
                    Result resut = PlataformaCarregamento.CarregarUtilizadorNow(listr[0], valor);
                    if (resut.Ok)
                        return WebDSResult.NewOk(((PedidoReferenciaResponse)resut.Dados).Entidade + "," + ((PedidoReferenciaResponse)resut.Dados).Referencia);
                    else
                        return WebDSResult.Error(resut.Message);

                // Type 4 returns the payment URL from the platform's response.
                case 4:
                    Result resutc  = PlataformaCarregamento.CarregarUtilizador(listr[0], valor,"");
                    if (resutc.Ok)
                        return WebDSResult.NewOk(((CarregamentoPagamentoResponse)resutc.Dados).Url);
                    else
                        return WebDSResult.Error(resutc.Message);
                // Type 5 passes "4" to the platform and returns Ok with no data.
                case 5:
                    Result resut5 = PlataformaCarregamento.CarregarUtilizador(listr[0], valor,"4");
                    if (resut5.Ok)
                        return WebDSResult.NewOk();
                    else
                        return WebDSResult.Error(resut5.Message);

            }
            // Any other type returns this error.
            return WebDSResult.Error("Método não defenido");
        }


        /// <summary>
        /// Part of IWebCustomObject. There is no list type for this object, so null is returned.
        /// </summary>
        public object GetListInstance()
        {
            return null;
        }

        public Type GetMyType
        {
            get
            {
               return GetType();
            }
        }
    }
}
