/*
 * Exposes one possible answer to a question message, forwarding ID and Texto to the wrapped
 * MensagenPerguntaRepostasPossivel so reads and writes go straight to it.
 */
using QuabeLor.Business.Mensagens2;

namespace WebData.Mensagems
{
    public class WebMensagenRespostaPossivel : WebBase
    {
        /// <summary>
        /// Hidden from XML serialization; the cast expects base.Internal to hold a
        /// MensagenPerguntaRepostasPossivel, and ID and Texto dereference it directly.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        new public MensagenPerguntaRepostasPossivel Internal
        {
            get
            {
                return (MensagenPerguntaRepostasPossivel)base.Internal;
            }
            set
            {
                base.Internal = value;
            }
        }

        public long ID
        {
            get
            {
                return Internal.ID;
            }
            set
            {
                Internal.ID = value;
            }
        }
        

        #region Origem

        public string Texto
        {
            get
            {
                return Internal.Texto;
            }
            set
            {
                Internal.Texto = value;
            }
        }


        #endregion
    }
}
