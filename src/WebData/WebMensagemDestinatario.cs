/*
 * Describes one message recipient, copying its kind (Utilizador, Grupo or Turma), ID and name into
 * plain fields when an object is attached through SetInternal. Those fields, not Internal, back
 * the public properties, so they keep their values independent of later changes to the wrapped
 * object.
 */
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Business.Turmas;
using QuabeLor.Types.Enums2;

namespace WebData
{
    public class WebMensagemDestinatario : WebBase
    {
        int _Tipo;
        UtilizadorGrupoTipos _TipoGrupo = UtilizadorGrupoTipos.No;

        long _ID;
        string _Nome;
        int _TipoMensagem;



        [System.Xml.Serialization.XmlIgnore]
        new public IMessageReceiver Internal
        {
            get
            {
                return (IMessageReceiver)base.Internal;
            }
            set
            {
                base.Internal = value;
            }
        }

        /// <summary>
        /// The type checks are independent, so an object matching several types ends with the last
        /// match, and one matching none keeps the previous Tipo. ID and Nome are copied only from
        /// an IMessageReceiver, and TipoGrupo changes only for a UtilizadorGrupo.
        /// </summary>
        protected override object SetInternal(object obj)
        {
            if (obj is Utilizador)
                this.TipoAsEnum = TipoDestinatario.Utilizador;
            if (obj is UtilizadorGrupo)
            {
                this.TipoAsEnum = TipoDestinatario.Grupo;
                this.TipoGrupo = (obj as UtilizadorGrupo).Tipo;
            }
            if (obj is Turma)
                this.TipoAsEnum = TipoDestinatario.Turma;
            if (obj is IMessageReceiver)
            {
                this.ID = (obj as IMessageReceiver).ID;
                this.Nome = (obj as IMessageReceiver).Nome;
            }
            return base.SetInternal(obj);
        }

        /// <summary>
        /// Shares the backing field with Tipo, seen as a TipoDestinatario; Tipo exposes the raw
        /// int, which starts at 0.
        /// </summary>
        internal TipoDestinatario TipoAsEnum
        {
            get
            {
                return (TipoDestinatario)_Tipo;
            }
            set
            {
                _Tipo = (int)value;
            }
        }


        public int Tipo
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


        public string Nome
        {
            get
            {
                return _Nome;
            }
            set
            {
                _Nome = value;
            }
        }

        /// <summary>
        /// Not set by SetInternal; it holds only what a caller assigns.
        /// </summary>
        public int TipoMensagem
        {
            get
            {
                return _TipoMensagem;
            }
            set
            {
                _TipoMensagem = value;
            }
        }

        /// <summary>
        /// Stays UtilizadorGrupoTipos.No for recipients that are not a UtilizadorGrupo.
        /// </summary>
        public UtilizadorGrupoTipos TipoGrupo
        {
            get
            {
                return _TipoGrupo;
            }
            set
            {
                _TipoGrupo = value;
            }
        }
    }
}
