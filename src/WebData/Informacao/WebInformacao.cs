/*
 * Wraps a portal information item (PortalInformacao) and exposes its ID, title, text, auto-format
 * flag and image reference as read-only values for web output. Each read goes to Internal, which
 * must be assigned first, and the empty setters discard input.
 */
using QuabeLor.Business.PortalInformacao;

namespace WebData.Informacao
{
    public class WebInformacao : WebBase
    {
        [System.Xml.Serialization.XmlIgnore]
        public new PortalInformacao Internal
        {
            get { return (PortalInformacao) base.Internal; }
            set { base.Internal = value; }
        }

        public long ID
        {
            get
            {
                return Internal.ID;
            }
            set{}
        }

        public string Titulo
        {
            get { return Internal.Titulo; }
            set { }
        }

        public string Texto
        {
            get { return Internal.Texto; }
            set { }
        }

        public bool FormatacaoAutomatica
        {
            get { return Internal.FormatacaoAutomatica; }
            set { }
        }

        public long ImagemID
        {
            get { return Internal.refImagem; }
            set { }
        }
    }
}
