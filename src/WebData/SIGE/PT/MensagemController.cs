/*
 * Serves a user's messages to the web layer. It lists received messages (MensagemDestino) and sent
 * messages (MensagemOrigem) as paged Mensagem objects, returns detail views with the text and the
 * ids of neighbouring messages, marks messages as read, lists allowed recipients and sends new
 * messages. A received message is a per-recipient record that points to a shared origin, so date,
 * text and sender are read through Origem. The allowed recipients depend on the first row of
 * either the student or the guardian permission table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Utilizadores;
using Sige.pt.Business.DataObjects;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Core;

namespace WebData.SIGE.PT
{
    public class MensagemController : Controller
    {
        /// <summary>
        /// retorna a lista de mensagens recebidas pelo utilizador com um UtilizadorID específico
        /// </summary>
        public static List<Mensagem> GetRecebidasByUtilizador(long UtilizadorID, int linesPerPage, int page)
        {
            List<Mensagem> lista = new List<Mensagem>();

            Utilizador utilizador = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            if (utilizador == null) return lista;

            // The whole list is converted before GetPage picks a page, so the work done grows with
            // the total number of messages, not with the page size.
            lista = utilizador.GetMensagens().ConvertAll<Mensagem>(m => Convert(m)); 

            return GetPage<Mensagem>(lista, linesPerPage, page);
        }


        /// <summary>
        /// retorna a lista de mensagens enviadas pelo utilizador com um UtilizadorID específico
        /// </summary>
        public static List<Mensagem> GetEnviadasByUtilizador(long UtilizadorID, int linesPerPage, int page)
        {
            List<Mensagem> lista = new List<Mensagem>();

            Utilizador utilizador = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            if (utilizador == null) return lista;

            lista = utilizador.GetMensagensEnviadas().ConvertAll<Mensagem>(m => Convert(m));

            return GetPage<Mensagem>(lista, linesPerPage, page);
        }

        /// <summary>
        /// retorna o detalhe de uma mensagem recebida
        /// </summary>
        public static MensagemDetalhe GetDetalheRecebida(long ID)
        {
            // An unknown ID gives null rather than an error.
            return ConvertDetalhe(MensagemDestino.GetByID(ID));
        }

        /// <summary>
        /// retorna o detalhe de uma mensagem enviada
        /// </summary>
        public static MensagemDetalhe GetDetalheEnviada(long ID)
        {
            return ConvertDetalhe(MensagemOrigem.GetByID(ID));
        }


        /// <summary>
        /// Stamps the read date with Sige3AppBase.Now and saves it. A missing message or a failed
        /// update returns Result.Error with the reason.
        /// </summary>
        public static Result SetLida(long ID)
        {
            MensagemDestino d = MensagemDestino.GetByID(ID);
            if (d == null) return Result.Error("Não existe a messagem com o ID:" + ID);
            d.SetLida(Sige3AppBase.Now);
            if (d.Update()) return Result.NewOk();
            else return Result.Error(d.ErrorMsg());
        }

        static void Init(MensagemDestino mensagem, Mensagem wm)
        {
            wm.ID = mensagem.ID;
            wm.Data = mensagem.Origem.DataEnvio;
            wm.Assunto = mensagem.Assunto;
            wm.Tipo = mensagem.Origem.refMensagemTipo;
            // For a received message, Utilizadores holds the sender's name.
            wm.Utilizadores = mensagem.NomeDe;
            // A message counts as read only if DataLeitura is on or after 1 Jan 2013; any earlier
            // date, such as DateTime.MinValue, is treated as unread.
            wm.Lida = mensagem.DataLeitura >= new DateTime(2013, 1, 1);
        }
        static void Init(MensagemOrigem mensagem, Mensagem wm)
        {
            wm.ID = mensagem.ID;
            wm.Data = mensagem.DataEnvio;
            wm.Assunto = mensagem.Assunto;
            wm.Tipo = mensagem.refMensagemTipo;
            // For a sent message, Utilizadores holds the recipients' names.
            wm.Utilizadores = mensagem.NomePara;
            // Sent messages are always shown as read.
            wm.Lida = true;
        }
        static Mensagem Convert(MensagemOrigem mensagem)
        {
            Mensagem wt = new Mensagem();
            Init(mensagem, wt);
            return wt;
        }
        static Mensagem Convert(MensagemDestino mensagem)
        {
            Mensagem wt = new Mensagem();
            Init(mensagem, wt);
            return wt;
        }
        static MensagemDetalhe ConvertDetalhe(MensagemOrigem mensagem)
        {
            MensagemDetalhe wt = new MensagemDetalhe();
            // The object is built before the null test; a missing message still returns null.
            if (mensagem == null) return null;
            Init(mensagem, wt);
            
            wt.Conteudo = mensagem.Text;
            // Previous and next ids are looked up by sender, so navigation stays within that
            // sender's sent messages.
            wt.MensagemAnterior = Sige3AppBase.Database.PropertiesProvider.GetIDAnteriorOrigem(mensagem.ID, mensagem.refRemetente);
            wt.MensagemSeguinte = Sige3AppBase.Database.PropertiesProvider.GetIDProximaOrigem(mensagem.ID, mensagem.refRemetente);
            wt.IDRemetente = mensagem.refRemetente;

            return wt;
        }

        static MensagemDetalhe ConvertDetalhe(MensagemDestino mensagem)
        {
            MensagemDetalhe wt = new MensagemDetalhe();
            if (mensagem == null) return null;

            Init(mensagem, wt);
            wt.Conteudo = mensagem.Origem.Text;
            // Here neighbours are looked up by recipient, so navigation stays within the inbox of
            // the user who received the message.
            wt.MensagemAnterior = Sige3AppBase.Database.PropertiesProvider.GetIDAnteriorDestino(mensagem.ID, mensagem.refDestinatario);
            wt.MensagemSeguinte = Sige3AppBase.Database.PropertiesProvider.GetIDProximaDestino(mensagem.ID, mensagem.refDestinatario);
            // The sender id comes from the shared origin, because the destination record holds
            // only the recipient.
            wt.IDRemetente = mensagem.Origem.refRemetente;

            return wt;
        }

        /// <summary>
        /// When aluno is true the student permissions are used, otherwise the guardian permissions.
        /// Only the first permission row counts, and without one the list is empty. Each enabled
        /// role adds at most one person: the school recipient, the class director or the account
        /// manager.
        /// </summary>
        public static List<DataObjects.Entity> GetDestinatariosPossiveis(bool aluno, long UtilizadorID)
        {
            Utilizador utilizador = Utilizador.GetByID(Sige3AppBase.Database, UtilizadorID);
            List<DataObjects.Entity> lista = new List<DataObjects.Entity>();
            if (utilizador == null) return lista;
            if (aluno)
            {
                MensagemPermissaoAlunoList lPMEA = new MensagemPermissaoAlunoList(Sige3AppBase.Database);
                lPMEA.SelectAll();
                MensagemPermissaoAluno pMa = lPMEA.FirstOrDefault();
                if (pMa == null) return lista;


                if (pMa.Escola)
                {
                    Add(lista, pMa.Destinatario, DataObjects.PermissoesEnvioMensagem.Escola);
                }
                if (pMa.DirectorTurma)
                {
                    Add(lista, utilizador.GetDirectorTurma(), DataObjects.PermissoesEnvioMensagem.DirectorTurma);
                }
                if (pMa.GestorConta)
                {
                    Add(lista, utilizador.GetGestorConta(), DataObjects.PermissoesEnvioMensagem.GestorConta);
                }
            }
            else
            {
                MensagemPermissaoEncarregadoList lPMEE = new MensagemPermissaoEncarregadoList(Sige3AppBase.Database);
                lPMEE.SelectAll();
                MensagemPermissaoEncarregado pMe = lPMEE.FirstOrDefault();
                if (pMe == null) return lista;


                if (pMe.Escola)
                {
                    // For guardians the school recipient is loaded from its id; for students it is
                    // read directly from pMa.Destinatario.
                    Add(lista, Utilizador.GetByID(pMe.DestinatarioEscola), DataObjects.PermissoesEnvioMensagem.Escola);
                }
                if (pMe.DirectorTurma)
                {
                    Add(lista, utilizador.GetDirectorTurma(), DataObjects.PermissoesEnvioMensagem.DirectorTurma);
                }
                if (pMe.GestorConta)
                {
                    Add(lista, utilizador.GetGestorConta(), DataObjects.PermissoesEnvioMensagem.GestorConta);
                }
            }
            return lista;
        }

        /// <summary>
        /// Null people are skipped, so a role with no assigned person adds nothing. Any role other
        /// than DirectorTurma or Escola gets the label "Gestor de processo".
        /// </summary>
        private static void Add(List<DataObjects.Entity> lista, Utilizador pp, DataObjects.PermissoesEnvioMensagem role)
        {
            if (pp != null)
            {
                lista.Add(new DataObjects.Entity {ID = pp.UtilizadorID, Name=pp.Nome, Role=role == DataObjects.PermissoesEnvioMensagem.DirectorTurma ? "Diretor de turma" : (role == DataObjects.PermissoesEnvioMensagem.Escola ? "Escola" : "Gestor de processo") });
            }
        }
        public static Result Enviar(long utilizadorIDRemetente, string assunto, string texto, long EmRespostaA, long utilizadorIDDestinatario )
        {
            Utilizador destinatario = Utilizador.GetByID(Sige3AppBase.Database, utilizadorIDDestinatario);
            if (destinatario == null) return Result.Error("UtilizadorID desconhecido");

            // EmRespostaA arrives as a received-message id and is replaced by the id of its origin
            // message; an unknown id becomes 0, meaning the message is not a reply.
            MensagemDestino m = MensagemDestino.GetByID(EmRespostaA);
            EmRespostaA = m != null ? m.refMensagemOrigem : 0;

            MensagemOrigem nm = new MensagemOrigem(Sige3AppBase.Database)
            {
                Assunto = assunto,
                Text = texto,
                DataEnvio = Sige3AppBase.Now,
                refEmRespostaA = EmRespostaA,
                refRemetente = utilizadorIDRemetente
            };
            // The origin is saved before delivery, and a failure at either step returns an error
            // Result instead of throwing.
            if (!nm.UpdateOrInsert()) return Result.Error(nm.ErrorMsg());
            if (nm.Enviar(destinatario)) return Result.NewOk();
            else return Result.Error("Erro a enviar menssagem");
        }
    }
}
