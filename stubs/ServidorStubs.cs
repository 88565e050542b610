// Stand-in for the outside HTTP services, one small server on 127.0.0.1: the UCPA
// authentication service (POST /ucpa, form email and password, answered from the ucpa accounts
// of Contas.cs).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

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
                try
                {
                    resposta = Responder(ctx.Request);
                }
                catch (Exception ex)
                {
                    ctx.Response.StatusCode = 500;
                    resposta = ex.Message;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(resposta ?? "");
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private static string Responder(HttpListenerRequest pedido)
        {
            string corpo = new StreamReader(pedido.InputStream, Encoding.UTF8).ReadToEnd();
            if (pedido.Url.AbsolutePath.TrimEnd('/').EndsWith("/ucpa"))
            {
                NameValueCollection form = HttpUtility.ParseQueryString(corpo);
                string uid = Contas.Autenticar("ucpa", form["email"], form["password"]);
                if (uid == null) return JsonConvert.SerializeObject(new { message = "Credenciais inválidas." });
                return JsonConvert.SerializeObject(new { uid = uid, message = "" });
            }
            throw new InvalidOperationException("Pedido desconhecido: " + pedido.Url.AbsolutePath);
        }

        public void Dispose()
        {
            _Listener.Close();
        }
    }
}
