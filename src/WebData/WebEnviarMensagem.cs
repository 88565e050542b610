/*
 * Collects a message's subject, text, type, sender and reply reference into a MensagemOrigem,
 * along with a recipient kind and ID, and sends it with Enviar. Properties can be set in any order
 * before Enviar is called. Enviar resolves the recipient, stamps the send time, stores the message
 * and hands it to the recipient. When no recipient is found, nothing is stored, a warning is
 * logged and false is returned.
 */
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using WebData.Bases;

/// <summary>
/// Summary description for WebEnviarMensagem
/// </summary>
namespace WebData
{
    internal class WebEnviarMensagem : WebBase        
    {
        private int _TipoGrupo;
        private int _DestinatarioID;
        

        
        [System.Xml.Serialization.XmlIgnore]
        public  new MensagemOrigem Internal
        {
            get
            {                
                // Creates the message on first access and keeps it, so values set through the
                // properties accumulate on one object.
                if(base.Internal==null)
                    base.Internal = new MensagemOrigem(Sige3AppBase.Database);
                return (MensagemOrigem)base.Internal;
            }
            set
            {
                base.Internal = value;
            }
        }

        public string Texto
        {
            get { return Internal.Text; }
            set
            {
                Internal.Text = value;
            }
        }

        public string Assunto
        {
            get { return Internal.Assunto; }
            set
            {
                Internal.Assunto = value;
            }
        }


        public long Tipo
        {
            get { return Internal.refMensagemTipoAslng; }
            set
            {
                Internal.refMensagemTipoAslng = value;
            }
        }
        public long RemetenteID
        {
            get { return Internal.refRemetente; }
            set
            {
                Internal.refRemetente = value;
            }
        }
        public long EmRespostaA
        {
            get { return Internal.refEmRespostaA; }
            set
            {
                Internal.refEmRespostaA = value;
            }
        }


        public int TipoGrupo
        {
            get { return this._TipoGrupo; }
            set { this._TipoGrupo = value; }
        }

        public int DestinatarioID
        {
            get { return this._DestinatarioID; }
            set { this._DestinatarioID = value; }
        }

        public bool Enviar()
        {
            // TipoGrupo is cast unchecked; a value matching none of the three cases leaves
            // GrupoActivo null and ends in the warning branch.
            TipoDestinatario t = (TipoDestinatario) _TipoGrupo;
            QuabeLor.Business.Mensagens2.IMessageReceiver GrupoActivo=null;
            switch (t)
            {
                case TipoDestinatario.Utilizador: GrupoActivo = Utilizador.GetByID(Sige3AppBase.Database, this._DestinatarioID);                            
                    break;
                case TipoDestinatario.Turma: GrupoActivo = Turma.GetByID(Sige3AppBase.Database, this._DestinatarioID);       
                    break;
                case TipoDestinatario.Grupo: GrupoActivo = UtilizadorGrupo.GetByID(Sige3AppBase.Database, this._DestinatarioID);
            break;
            }
            // An ID of 0 is treated the same as a missing recipient.
            if ((GrupoActivo != null) && (GrupoActivo.ID!=0))
            {
                Internal.DataEnvio = Sige3AppBase.Now;
                // Insert runs before GrupoActivo.Enviar, so the message is stored even when
                // sending then returns false.
                Internal.Insert();
                return GrupoActivo.Enviar(Internal);
            }
            else
            {
                QuabeLor.Applications.MioApplicationBase.Log("a enviar - destinatario null",System.Diagnostics.EventLogEntryType.Warning);
                return false;
            }
        }
    }
}
