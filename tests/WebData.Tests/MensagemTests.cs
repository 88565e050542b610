/*
 * Exercises the messaging layer against the database set up by TestBase. Messages are sent through
 * MensagemController and the Web* wrappers, then read back as inboxes, sent lists, details,
 * candidate recipients and soft deletions. xUnit builds a new instance for each test, so the
 * constructor gives every test the same fixture: five users, class 10A with Rui as director and
 * Ana and Bruno as members, and group Professores holding Rui and Gestora. Gestora is also set as
 * Ana's account manager. Each test sends its own messages first, and the numeric IDs it asserts
 * assume those message rows are numbered from 1.
 */
using System;
using System.Linq;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using Sige.pt.Business.DataObjects;
using WebData.SIGE.PT;
using Xunit;

namespace WebData.Tests
{
    public class MensagemTests : TestBase
    {
        /// <summary>
        /// Users are added in this order, and tests refer to them only through their stored IDs; 99
        /// and 999 are used as IDs that match nothing.
        /// </summary>
        private readonly Utilizador Ana, Rui, Secretaria, Bruno, Gestora;
        private readonly Turma Turma;
        private readonly UtilizadorGrupo Professores;

        public MensagemTests()
        {
            Ana = Add(new Utilizador(Db) { Nome = "Ana" });
            Rui = Add(new Utilizador(Db) { Nome = "Rui" });
            Secretaria = Add(new Utilizador(Db) { Nome = "Secretaria" });
            Bruno = Add(new Utilizador(Db) { Nome = "Bruno" });
            Gestora = Add(new Utilizador(Db) { Nome = "Gestora" });
            // Update is needed because Ana was stored before Gestora existed and had an ID; the
            // possible-recipient queries below list Gestora for Ana through this link.
            Ana.refGestorConta = Gestora.ID;
            Ana.Update();
            // Rui being director of Ana's class is what makes him appear under the class-director
            // role among Ana's recipients.
            Turma = Add(new Turma(Db) { Nome = "10A", refDirectorTurma = Rui.ID });
            Add(new tblTurmaUtilizador(Db) { refTurma = Turma.ID, refUtilizador = Ana.ID });
            Add(new tblTurmaUtilizador(Db) { refTurma = Turma.ID, refUtilizador = Bruno.ID });
            Professores = Add(new UtilizadorGrupo(Db) { Nome = "Professores" });
            // Only Rui and Gestora are in Professores, so a group send reaches them and neither
            // Ana nor Bruno.
            Add(new tblUtilizadorGrupoUtilizador(Db) { refUtilizador = Rui.ID, refUtilizadorGrupo = Professores.ID });
            Add(new tblUtilizadorGrupoUtilizador(Db) { refUtilizador = Gestora.ID, refUtilizadorGrupo = Professores.ID });
        }

        [Fact]
        public void InboxAndSentMessagesPaged()
        {
            // Arguments are sender, subject, text, the message being answered (0 for none) and
            // recipient; an unknown recipient gives a failed result with a message instead of
            // throwing.
            Assert.True(MensagemController.Enviar(Rui.ID, "Visita", "Às 9h", 0, Ana.ID).Ok);
            Assert.True(MensagemController.Enviar(Rui.ID, "Teste", "Sexta", 0, Bruno.ID).Ok);
            Assert.Equal("UtilizadorID desconhecido", MensagemController.Enviar(Rui.ID, "x", "x", 0, 999).Message);

            // On a received message Utilizadores holds the sender's name; on the sent lists it
            // holds the recipient's.
            Mensagem recebida = MensagemController.GetRecebidasByUtilizador(Ana.ID, 10, 0).Single();
            Assert.Equal("Rui", recebida.Utilizadores);
            Assert.False(recebida.Lida);
            // Sent messages come newest first, so Teste precedes Visita; with a count of 1 and a
            // skip of 1 the single result is Visita.
            Assert.Equal(new[] { "Teste", "Visita" }, MensagemController.GetEnviadasByUtilizador(Rui.ID, 10, 0).Select(m => m.Assunto));
            Assert.Equal("Visita", MensagemController.GetEnviadasByUtilizador(Rui.ID, 1, 1).Single().Assunto);

            WebMensagemList l = new WebMensagemList();
            l.SelectByDestinatarioID(Ana.ID);
            Assert.Equal("Às 9h", l.List.Single().Texto);
            Assert.Equal("Rui", l.List.Single().RemetenteNome);
            l = new WebMensagemList();
            l.SelectByRemetenteID(Rui.ID);
            Assert.Equal(new[] { "Bruno", "Ana" }, l.List.Select(m => m.DestinatariosNome));
        }

        [Fact]
        public void DetailWithPreviousAndNextReadingAndAnswers()
        {
            // The test uses 2 both as a received-message ID and as an origin ID, which holds only
            // because both sequences start at 1 here.
            MensagemController.Enviar(Rui.ID, "Um", "1", 0, Ana.ID);
            MensagemController.Enviar(Rui.ID, "Dois", "2", 0, Ana.ID);
            MensagemController.Enviar(Rui.ID, "Três", "3", 0, Ana.ID);
            Add(new MensagenPerguntaRepostasPossivel(Db) { refMensagemOrigem = 2, Texto = "Sim" });

            // Message 2 has 1 and 3 as its neighbours in Ana's inbox; the first sent message has
            // no previous one and reports 0, and an unknown ID yields null.
            MensagemDetalhe d = MensagemController.GetDetalheRecebida(2);
            Assert.Equal("2", d.Conteudo);
            Assert.Equal(Rui.ID, d.IDRemetente);
            Assert.Equal(1, d.MensagemAnterior);
            Assert.Equal(3, d.MensagemSeguinte);
            Assert.Equal(0, MensagemController.GetDetalheEnviada(1).MensagemAnterior);
            Assert.Null(MensagemController.GetDetalheRecebida(99));

            // SetLida stamps DataLeitura, checked against a one-minute window from
            // Sige3AppBase.Now, and Lida then shows true in the inbox; unknown IDs fail here and
            // in DarComoLida.
            Assert.True(MensagemController.SetLida(2).Ok);
            Assert.True(MensagemDestino.GetByID(2).DataLeitura > Sige3AppBase.Now.AddMinutes(-1));
            Assert.True(MensagemController.GetRecebidasByUtilizador(Ana.ID, 10, 0).Single(m => m.ID == 2).Lida);
            Assert.False(MensagemController.SetLida(99).Ok);
            Assert.True(new WebMensagem().DarComoLida(3));
            Assert.False(new WebMensagem().DarComoLida(99));
            // Possible answers are found by origin message ID, matching the refMensagemOrigem
            // given above.
            Assert.Equal("Sim", new WebMensagem().GetRespostaPossiveis(2).Single().Texto);
        }

        [Fact]
        public void SendingToAUserAClassOrAGroupAndReplying()
        {
            // Secretaria sends to the class, to the group and directly to Bruno; an unknown user
            // ID makes Enviar return false.
            Assert.True(Enviar(TipoDestinatario.Turma, Turma.ID));
            Assert.True(Enviar(TipoDestinatario.Grupo, Professores.ID));
            Assert.True(Enviar(TipoDestinatario.Utilizador, Bruno.ID));
            Assert.False(Enviar(TipoDestinatario.Utilizador, 999));

            // Counts follow from the fixture: Ana gets only the class message, Bruno the class and
            // direct ones, Gestora only the group one.
            Assert.Single(Ana.GetMensagens());
            Assert.Equal(2, Bruno.GetMensagens().Count);
            Assert.Single(Gestora.GetMensagens());
            Assert.True(Gestora.GetMensagens()[0].Origem.DataEnvio > Sige3AppBase.Now.AddMinutes(-1));

            // Ana answers by passing the ID of her received copy; the stored reply is flagged
            // IsResposta and its refEmRespostaA points at that copy's origin row, not at the copy.
            long original = Ana.GetMensagens()[0].ID;
            Assert.True(MensagemController.Enviar(Ana.ID, "Re", "Ok", original, Secretaria.ID).Ok);
            MensagemOrigem resposta = Ana.GetMensagensEnviadas().Single();
            Assert.True(resposta.IsResposta);
            Assert.Equal(MensagemDestino.GetByID(original).refMensagemOrigem, resposta.refEmRespostaA);
        }

        /// <summary>
        /// TipoGrupo carries the TipoDestinatario value as an int, and DestinatarioID is narrowed
        /// from long to int.
        /// </summary>
        private bool Enviar(TipoDestinatario tipo, long id)
        {
            WebEnviarMensagem m = new WebEnviarMensagem { Assunto = "Aviso", Texto = "Texto", RemetenteID = Secretaria.ID, TipoGrupo = (int)tipo, DestinatarioID = (int)id };
            return m.Enviar();
        }

        [Fact]
        public void PossibleRecipientsByPermissionAndSendingRule()
        {
            // The two permission rows differ only in DirectorTurma; the true call yields three
            // roles in the order asserted, and the false call yields two IDs, Secretaria then
            // Gestora.
            Add(new MensagemPermissaoAluno(Db) { Escola = true, DirectorTurma = true, GestorConta = true, refDestinatario = Secretaria.ID });
            Add(new MensagemPermissaoEncarregado(Db) { Escola = true, GestorConta = true, DestinatarioEscola = Secretaria.ID });
            // The rule so allows only Mensagem while tudo allows all four kinds; Rui is linked to
            // the group and to Ana under tudo, and to the class under so.
            MensagemRegraEnvio so = Add(new MensagemRegraEnvio(Db) { Nome = "Só mensagens", Mensagem = true });
            MensagemRegraEnvio tudo = Add(new MensagemRegraEnvio(Db) { Nome = "Tudo", Informativa = true, Mensagem = true, Pergunta = true, Comunicado = true });
            Add(new MensagemRegraEnvioDestinatario(Db) { refDestinatarioEscola = Rui.ID, refMensagemRegraEnvio = tudo.ID, refGrupo = Professores.ID });
            Add(new MensagemRegraEnvioDestinatario(Db) { refDestinatarioEscola = Rui.ID, refMensagemRegraEnvio = so.ID, refTurma = Turma.ID });
            Add(new MensagemRegraEnvioDestinatario(Db) { refDestinatarioEscola = Rui.ID, refMensagemRegraEnvio = tudo.ID, refUtente = Ana.ID });

            Assert.Equal(new[] { "Escola", "Diretor de turma", "Gestor de processo" }, MensagemController.GetDestinatariosPossiveis(true, Ana.ID).Select(e => e.Role));
            Assert.Equal(new[] { Secretaria.ID, Gestora.ID }, MensagemController.GetDestinatariosPossiveis(false, Ana.ID).Select(e => e.ID));

            WebMensagemDestinatarioList l = new WebMensagemDestinatarioList();
            l.SelectGruposByDestinatarioID(Rui.ID, 3);
            Assert.Equal("Professores", l.List.Single().Nome);
            l = new WebMensagemDestinatarioList();
            // Each Select call appends into the same list, yet the four calls leave a single class
            // entry, so the class link under the message-only rule matches just one of those
            // values.
            for (int tipo = 1; tipo <= 4; tipo++) l.SelectTurmasByDestinatarioID(Rui.ID, tipo);
            Assert.Equal((int)TipoDestinatario.Turma, l.List.Single().Tipo);
            l = new WebMensagemDestinatarioList();
            // For users, 4 finds Ana's link under the all-kinds rule, while 5 finds nothing.
            l.SelectUtilizadoresByDestinatarioID(Rui.ID, 4);
            Assert.Equal(Ana.ID, l.List.Single().ID);
            l = new WebMensagemDestinatarioList();
            l.SelectUtilizadoresByDestinatarioID(Rui.ID, 5);
            Assert.Empty(l.List);

            l = new WebMensagemDestinatarioList();
            l.SelectUtilizadoresByPermissoes(Ana.ID, true);
            Assert.Equal(new[] { "Secretaria", "Rui", "Gestora" }, l.List.Select(d => d.Nome));
        }

        [Fact]
        public void DeletedMessagesLeaveTheLists()
        {
            // Each message produces one received copy and one sent copy, and each copy is deleted
            // separately.
            MensagemController.Enviar(Rui.ID, "Visita", "Às 9h", 0, Ana.ID);
            MensagemController.Enviar(Rui.ID, "Teste", "Sexta", 0, Bruno.ID);
            WebMensagem w = new WebMensagem();

            Assert.True(w.ApagarRecebida(1));
            // Deletion is soft: the row stays, with deleted set to Deleteds.Inativo, and it
            // disappears from Ana's inbox while Rui's sent list still shows both messages.
            Assert.Equal((long)Deleteds.Inativo, Db.ExecuteScalar("SELECT deleted FROM MensagemDestino WHERE ID = 1"));
            Assert.Empty(MensagemController.GetRecebidasByUtilizador(Ana.ID, 10, 0));
            Assert.Equal(new[] { "Bruno", "Ana" }, MensagemController.GetEnviadasByUtilizador(Rui.ID, 10, 0).Select(m => m.Utilizadores));
            Assert.Equal(1, MensagemController.GetDetalheEnviada(2).MensagemAnterior);
            // Once sent message 1 is deleted, message 2 no longer has a previous neighbour and
            // reports 0; deleting either copy again returns false.
            Assert.True(w.ApagarEnviada(1));
            Assert.Equal("Teste", MensagemController.GetEnviadasByUtilizador(Rui.ID, 10, 0).Single().Assunto);
            Assert.Equal(0, MensagemController.GetDetalheEnviada(2).MensagemAnterior);
            Assert.False(w.ApagarEnviada(1));
            Assert.False(w.ApagarRecebida(1));
        }
    }
}
