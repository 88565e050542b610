/*
 * Sends a top-up request for a user to a remote payment API and turns its JSON reply into a
 * WebResult. Carregar looks up the user, posts an AskRechargeRequest built from the user and
 * station data, then reads the reply body as a Result<long>. Any exception while building, sending
 * or reading the request is logged and returned as an error result.
 */
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.CGD_GateWay;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;

namespace WebData.Multibancos
{
    public class WebCGDMBWay
    {
        public QuabeLor.WebResult Carregar(decimal value, long utilizadorID, string telemovel, QuabeLor.Business.APIPagamentoTipos pagamentoTipos)
        {


            Utilizador u = Utilizador.GetByID(utilizadorID);


            string respose;
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(MioApplication.SIGE.POS.Params.UrlCarregamentoAPI + "/PedidoCarregamento/AskRechargeDataServer"); ;

                // The amount is sent in cents and the int cast truncates, so 12.345 becomes 1234.
                // If GetByID returned null, reading u.Processo here throws inside the try and
                // comes back as an error result.
                var requestObj = new AskRechargeRequest
                {
                    valor = (int)(value * 100),
                    processo = u.Processo,
                    tipoutilizador = u.TipoAsInt,
                    Identificador = MioApplication.PostoNome,
                    telemovel = telemovel,
                    tipo = 0,
                    pagamentoTipos = pagamentoTipos
                };


                var json = JsonConvert.SerializeObject(requestObj);
                var jsonconv = Encoding.UTF8.GetBytes(json);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json;";

                using (var requestStream = httpWebRequest.GetRequestStream())
                {
                    requestStream.Write(jsonconv, 0, jsonconv.Length);
                }
                using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                using (var reader = new StreamReader(httpResponse.GetResponseStream()))
                    respose = reader.ReadToEnd();

            }
            catch (Exception ex)
            {
                MioApplication.Log(ex);
                return QuabeLor.WebResult.Error(ex.Message);

            }
            // Parsed after the try; an Ok reply passes its long Value to NewOk, otherwise the
            // remote Message becomes the error text.
            var resul = JsonConvert.DeserializeObject<QuabeLor.Result<long>>(respose);
            return resul.Ok ? QuabeLor.WebResult.NewOk(resul.Value) : QuabeLor.WebResult.Error(resul.Message);
        }
    }
}
