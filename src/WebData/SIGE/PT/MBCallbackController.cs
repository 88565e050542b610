/*
 * Handles callbacks from the payment platform for a given operation id. PlataformaCarregamento
 * first confirms the id, and the returned key is split into a system id, a kind and a number.
 * Depending on the kind, the code either credits a user's account or pays a document. Carregar
 * does this work on a new thread, while CarregarNotThread does it on the caller's thread. Account
 * credits are run under one static lock and are checked against existing movements for the
 * operation id, so a repeated callback re-registers the existing document instead of creating a
 * second one.
 */
using System;
using System.Threading;
using QuabeLor.PlataformaMB;
using QuabeLor.Business.Licences;
using QuabeLor.Business;
using QuabeLor.Core;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Documentos.Multibanco;
using QuabeLor.Applications;
using QuabeLor.Business.Documentos;
using QuabeLor.Sige3.Business;
using static QuabeLor.Business.MioApplication.SIGE;

namespace WebData.SIGE.PT
{
    public class MBCallbackController : Controller
    {
        /// <summary>
        /// Lock shared by every thread, so the duplicate check and the insert in CarregarUtilizador
        /// cannot overlap for two callbacks.
        /// </summary>
        static object processacarregamentos = new object();

        public static void Carregar(String opid)
        {
            // The caller gets no result back; any outcome is visible only through logs and the
            // registrations done by ProcessaMB.
            Thread tt = new Thread(new ParameterizedThreadStart(ProcessaMB));
            tt.Start(opid);
        }

        public static void CarregarNotThread(string opid)
        {
            ProcessaMB(opid);
        }

        private static void ProcessaMB(object info)
        {
            string opid = (string)info;
            // Empty ids and "0" are ignored without logging.
            if (string.IsNullOrEmpty(opid) || opid == "0") return;
            // This reserved id is not a callback: it makes the platform resend all documents and
            // skips verification.
            if (opid == "QuabeLorGetDocumentos")
            {
                PlataformaCarregamento.EnviaTodosDocumentos();
                return;
            }

            QuabeLor.Result res = PlataformaCarregamento.VerificaCallback(opid);
            if (!res.Ok) return;
            CallBackResponse resposta = (CallBackResponse)res.Dados;
            // The key must split into exactly three parts. For example, "ABC_USER_42" gives system
            // "ABC", kind "USER" and number 42; a system id containing '_' fails this test.
            string[] riscas = resposta.Chave.Split('_');
            if (riscas.Length != 3) return;
            long proc=0;
            if (!Int64.TryParse(riscas[2], out proc)) return;
            // The system part is compared trimmed and case-insensitively with Licenca.SYSID, so
            // keys issued for another installation are logged and dropped.
            if (riscas[0].Trim().ToLower() != Licenca.SYSID.Trim().ToLower())
            {
                MioApplicationBase.Log("Não são daqui os carregamentos ", System.Diagnostics.EventLogEntryType.Error);
                return;
            }
            // USER and CARR both credit user 'proc', and EPAG pays document 'proc'. Any other kind
            // is ignored silently.
            if (riscas[1] == "USER" || riscas[1] == "CARR") CarregarUtilizador(resposta, proc);
            else if (riscas[1] == "EPAG")
            {
                Documento d = APIPagamentos.PagarDocumento(proc.ToString(),resposta.Valor, resposta.OperationID);
                if (d != null)
                {
                    PlataformaCarregamento.RegistaDocumento(resposta.OperationID, d.Descricao);
                }
            }
        }


        /// <summary>
        /// processo is the user id taken from the callback key. Missing users or accounts are
        /// logged and the callback is dropped.
        /// </summary>
        private static void CarregarUtilizador(CallBackResponse resposta, long processo)
        {

            Utilizador u = Utilizador.GetByID(processo);
            if (u == null)
            {
                MioApplicationBase.Log("Utilizador MB inválido " + processo);
                return;
            }
            if (u.Conta == null)
            {
                MioApplicationBase.Log("Conta de utilizador inválida " + processo);
                return;
            }
            Documento doc;
            lock (processacarregamentos)
            {
                // This lookup by operation id runs inside the lock, so two concurrent deliveries
                // of the same operation cannot both reach the insert below.
                doc = DocumentoCarregamentoMB.DocumentoMovimento(resposta.OperationID);
                if (doc != null)
                {
                    // A duplicate still registers the existing document, so the platform receives
                    // its description again.
                    PlataformaCarregamento.RegistaDocumento(resposta.OperationID, doc.Descricao);
                    MioApplicationBase.Log("Movimento já existe " + resposta.OperationID, System.Diagnostics.EventLogEntryType.Error);
                    return;
                }
                // The transaction is opened only if none is already active; the Commit/Rollback
                // IfStartedByMe calls below end only that one.
                Sige3AppBase.Database.StartTransactionIfStartedByMe();
                try
                {
                    doc = u.Conta.CarregamentoMB(false, resposta.Valor, Sige3AppBase.Now, Params.Multibanco.SerieCarregamentoMB, "");
                    if (doc == null)
                    {
                        MioApplicationBase.Log("Carregamentos MB ERRO erro a gerar documento");
                        Sige3AppBase.Database.RollbackIfStartedByMe();
                        return; 
                    }
                    else if (!DocumentoCarregamentoMB.InsertMovimento(resposta.OperationID, doc.DocumentoID))
                    {
                        // If the movement record cannot be stored, the document just created is
                        // rolled back with it.
                        Sige3AppBase.Database.RollbackIfStartedByMe();
                        return;
                    }
                    else
                    {
                        // Registration with the platform happens only after the commit, so it only
                        // reports documents that were saved.
                        Sige3AppBase.Database.CommitIfStartedByMe();
                        PlataformaCarregamento.RegistaDocumento(resposta.OperationID, doc.Descricao);
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged and rolled back but not rethrown, so a threaded call
                    // ends quietly.
                    MioApplicationBase.Log("Carregamentos MB ERRO " + e.Message);
                    Sige3AppBase.Database.RollbackIfStartedByMe();
                }
            }
        }
    }
}
