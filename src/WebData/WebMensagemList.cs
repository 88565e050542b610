/*
 * Lists a user's messages, either received or sent, as WebMensagem items and serves them in pages;
 * an unknown user ID leaves the list unchanged.
 */
using System.Collections.Generic;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Data.Sige3;

namespace WebData
{
    public class WebMensagemList : WebListBase<WebMensagem>
    {

        public void SelectByDestinatarioID(long DestinatarioID)
        {
            Utilizador DestinatarioEscola = Utilizador.GetByID(Sige3AppBase.Database, DestinatarioID);
            if (DestinatarioEscola == null)
                return;
            Fill(DestinatarioEscola.GetMensagens());
        }

        /// <summary>
        /// The DestinatarioID parameter is used as the sender's ID here; sent messages are
        /// converted to destination records before Fill.
        /// </summary>
        public void SelectByRemetenteID(long DestinatarioID)
        {
            Utilizador Remetente = Utilizador.GetByID(Sige3AppBase.Database, DestinatarioID);
            if (Remetente == null)
                return;
            Fill(GetMensagens(Remetente.GetMensagensEnviadas()));
        }

        public override object GetPage(int PageNumber)
        {
            WebMensagemList lista = new WebMensagemList();
            lista.NumerodePaginas = NumerodePaginas;
            lista.AddRange(GetPage(this, PageNumber));
            return lista;
        }

        /// <summary>
        /// Each sent origin is represented by its first entry in Destinatarios; origins with no
        /// recipients are left out, so the result can be shorter than msgs.
        /// </summary>
        private MensagemDestinoList GetMensagens(MensagemOrigemList msgs)
        {
            MensagemDestinoList lista = new MensagemDestinoList(Sige3AppBase.Database);
            foreach(MensagemOrigem item in msgs)
            {
                if (item.Destinatarios.Count > 0)
                    lista.Add(item.Destinatarios[0]);
            }
            return lista;
        }
    }
}
