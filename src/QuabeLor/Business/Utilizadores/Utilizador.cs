/*
 * Represents a school user and reaches everything tied to them: card, accounts, school-year
 * settings, classes and timetable, groups, meals, canteens, messages and expiring points. Most
 * related data is queried again on each read. The card, once found, and the group and meal objects
 * are kept on the instance. GetForcedConta creates accounts on demand by inserting a plan and then
 * an account row, and Carregamento uses it to top up the current account. The static finders and
 * UtilizadorList's selectors load users by ID, code, external ID, process number, third party,
 * group, grade or class.
 */
using System;
using System.Drawing;
using System.IO;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Escaloes;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Planos;
using QuabeLor.Business.NotasFaltas;
using QuabeLor.Business.Sistema;
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Business.Utilizadores.Horarios;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Utilizadores;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>
    /// A person of the school: student, staff, guardian's account holder or pool visitor.
    /// </summary>
    public class Utilizador : tblUtilizador, IMessageReceiver
    {
        /// <summary>
        /// Filled by the Cartao getter; SetCartao replaces it.
        /// </summary>
        private Cartao _Cartao;
        /// <summary>
        /// This and _Grupos are built on first use and kept for the life of this object.
        /// </summary>
        private Utilizador_Refeicoes _Refeicoes;
        private UtilizadorGrupos _Grupos;

        public Utilizador()
        {
        }

        public Utilizador(Database db)
            : base(db)
        {
        }

        public long UtilizadorID
        {
            get { return ID; }
        }

        public int TipoAsInt
        {
            get { return (int)Tipo; }
        }

        public bool IsAluno
        {
            get { return Tipo == UtilizadorTipos.Aluno; }
        }

        /// <summary>
        /// The user's current card: the newest one that is not deleted, or null. It is read once,
        /// so changes made through it stay on the same object until a new card is given.
        /// </summary>
        public Cartao Cartao
        {
            get
            {
                // A null result is not remembered, so a user with no card queries again on every
                // read.
                if (_Cartao == null) _Cartao = CartaoList.GetByUtilizador(Database, ID);
                return _Cartao;
            }
        }

        internal void SetCartao(Cartao cartao)
        {
            _Cartao = cartao;
        }

        public long CardNumber
        {
            // 0 stands for no card.
            get { return Cartao == null ? 0 : Cartao.CardNumber; }
        }

        public string GetMoradaCompleta()
        {
            // string.Join turns null parts into empty strings and only the ends are trimmed, so a
            // missing middle part leaves two spaces.
            return string.Join(" ", new[] { Morada, CodigoPostal, Localidade }).Trim();
        }

        /// <summary>
        /// The user's current account, or null when none is set up.
        /// </summary>
        public UtilizadorConta Conta
        {
            get { return GetConta(ContaTipos.Corrente); }
        }

        public UtilizadorContaList ContaList
        {
            get
            {
                UtilizadorContaList lst = new UtilizadorContaList(Database);
                lst.SelectByUtilizador(ID);
                return lst;
            }
        }

        /// <summary>
        /// Runs ContaList, a fresh query ordered by Tipo then ID, and returns the first account of
        /// that type or null, whatever its Equitrac sector.
        /// </summary>
        public UtilizadorConta GetConta(ContaTipos tipo)
        {
            return ContaList.Find(c => c.Tipo == tipo);
        }

        /// <summary>
        /// The account of this type, created (with its plan) when the user has none.
        /// </summary>
        public UtilizadorConta GetForcedConta(ContaTipos tipo)
        {
            return GetForcedConta(tipo, 0);
        }

        /// <summary>
        /// The account of this type (and Equitrac sector), created with its plan when missing.
        /// </summary>
        public UtilizadorConta GetForcedConta(ContaTipos tipo, long refSectorEquitrac)
        {
            // Type and sector are matched together; the one-argument overload passes sector 0,
            // which is what non-Equitrac accounts are created with here.
            UtilizadorConta conta = ContaList.Find(c => c.Tipo == tipo && c.refSectorEquitrac == refSectorEquitrac);
            if (conta != null) return conta;
            // The plan is named after the user followed by " - Corrente" for a current account.
            // Nome is used only when NomeCompleto is null.
            Plano plano = new Plano(Database) { Nome = (NomeCompleto ?? Nome) + " - " + tipo, Tipo = (int)tipo };
            // The plan goes in first because the account stores its ID; either failed insert
            // throws with that row's error message.
            if (plano.Insert() <= 0) throw new InvalidOperationException(plano.ErrorMsg());
            conta = new UtilizadorConta(Database) { refUtilizador = ID, refPlano = plano.ID, Tipo = tipo, refSectorEquitrac = refSectorEquitrac };
            if (conta.Insert() <= 0) throw new InvalidOperationException(conta.ErrorMsg());
            return conta;
        }

        /// <summary>
        /// Tops the user's current account up (created when missing); null when it fails.
        /// </summary>
        public Documento Carregamento(bool startTrans, decimal valor)
        {
            // GetForcedConta can throw when it has to create the account, and that exception is
            // not caught here.
            return GetForcedConta(ContaTipos.Corrente).Carregamento(startTrans, valor, null).Value;
        }

        public UtilizadorClasse UtilizadorClasse
        {
            get { return Obter<UtilizadorClasse>(Database, refUtilizadorClasse); }
        }

        /// <summary>
        /// The user's settings for the active school year; an empty row when there are none.
        /// </summary>
        public UtilizadorAnoLectivo UtilizadorAnoLectivo
        {
            get
            {
                UtilizadorAnoLectivoList lst = new UtilizadorAnoLectivoList(Database);
                // The active school year is read from Sige3AppBase.AnoLectivoID at the time of
                // each read.
                lst.SelectByUtilizadorAnoLectivo(ID, Sige3AppBase.AnoLectivoID);
                // An unsaved new row is returned when none exists, so callers such as GetHorario
                // can read its fields without a null check.
                return lst.Count > 0 ? lst[0] : new UtilizadorAnoLectivo(Database);
            }
        }

        public dbEscalao EscalaoPrincipal
        {
            get { return Obter<dbEscalao>(Database, refEscalao); }
            // Setting null clears the link by storing 0.
            set { refEscalao = value == null ? 0 : value.ID; }
        }

        public Operador Operador
        {
            get { return Obter<Operador>(Database, refOperador); }
        }

        public bool IsOperador()
        {
            // 0 marks a user who is not an operator.
            return refOperador != 0;
        }

        public Bitmap ImagemBmp
        {
            get
            {
                tblImagem img = Obter<tblImagem>(Database, refImagem);
                // No image row, or one with no bytes, gives null instead of a Bitmap.
                if (img == null || img.Dados == null || img.Dados.Length == 0) return null;
                // Each read decodes a new Bitmap from the stored bytes.
                return new Bitmap(new MemoryStream(img.Dados));
            }
        }

        /// <summary>
        /// The points earned that expire within the next 30 days, as a message; empty when none.
        /// </summary>
        public string AlertaPontosExpirar()
        {
            DateTime hoje = Sige3AppBase.Now.Date;
            // Sums points whose Validade falls from today up to, but excluding, today plus 31
            // days, so today through day 30 count: on 1 March that is 1 March to 31 March.
            object o = Database.ExecuteScalar("SELECT SUM(PontosGanhos) FROM BonificacaoContaCorrente WHERE deleted = 0 AND refUtilizador = @p0 AND Validade >= @p1 AND Validade < @p2",
                ID, hoje, hoje.AddDays(31));
            long pontos = o == null ? 0 : Convert.ToInt64(o);
            if (pontos <= 0) return "";
            // The date shown is the last day the query counts, formatted dd-MM-yyyy.
            return string.Format("Tem {0} pontos que expiram até {1:dd-MM-yyyy}.", pontos, hoje.AddDays(30));
        }

        public TurmaList Turmas
        {
            get
            {
                TurmaList lst = new TurmaList(Database);
                lst.SelectByUtilizador(ID);
                return lst;
            }
        }

        public HorarioList Horario
        {
            get { return GetHorario(); }
        }

        /// <summary>
        /// The user's timetable: the classes' when the school year says so, else the user's own.
        /// </summary>
        public HorarioList GetHorario()
        {
            HorarioList lst = new HorarioList(Database);
            // UsaHorarioTurma comes from the current school year's row; with no row, the new empty
            // one decides the branch.
            if (UtilizadorAnoLectivo.UsaHorarioTurma) lst.SelectByTurmas(Turmas);
            else lst.SelectByUtilizador(this);
            return lst;
        }

        public UtilizadorAcessoList Acessos
        {
            get
            {
                UtilizadorAcessoList lst = new UtilizadorAcessoList(Database);
                lst.SelectRowByUtilizador(ID);
                return lst;
            }
        }

        public UtilizadorGrupos Grupos
        {
            get
            {
                if (_Grupos == null) _Grupos = new UtilizadorGrupos(this);
                return _Grupos;
            }
        }

        public Utilizador_Refeicoes Refeicoes
        {
            get
            {
                if (_Refeicoes == null) _Refeicoes = new Utilizador_Refeicoes(this);
                return _Refeicoes;
            }
        }

        public Utilizador_Refeicoes GetRefeicoes()
        {
            return Refeicoes;
        }

        public UtilizadorRefeitorios Refeitorios
        {
            // Unlike Grupos and Refeicoes, a new wrapper is built on every read.
            get { return new UtilizadorRefeitorios(this); }
        }

        public RefeitorioList GetRefeitorios()
        {
            return Refeitorios.Refeitorios;
        }

        public MensagemDestinoList GetMensagens()
        {
            MensagemDestinoList lst = new MensagemDestinoList(Database);
            lst.SelectRecebidas(ID);
            return lst;
        }

        public MensagemOrigemList GetMensagensEnviadas()
        {
            MensagemOrigemList lst = new MensagemOrigemList(Database);
            lst.SelectEnviadas(ID);
            return lst;
        }

        /// <summary>
        /// The class director of the user's first class with one, or null.
        /// </summary>
        public Utilizador GetDirectorTurma()
        {
            // Classes come ordered by name, so this picks the first class by name that has a
            // director.
            Turma t = Turmas.Find(x => x.refDirectorTurma != 0);
            return t == null ? null : Obter<Utilizador>(Database, t.refDirectorTurma);
        }

        public Utilizador GetGestorConta()
        {
            return Obter<Utilizador>(Database, refGestorConta);
        }

        public bool Enviar(MensagemOrigem mensagem)
        {
            // A single user delivers the message only to itself.
            return mensagem.Entregar(new[] { ID });
        }

        public static Utilizador GetByID(long id)
        {
            return GetByID(Sige3AppBase.Database, id);
        }

        public static Utilizador GetByID(Database db, long id)
        {
            return Obter<Utilizador>(db, id);
        }

        public static Utilizador Select(Database db, long id)
        {
            return Obter<Utilizador>(db, id);
        }

        public static Utilizador GetByCodigo(string codigo)
        {
            UtilizadorList lst = new UtilizadorList(Sige3AppBase.Database);
            lst.SelectByCodigo(codigo);
            // With duplicate codes, the first row returned wins.
            return lst.Count > 0 ? lst[0] : null;
        }

        public static Utilizador GetByExternalID(string externalID)
        {
            UtilizadorList lst = new UtilizadorList(Sige3AppBase.Database);
            lst.SelectByExternalID(externalID);
            return lst.Count > 0 ? lst[0] : null;
        }

        /// <summary>
        /// The user with this process number: of any type for tipo 0, the student for a guardian
        /// (who signs in with the student's number), else of that type.
        /// </summary>
        public static Utilizador GetByProcessoTipo(long processo, int tipo)
        {
            UtilizadorList lst = new UtilizadorList(Sige3AppBase.Database);
            if (tipo == 0)
                lst.SelectByProcesso(processo);
            else
                lst.SelectByProcessoTipo(processo, tipo == (int)enumUtilizadorTipo.Encarregado ? (int)UtilizadorTipos.Aluno : tipo);
            // Both selectors order by ID, so the lowest matching ID is returned.
            return lst.Count > 0 ? lst[0] : null;
        }
    }

    public class UtilizadorList : DataList<Utilizador>
    {
        public UtilizadorList()
        {
        }

        public UtilizadorList(Database db)
            : base(db)
        {
        }

        public void SelectByCodigo(string codigo)
        {
            Select("Codigo = @p0", codigo);
        }

        public void SelectByProcesso(long processo)
        {
            Select("Processo = @p0 ORDER BY ID", processo);
        }

        public void SelectByProcessoTipo(long processo, int tipo)
        {
            Select("Processo = @p0 AND Tipo = @p1 ORDER BY ID", processo, tipo);
        }

        public void SelectByBI(string bi)
        {
            Select("BI = @p0", bi);
        }

        public void SelectByNomeCompleto(string nome)
        {
            Select("NomeCompleto = @p0", nome);
        }

        public void SelectByExternalID(string externalID)
        {
            Select("ExternalID = @p0", externalID);
        }

        public void SelectRowByTerceiro(long terceiroID)
        {
            Select("refTerceiro = @p0", terceiroID);
        }

        public void SelectByGrupo(UtilizadorGrupo grupo)
        {
            // A null group is queried as group 0 instead of throwing.
            Select("ID IN (SELECT refUtilizador FROM UtilizadorGrupoUtilizador WHERE deleted = 0 AND refUtilizadorGrupo = @p0)", grupo == null ? 0 : grupo.ID);
        }

        public void SelectByAnoEscolaridade(long anoEscolaridadeID)
        {
            // Goes from grade to classes to members, skipping deleted classes and deleted
            // memberships. A user in two classes of the grade appears once, since IN matches on
            // ID.
            Select("ID IN (SELECT refUtilizador FROM TurmaUtilizador WHERE deleted = 0 AND refTurma IN (SELECT ID FROM Turma WHERE deleted = 0 AND refAnoEscolaridade = @p0))", anoEscolaridadeID);
        }

        public void SelectByTurma(Turma turma)
        {
            // Same null handling as SelectByGrupo.
            Select("ID IN (SELECT refUtilizador FROM TurmaUtilizador WHERE deleted = 0 AND refTurma = @p0)", turma == null ? 0 : turma.ID);
        }
    }
}
