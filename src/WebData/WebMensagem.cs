/*
 * Presents one received message to web callers by wrapping a MensagemDestino, an entry of an
 * origin's Destinatarios, whose Origem holds the message content. DataLeitura and DataReposta sit
 * on the destination record, while Texto, Assunto, Tipo and sender data are forwarded to Origem.
 * New attaches a fresh destination to an existing origin. The action methods take an ID and load
 * their own record from Sige3AppBase.Database instead of using the wrapped instance, so they work
 * on any WebMensagem.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Mensagens2;
using WebData.Mensagems;
using QuabeLor.Data.Sige3;

namespace WebData
{
    public class WebMensagem : WebBase
    {
        /// <summary>
        /// Hidden from XML; the cast expects a MensagemDestino and throws an InvalidCastException
        /// for any other wrapped type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        new public MensagemDestino Internal
        {
            get
            {
                return (MensagemDestino)base.Internal;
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

        /// <summary>
        /// Returns 0 when no origin is attached; assignments are ignored.
        /// </summary>
        public long IDOrigem
        {
            get
            {
                if (Internal.Origem == null)
                    return 0;
                return Internal.Origem.ID;
            }
            set
            {
            }
        }


        /// <summary>
        /// The send date is read from and written to Origem, while DataLeitura and DataReposta
        /// below live on the destination record itself.
        /// </summary>
        public DateTime DataEnvio
        {
            get
            {
                return Internal.Origem.DataEnvio;
            }
            set
            {
                Internal.Origem.DataEnvio = value;
            }
        }

        public DateTime DataLeitura
        {
            get
            {
                return Internal.DataLeitura;
            }
            set
            {
                Internal.DataLeitura = value;
            }
        }

        public DateTime DataReposta
        {
            get
            {
                return Internal.DataReposta;
            }
            set
            {
                Internal.DataReposta = value;
            }
        }

        /// <summary>
        /// Creates a destination on Sige3AppBase.Database and links it to msg, so the Origem-backed
        /// properties work at once; nothing here calls Update.
        /// </summary>
        internal static WebMensagem New(MensagemOrigem msg)
        {
            WebMensagem item = new WebMensagem();
            item.Internal = new MensagemDestino(Sige3AppBase.Database);
            item.Internal.Origem = msg;
            return item;
        }


        #region Origem

        public string Texto
        {
            get
            {
                return Internal.Origem.Text;
            }
            set
            {
                Internal.Origem.Text = value;
            }
        }

        public string Assunto
        {
            get
            {
                return Internal.Origem.Assunto;
            }
            set
            {
                Internal.Origem.Assunto = value;
            }
        }

        /// <summary>
        /// Maps the message type to the origin's refMensagemTipoAslng value as a long.
        /// </summary>
        public long Tipo
        {
            get
            {
                return Internal.Origem.refMensagemTipoAslng;
            }
            set
            {
                Internal.Origem.refMensagemTipoAslng = value;
            }
        }

        public long RemetenteID
        {
            get
            {
                return Internal.Origem.refRemetente;
            }
            set
            {
                Internal.Origem.refRemetente = value;
            }
        }

        /// <summary>
        /// RemetenteNome, DestinatariosNome and EmRespostaA ignore assignments, and EmRespostaA
        /// always returns null.
        /// </summary>
        public string RemetenteNome
        {
            get
            {
                return Internal.Origem.Remetente.Nome;
            }
            set
            {
            }
        }

        public string DestinatariosNome
        {
            get
            {
                return Internal.Origem.DestinatariosNomeResumido;
            }
            set
            {
            }
        }

        public WebMensagem EmRespostaA
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public bool IsResposta
        {
            get
            {
                return this.Internal.Origem.IsResposta;    
            }
        }

        #endregion

        /// <summary>
        /// ID here is an origin ID; an unknown ID yields an empty list, otherwise each of the
        /// origin's RespostasPossiveis is wrapped in order.
        /// </summary>
        public List<WebMensagenRespostaPossivel> GetRespostaPossiveis(long ID)
        {
            MensagemOrigem origem = new MensagemOrigem(Sige3AppBase.Database);
            List<WebMensagenRespostaPossivel> lista = new List<WebMensagenRespostaPossivel>();
            if (!origem.Select(ID))
                return lista;
            WebMensagenRespostaPossivel wmr;
            foreach (var item in origem.RespostasPossiveis)
            {
                wmr = new WebMensagenRespostaPossivel();
                wmr.Internal = item;
                lista.Add(wmr);
            }
            return lista;
        }


        /// <summary>
        /// Marks a destination record as read with Sige3AppBase.Now and saves it, returning false
        /// when no record has that ID; calling it again overwrites the earlier read time.
        /// </summary>
        public bool DarComoLida(long ID)
        {
            MensagemDestino mdest = new MensagemDestino(Sige3AppBase.Database);
            if(mdest.Select(ID))
            {
                mdest.DataLeitura = Sige3AppBase.Now;
                mdest.Update();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hides a received message by setting deleted to Inativo and saving, rather than removing
        /// the row; returns false when the ID is not found.
        /// </summary>
        public bool ApagarRecebida(long ID)
        {
            MensagemDestino mdest = new MensagemDestino(Sige3AppBase.Database);
            if (mdest.Select(ID))
            {
                mdest.deleted = QuabeLor.Data.Deleteds.Inativo;
                mdest.Update();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes an origin ID and hides the sender's copy in MensagemEnviada; both an unknown ID
        /// and an origin without MensagemEnviada fall through to the single return false.
        /// </summary>
        public bool ApagarEnviada(long ID)
        {
            MensagemOrigem moriginal = new MensagemOrigem(Sige3AppBase.Database);
            if (moriginal.Select(ID))
                if (moriginal.MensagemEnviada != null)
                {
                    moriginal.MensagemEnviada.deleted = QuabeLor.Data.Deleteds.Inativo;
                    moriginal.MensagemEnviada.Update();
                    return true;
                }
            return false;
        }



    }



}
