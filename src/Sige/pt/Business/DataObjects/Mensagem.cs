/*
 * Holds the summary fields of one Mensagem: an ID for IEntity, an Utilizadores string, Assunto, a
 * DateTime, a MensagemTipos type and a Lida flag. MensagemDetalhe derives from it and adds the
 * body and navigation fields.
 */
using System;
using System.Web;
using QuabeLor.Core.Interfaces;
using QuabeLor.Business.Mensagens2;

namespace Sige.pt.Business.DataObjects
{
    public class Mensagem : IEntity
    {
        private long _ID;
        /// <summary>
        /// A single string rather than a collection, so every user it names shares one text value.
        /// </summary>
        private string _Utilizadores;
        private string _Assunto;
        private DateTime _Data;
        private MensagemTipos _Tipo;
        /// <summary>
        /// Defaults to false; nothing in this class changes it.
        /// </summary>
        private bool _Lida;

        public long ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public string Utilizadores
        {
            get
            {
                return _Utilizadores;
            }

            set
            {
                _Utilizadores = value;
            }
        }

        public string Assunto
        {
            get
            {
                return _Assunto;
            }

            set
            {
                _Assunto = value;
            }
        }

        public DateTime Data
        {
            get
            {
                return _Data;
            }

            set
            {
                _Data = value;
            }
        }

        public MensagemTipos Tipo
        {
            get
            {
                return _Tipo;
            }

            set
            {
                _Tipo = value;
            }
        }

        public bool Lida
        {
            get
            {
                return _Lida;
            }

            set
            {
                _Lida = value;
            }
        }
    }
}
