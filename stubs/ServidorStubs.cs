// Stand-in for the outside HTTP services, one small server on 127.0.0.1:
// - /ucpa: the UCPA authentication service (form email and password, answered from the ucpa
//   accounts of Contas.cs);
// - /PedidoCarregamento/AskRecharge, AskRechargeDataServer and AnularTransacao, and the SOAP
//   AskRecharge of ApiCarregamento.Service1: the payment API (billing). An MB WAY request is a
//   DocumentoAPI row of the WebData database in state 001, unpaid; only a test changes its state
//   to paid. A phone that is not nine digits starting with 9 gets error 110, more than 500 euros
//   error 122.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;
using Newtonsoft.Json;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.CGD_GateWay;
using QuabeLor.Sige3.Business;

namespace Stubs
{
    public class ServidorStubs : IDisposable
    {
        private readonly HttpListener _Listener = new HttpListener();
        private readonly Thread _Thread;

        public ServidorStubs(int porta)
        {
            _Listener.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            _Listener.Start();
            _Thread = new Thread(Servir) { IsBackground = true };
            _Thread.Start();
        }

        private void Servir()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string resposta;
                string tipo = "application/json; charset=utf-8";
                try
                {
                    resposta = Responder(ctx.Request, ref tipo);
                }
                catch (Exception ex)
                {
                    ctx.Response.StatusCode = 500;
                    resposta = ex.Message;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(resposta ?? "");
                ctx.Response.ContentType = tipo;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private static string Responder(HttpListenerRequest pedido, ref string tipo)
        {
            string corpo = new StreamReader(pedido.InputStream, Encoding.UTF8).ReadToEnd();
            string caminho = pedido.Url.AbsolutePath.TrimEnd('/');
            NameValueCollection q = pedido.QueryString;
            if (caminho.EndsWith("/ucpa"))
            {
                NameValueCollection form = HttpUtility.ParseQueryString(corpo);
                string uid = Contas.Autenticar("ucpa", form["email"], form["password"]);
                if (uid == null) return JsonConvert.SerializeObject(new { message = "Credenciais inválidas." });
                return JsonConvert.SerializeObject(new { uid = uid, message = "" });
            }
            if (caminho.EndsWith("/PedidoCarregamento/AskRecharge"))
                return Json(PedirMBWay(int.Parse(q["valor"]), long.Parse(q["processo"]), int.Parse(q["tipoutilizador"]), q["telemovel"]));
            if (caminho.EndsWith("/PedidoCarregamento/AskRechargeDataServer"))
            {
                AskRechargeRequest r = JsonConvert.DeserializeObject<AskRechargeRequest>(corpo);
                return Json(PedirMBWay(r.valor, r.processo, r.tipoutilizador, r.telemovel));
            }
            if (caminho.EndsWith("/PedidoCarregamento/AnularTransacao"))
            {
                DocumentoAPI d = new DocumentoAPI(Sige3AppBase.Database);
                if (!d.Select(long.Parse(q["tid"]))) return Json(Erro("Transação desconhecida."));
                d.Estado = "200";
                d.DataEstado = Sige3AppBase.Now;
                d.Update();
                return Json(new QuabeLor.Result<long> { Ok = true, Value = d.ID });
            }
            if ((pedido.Headers["SOAPAction"] ?? "").Contains("AskRecharge"))
            {
                XmlDocument x = new XmlDocument();
                x.LoadXml(corpo);
                Func<string, string> campo = n => x.GetElementsByTagName(n)[0].InnerText;
                QuabeLor.Result<long> r = PedirMBWay(int.Parse(campo("valor")), long.Parse(campo("processo")), int.Parse(campo("tipoutilizador")), campo("telemovel"));
                tipo = "text/xml; charset=utf-8";
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                       "<AskRechargeResponse xmlns=\"http://tempuri.org/\"><AskRechargeResult>" + r.Value + "</AskRechargeResult></AskRechargeResponse></soap:Body></soap:Envelope>";
            }
            throw new InvalidOperationException("Pedido desconhecido: " + caminho);
        }

        private static string Json(QuabeLor.Result<long> r)
        {
            return JsonConvert.SerializeObject(r);
        }

        private static QuabeLor.Result<long> Erro(string mensagem)
        {
            return new QuabeLor.Result<long> { Ok = false, Message = mensagem };
        }

        /// <summary>
        /// An MB WAY request of valor cents for the user with that process number and type.
        /// </summary>
        private static QuabeLor.Result<long> PedirMBWay(int valor, long processo, int tipoUtilizador, string telemovel)
        {
            UtilizadorList lst = new UtilizadorList(Sige3AppBase.Database);
            lst.SelectByProcessoTipo(processo, tipoUtilizador);
            if (lst.Count == 0) return Erro("Utilizador desconhecido.");
            if (telemovel == null || telemovel.Length != 9 || telemovel[0] != '9') return Erro("110");
            if (valor > 50000) return Erro("122");
            DocumentoAPI d = new DocumentoAPI(Sige3AppBase.Database) { refUtilizador = lst[0].ID, Valor = valor, Estado = "001", DataEstado = Sige3AppBase.Now, Telemovel = telemovel };
            if (d.Insert() <= 0) return Erro(d.ErrorMsg());
            return new QuabeLor.Result<long> { Ok = true, Value = d.ID };
        }

        public void Dispose()
        {
            _Listener.Close();
        }
    }
}
