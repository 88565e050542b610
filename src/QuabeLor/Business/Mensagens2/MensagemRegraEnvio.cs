using System;
using System.Collections.Generic;
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Mensagens2
{
    /// <summary>
    /// Which kinds of message a sending rule allows.
    /// </summary>
    public class MensagemRegraEnvio : tblMensagemRegraEnvio
    {
        public MensagemRegraEnvio()
        {
        }

        public MensagemRegraEnvio(Database db)
            : base(db)
        {
        }
    }

    /// <summary>
    /// Who a user (refDestinatarioEscola) may send messages to, under a rule: one user, class,
    /// group or school grade.
    /// </summary>
    public class MensagemRegraEnvioDestinatario : tblMensagemRegraEnvioDestinatario
    {
        public MensagemRegraEnvioDestinatario()
        {
        }

        public MensagemRegraEnvioDestinatario(Database db)
            : base(db)
        {
        }

        public MensagemRegraEnvio RegraEnvio
        {
            get { return Obter<MensagemRegraEnvio>(Database, refMensagemRegraEnvio); }
        }

        public Utilizador Utilizador
        {
            get { return Obter<Utilizador>(Database, refUtente); }
        }

        public Turma Turma
        {
            get { return Obter<Turma>(Database, refTurma); }
        }

        public UtilizadorGrupo Grupo
        {
            get { return Obter<UtilizadorGrupo>(Database, refGrupo); }
        }

        public AnoEscolaridade Ano
        {
            get { return Obter<AnoEscolaridade>(Database, refAnoEscolaridade); }
        }
    }

    public class MensagemRegraEnvioDestinatarioList : DataList<MensagemRegraEnvioDestinatario>
    {
        public MensagemRegraEnvioDestinatarioList()
        {
        }

        public MensagemRegraEnvioDestinatarioList(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// Who the user may send messages to, by rule.
        /// </summary>
        public static List<MensagemRegraEnvioDestinatario> GetDestinatarios(Database db, Utilizador remetente)
        {
            return Query(db, "refDestinatarioEscola = @p0 ORDER BY ID", remetente.ID);
        }
    }

    /// <summary>
    /// What students may send: to the school (Destinatario), their class director, their account
    /// manager.
    /// </summary>
    public class MensagemPermissaoAluno : tblMensagemPermissaoAluno
    {
        public MensagemPermissaoAluno()
        {
        }

        public MensagemPermissaoAluno(Database db)
            : base(db)
        {
        }

        public Utilizador Destinatario
        {
            get { return Obter<Utilizador>(Database, refDestinatario); }
        }
    }

    public class MensagemPermissaoAlunoList : DataList<MensagemPermissaoAluno>
    {
        public MensagemPermissaoAlunoList()
        {
        }

        public MensagemPermissaoAlunoList(Database db)
            : base(db)
        {
        }
    }

    /// <summary>
    /// What guardians may send: to the school (DestinatarioEscola), the class director, the
    /// account manager.
    /// </summary>
    public class MensagemPermissaoEncarregado : tblMensagemPermissaoEncarregado
    {
        public MensagemPermissaoEncarregado()
        {
        }

        public MensagemPermissaoEncarregado(Database db)
            : base(db)
        {
        }

        public Utilizador Utilizador
        {
            get { return Obter<Utilizador>(Database, DestinatarioEscola); }
        }
    }

    public class MensagemPermissaoEncarregadoList : DataList<MensagemPermissaoEncarregado>
    {
        public MensagemPermissaoEncarregadoList()
        {
        }

        public MensagemPermissaoEncarregadoList(Database db)
            : base(db)
        {
        }
    }
}
