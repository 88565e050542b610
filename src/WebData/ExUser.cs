/*
 * Exposes a user record (Utilizador) and its card (Cartao) as flat properties for web output.
 * Almost every property reads straight through Internal or InternalCard. Only Morada, Nome and
 * NumeroCartao pass writes on; the other setters are empty and drop assigned values. The card is
 * taken from the user once and cached in _Card, so the user should be assigned through Internal
 * before any card property is read.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;
using WebData.External;

/// <summary>
/// Summary description for ExUser
/// </summary>
namespace WebData
{
    class ExUser : WebBase, IExUser    
    {
        /// <summary>
        /// Cache for InternalCard; it is filled on first access and never reset, even if Internal
        /// is later replaced.
        /// </summary>
        private Cartao _Card;

        public ExUser()
        {
        }

        /// <summary>
        /// Hides the base Internal behind a typed view; XmlIgnore keeps the wrapped business object
        /// out of XML output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public new Utilizador Internal   
        {           
            get
            {
                // When nothing is assigned, a new Utilizador is returned without being stored in
                // base.Internal, so each such access yields a separate, unsaved instance.
                if (base.Internal == null)return new Utilizador(Sige3AppBase.Database);

                // The cast throws InvalidCastException if base.Internal holds some other type.
                return (Utilizador)base.Internal; 
            } 
            set
            {
                base.Internal = value;
            }
        }

        private Cartao InternalCard
        {
            get
            {
                if (_Card == null)
                {
                    // Uses the user's own card the first time; a null card falls through to the
                    // placeholder below.
                    _Card = Internal.Cartao;
                    if (_Card == null)
                    {
                        // A blank Cartao stands in so the card properties still return values, and
                        // ErrorMessage records that the user had no card. Because _Card is now
                        // set, this branch runs at most once per instance.
                        _Card = new Cartao(Sige3AppBase.Database);
                        ErrorMessage = "Cartao Null";
                    }
                }
                return _Card;
            }
        }

        public string Morada
        {
            get
            {
                // Reads the full address from GetMoradaCompleta but writes only Morada, so a value
                // set here may not read back unchanged.
                return Internal.GetMoradaCompleta();
            }
            set
            {
                Internal.Morada = value;
            }
        }

        public long UtilizadorID
        {
            get
            {
                return Internal.UtilizadorID;
            }
            // The empty setter discards assignments; a public setter lets XmlSerializer include
            // the property, because it only serializes public read/write properties.
            set{}
        }

        public string BI
        {
            get
            {
                return Internal.BI;
            }
            set{}
        }

        public string BIArquivo
        {
            get
            {
                return Internal.BIArquivo;
            }
            set{}
        }

        public DateTime BIDataEmissao
        {
            get
            {
                return Internal.BIDataEmissao;
            }
            set{}
        }

        public DateTime BIValidade
        {
            get
            {
                return Internal.BIValidade;
            }
            set{}
        }

        public long NumeroCartao
        {
            get
            {
                // Goes through InternalCard, so for a user with no card this returns the
                // placeholder card's number and sets ErrorMessage.
                return InternalCard.CardNumber;
            }
            set
            {
                InternalCard.CardNumber = value;
            }
        }

        public string Nome
        {
            get
            {
                // Reads NomeCompleto but writes Nome, the same read/write difference as Morada.
                return Internal.NomeCompleto;
            }
            set
            {
               Internal.Nome=value ;
            }
        }

        public DateTime ValidadeCartao
        {
            get
            {
                return InternalCard.DataValidade;
            }
            set{}
        }

        public bool AcessoAlmoco
        {
            get
            {
                // The four access flags come from the user's UtilizadorAnoLectivo record, not from
                // the user itself.
                return Internal.UtilizadorAnoLectivo.AcessoAlmoco;
            }
            set{}
        }

        public bool AcessoUltimoTempo
        {
            get
            {
                return Internal.UtilizadorAnoLectivo.AcessoUltimoTempo;
            }
            set{}
        }

        public bool AcessoFuros
        {
            get
            {
                return Internal.UtilizadorAnoLectivo.AcessoFuros;
            }
            set{}
        }

        public bool AcessoLivre
        {
            get
            {
                return Internal.UtilizadorAnoLectivo.AcessoLivre;
            }
            set{}
        }

        public string TelefoneCasa
        {
            get
            {
                return Internal.TelCasa;
            }
            set{}
        }

        public string TelefoneEmprego
        {
            get
            {
                return Internal.TelEmprego;
            }
            set{}
        }

        public string Telemovel
        {
            get
            {
                return Internal.Telemovel;
            }
            set{}
        }

        public string Email
        {
            get
            {
                return Internal.Email;
            }
            set{}
        }

        public string EncarregadoDeEducacao
        {
            get
            {
                return Internal.EncEducacao;
            }
            set{}
        }
        #region Implementação de IExUser

        public List<Utilizador> GetByName(string Name)
        {
            throw new NotImplementedException("GetByName");
        }

        public Utilizador GetByProcesso(string Name)
        {
            throw new NotImplementedException("GetByProcesso");
        }

        public Utilizador GetByBI(string Name)
        {
            throw new NotImplementedException("GetByBI");
        }
        
        public Utilizador MakeCard(long UtilizadorID, DateTime Validade)
        {
            throw new NotImplementedException("SetCard");
        }

        public Utilizador SetCardValidity(long UtilizadorID, DateTime Validade)
        {
            throw new NotImplementedException("SetCardValidity");
        }

        public Utilizador BlockUser(long UtilizadorID)
        {
            throw new NotImplementedException("BlockUser");
        }
        
        public Utilizador CreateUser(string Nome,string Processo,string BI, DateTime ValidadeCartao)
        {
            throw new NotImplementedException("CreateUser");
        }
        #endregion
    }
}
