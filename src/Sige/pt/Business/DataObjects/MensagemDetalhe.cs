/*
 * Extends Mensagem with a message's content, its sender ID and the IDs of the messages before and
 * after it, so one object carries both the summary and the detail fields.
 */
using System;
using System.Web;
using QuabeLor.Core.Interfaces;
using QuabeLor.Business.Mensagens2;

namespace Sige.pt.Business.DataObjects
{
    public class MensagemDetalhe : Mensagem
    {
        /// <summary>
        /// MensagemAnterior and MensagemSeguinte hold IDs, not objects, and are 0 when never set.
        /// </summary>
        private long _MensagemAnterior;
        private long _MensagemSeguinte;
        private long _IDRemetente;
        /// <summary>
        /// Conteudo is stored as given, with no encoding or length limit applied here.
        /// </summary>
        private String _Conteudo;
        
        
        public long MensagemAnterior
        {
            get
            {
                return _MensagemAnterior;
            }

            set
            {
                _MensagemAnterior = value;
            }
        }

        public long MensagemSeguinte
        {
            get
            {
                return _MensagemSeguinte;
            }

            set
            {
                _MensagemSeguinte = value;
            }
        }

        public long IDRemetente
        {
            get
            {
                return _IDRemetente;
            }

            set
            {
                _IDRemetente = value;
            }
        }

        public string Conteudo
        {
            get
            {
                return _Conteudo;
            }

            set
            {
                _Conteudo = value;
            }
        }
    }
}
