using System;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Mensagens2
{
    public enum MensagemTipos
    {
        Informativa = 1,
        Mensagem = 2,
        Pergunta = 3,
        Comunicado = 4
    }

    /// <summary>
    /// Who a message can be sent to: a user, a class, a group or a school grade.
    /// </summary>
    public interface IMessageReceiver
    {
        long ID { get; set; }
        string Nome { get; set; }
        bool Enviar(MensagemOrigem mensagem);
    }

    /// <summary>
    /// A message as its sender wrote it; each recipient gets a MensagemDestino of it.
    /// </summary>
    public class MensagemOrigem : tblMensagemOrigem
    {
        public MensagemOrigem()
        {
        }

        public MensagemOrigem(Database db)
            : base(db)
        {
        }

        public static MensagemOrigem GetByID(long id)
        {
            return Obter<MensagemOrigem>(Sige3AppBase.Database, id);
        }

        public long refMensagemTipoAslng
        {
            get { return (long)refMensagemTipo; }
            set { refMensagemTipo = (MensagemTipos)value; }
        }

        public Utilizador Remetente
        {
            get { return Obter<Utilizador>(Database, refRemetente); }
        }

        public bool IsResposta
        {
            get { return refEmRespostaA != 0; }
        }

        public MensagemDestinoList Destinatarios
        {
            get
            {
                MensagemDestinoList lst = new MensagemDestinoList(Database);
                lst.SelectByOrigem(ID);
                return lst;
            }
        }

        public string NomePara
        {
            get { throw new NotImplementedException(); }
        }

        public string DestinatariosNomeResumido
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The sender's copy in its sent messages, null once deleted.
        /// </summary>
        public MensagemEnviada MensagemEnviada
        {
            get { throw new NotImplementedException(); }
        }

        public MensagenPerguntaRepostasPossivelList RespostasPossiveis
        {
            get
            {
                MensagenPerguntaRepostasPossivelList lst = new MensagenPerguntaRepostasPossivelList(Database);
                lst.SelectByOrigem(ID);
                return lst;
            }
        }

        public bool Enviar(IMessageReceiver destinatario)
        {
            throw new NotImplementedException();
        }
    }

    public class MensagemOrigemList : DataList<MensagemOrigem>
    {
        public MensagemOrigemList()
        {
        }

        public MensagemOrigemList(Database db)
            : base(db)
        {
        }
    }

    /// <summary>
    /// A message in a recipient's inbox.
    /// </summary>
    public class MensagemDestino : tblMensagemDestino
    {
        private MensagemOrigem _Origem;

        public MensagemDestino()
        {
        }

        public MensagemDestino(Database db)
            : base(db)
        {
        }

        public static MensagemDestino GetByID(long id)
        {
            return Obter<MensagemDestino>(Sige3AppBase.Database, id);
        }

        public MensagemOrigem Origem
        {
            get { return _Origem ?? (_Origem = Obter<MensagemOrigem>(Database, refMensagemOrigem)); }
            set
            {
                _Origem = value;
                refMensagemOrigem = value == null ? 0 : value.ID;
            }
        }

        public string Assunto
        {
            get { return Origem == null ? "" : Origem.Assunto; }
        }

        public string NomeDe
        {
            get { throw new NotImplementedException(); }
        }

        public void SetLida(DateTime data)
        {
            DataLeitura = data;
        }
    }

    public class MensagemDestinoList : DataList<MensagemDestino>
    {
        public MensagemDestinoList()
        {
        }

        public MensagemDestinoList(Database db)
            : base(db)
        {
        }

        public void SelectByOrigem(long origemID)
        {
            Select("refMensagemOrigem = @p0 ORDER BY ID", origemID);
        }
    }

    /// <summary>
    /// The sender's copy of a message it sent.
    /// </summary>
    public class MensagemEnviada : tblMensagemEnviada
    {
        public MensagemEnviada()
        {
        }

        public MensagemEnviada(Database db)
            : base(db)
        {
        }
    }

    /// <summary>
    /// An answer offered with a question.
    /// </summary>
    public class MensagenPerguntaRepostasPossivel : tblMensagenPerguntaRepostasPossivel
    {
        public MensagenPerguntaRepostasPossivel()
        {
        }

        public MensagenPerguntaRepostasPossivel(Database db)
            : base(db)
        {
        }
    }

    public class MensagenPerguntaRepostasPossivelList : DataList<MensagenPerguntaRepostasPossivel>
    {
        public MensagenPerguntaRepostasPossivelList()
        {
        }

        public MensagenPerguntaRepostasPossivelList(Database db)
            : base(db)
        {
        }

        public void SelectByOrigem(long origemID)
        {
            Select("refMensagemOrigem = @p0 ORDER BY ID", origemID);
        }
    }
}
