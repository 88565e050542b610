using System;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Turmas
{
    public class Turma : tblTurma, IMessageReceiver
    {
        public Turma()
        {
        }

        public Turma(Database db)
            : base(db)
        {
        }

        public static Turma GetByID(Database db, long id)
        {
            return Obter<Turma>(db, id);
        }

        /// <summary>
        /// Gives the message to every user of the class.
        /// </summary>
        public bool Enviar(MensagemOrigem mensagem)
        {
            UtilizadorList membros = new UtilizadorList(Database);
            membros.SelectByTurma(this);
            return mensagem.Entregar(membros.ConvertAll(u => u.ID));
        }
    }

    public class TurmaList : DataList<Turma>
    {
        public TurmaList()
        {
        }

        public TurmaList(Database db)
            : base(db)
        {
        }

        public void SelectByUtilizador(long utilizadorID)
        {
            Select("ID IN (SELECT refTurma FROM TurmaUtilizador WHERE deleted = 0 AND refUtilizador = @p0) ORDER BY Nome", utilizadorID);
        }
    }

    /// <summary>
    /// A school grade (all the classes of one year), as a message can be sent to it.
    /// </summary>
    public class AnoEscolaridade : tblAnoEscolaridade, IMessageReceiver
    {
        public AnoEscolaridade()
        {
        }

        public AnoEscolaridade(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// Gives the message to every user of the grade's classes.
        /// </summary>
        public bool Enviar(MensagemOrigem mensagem)
        {
            UtilizadorList membros = new UtilizadorList(Database);
            membros.SelectByAnoEscolaridade(ID);
            return mensagem.Entregar(membros.ConvertAll(u => u.ID));
        }
    }
}
