using System;
using System.Collections.Generic;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Mensagens2
{
    public enum MensagemTipos
    {
        Indefinida = 0,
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
        private MensagemEnviada _MensagemEnviada;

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

        private List<string> NomesDestinatarios()
        {
            return Destinatarios.ConvertAll(d =>
            {
                Utilizador u = Obter<Utilizador>(Database, d.refDestinatario);
                return u == null ? "" : u.Nome;
            });
        }

        /// <summary>
        /// The recipients' names, comma separated.
        /// </summary>
        public string NomePara
        {
            get { return string.Join(", ", NomesDestinatarios().ToArray()); }
        }

        /// <summary>
        /// The first recipient's name and how many others there are.
        /// </summary>
        public string DestinatariosNomeResumido
        {
            get
            {
                List<string> nomes = NomesDestinatarios();
                if (nomes.Count <= 1) return nomes.Count == 0 ? "" : nomes[0];
                return nomes[0] + " e mais " + (nomes.Count - 1);
            }
        }

        /// <summary>
        /// The sender's copy in its sent messages, null once deleted. The same object is given
        /// back, so a change made through it is the one Update saves.
        /// </summary>
        public MensagemEnviada MensagemEnviada
        {
            get
            {
                if (_MensagemEnviada == null)
                    _MensagemEnviada = DataList<MensagemEnviada>.Query(Database, "refMensagemOrigem = @p0 ORDER BY ID", ID).Find(m => true);
                return _MensagemEnviada;
            }
        }

        /// <summary>
        /// Gives the message to each user once, and keeps the sender's copy; false when there is
        /// no one to give it to.
        /// </summary>
        internal bool Entregar(IEnumerable<long> utilizadores)
        {
            bool entregue = false;
            foreach (long id in utilizadores)
            {
                if (Destinatarios.Exists(d => d.refDestinatario == id)) continue;
                MensagemDestino d = new MensagemDestino(Database) { refMensagemOrigem = ID, refDestinatario = id };
                if (d.Insert() <= 0) throw new InvalidOperationException(d.ErrorMsg());
                entregue = true;
            }
            if (entregue && MensagemEnviada == null)
            {
                MensagemEnviada copia = new MensagemEnviada(Database) { refMensagemOrigem = ID };
                if (copia.Insert() <= 0) throw new InvalidOperationException(copia.ErrorMsg());
            }
            return entregue;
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
            return destinatario != null && destinatario.Enviar(this);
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

        /// <summary>
        /// What the user sent and still keeps, newest first.
        /// </summary>
        public void SelectEnviadas(long remetenteID)
        {
            Select("refRemetente = @p0 AND ID IN (SELECT refMensagemOrigem FROM MensagemEnviada WHERE deleted = 0) ORDER BY DataEnvio DESC, ID DESC", remetenteID);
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
            get { return Origem == null || Origem.Remetente == null ? "" : Origem.Remetente.Nome; }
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

        /// <summary>
        /// Every recipient of the message, those who deleted it from their inbox (Inativo) too.
        /// </summary>
        public void SelectByOrigem(long origemID)
        {
            Select("refMensagemOrigem = @p0 OR (deleted = @p1 AND refMensagemOrigem = @p0) ORDER BY ID", origemID, (int)Deleteds.Inativo);
        }

        /// <summary>
        /// The user's inbox, newest first.
        /// </summary>
        public void SelectRecebidas(long destinatarioID)
        {
            Select("refDestinatario = @p0 ORDER BY ID DESC", destinatarioID);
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
