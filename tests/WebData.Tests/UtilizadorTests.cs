/*
 * Exercises the web-facing classes against rows built directly in the per-test database. These are
 * WebUtilizador, WebEntidadeSenha, WebTerceiro, WebRegistaLogin, WebUtilizadorList and
 * SecurityController. Each test seeds users, cards, groups, plans or third parties with Add, calls
 * the web class, then re-reads rows to check what was stored. The checks cover login messages,
 * plain PINs replaced by salted SHA-256 hashes after a first successful login, login logs,
 * lockouts, request tokens and profile data. The last test names an accounts file in the
 * WEBDATA_CONTAS environment variable and runs a stub HTTP server for outside sign-in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Escaloes;
using QuabeLor.Business.NotasFaltas;
using QuabeLor.Business.Planos;
using QuabeLor.Business.RegistoAcessoInfo;
using QuabeLor.Business.Terceiros;
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;
using QuabeLor.Utils;
using WebData.SIGE.PT;
using Xunit;

namespace WebData.Tests
{
    public class UtilizadorTests : TestBase
    {
        /// <summary>
        /// The PIN and web password differ so card logins and guardian logins can be told apart;
        /// later tests look the user up by the default process number.
        /// </summary>
        private Utilizador Aluno(string pin = "1111", long processo = 1234)
        {
            return Add(new Utilizador(Db)
            {
                Codigo = "ana", Nome = "Ana", NomeCompleto = "Ana Maria Silva", Tipo = UtilizadorTipos.Aluno, Processo = processo,
                ExternalID = "EXT-9", Morada = "Rua A 1", CodigoPostal = "1000-001", Localidade = "Lisboa", Email = "ana@escola.pt", Pin = pin, AcesoWeb = "2222"
            });
        }

        private Cartao CartaoDe(Utilizador u, long numero, DateTime validade)
        {
            // A null user gives refUtilizador 0, a card that belongs to nobody.
            return Add(new Cartao(Db) { refUtilizador = u == null ? 0 : u.ID, CardNumber = numero, DataValidade = validade, ValidadeActiva = true });
        }

        private static List<RegistoLogin> Registos()
        {
            // Returns every login log row in ID order, so list positions follow the order of the
            // calls.
            return QuabeLor.Data.DataList<RegistoLogin>.Query(Db, "1 = 1 ORDER BY ID");
        }

        [Fact]
        public void ProfileShowsTheUserCardYearAndLists()
        {
            Utilizador u = Aluno();
            CartaoDe(u, 5001, new DateTime(2027, 8, 31));
            AnoLectivo ano = Add(new AnoLectivo(Db) { Nome = "2026/2027", Ano = 2026, Activo = true });
            Add(new UtilizadorAnoLectivo(Db) { refUtilizador = u.ID, refAnoLectivo = ano.ID, AcessoAlmoco = true });
            Turma t = Add(new Turma(Db) { Nome = "10A" });
            Add(new tblTurmaUtilizador(Db) { refTurma = t.ID, refUtilizador = u.ID });
            Plano p = Add(new Plano(Db) { Nome = "Conta" });
            Add(new UtilizadorConta(Db) { refUtilizador = u.ID, refPlano = p.ID, Tipo = ContaTipos.Corrente });
            // A movement of -20 is expected back below as a balance of 20.
            Add(new PlanoCC(Db) { refPlano = p.ID, Valor = -20 });
            // Points whose validity ends within days trigger the points alert checked below.
            Add(new tblBonificacaoContaCorrente(Db) { refUtilizador = u.ID, PontosGanhos = 40, Validade = Sige3AppBase.Now.AddDays(5) });

            WebUtilizador w = new WebUtilizador().GetByCardNumber(5001).Show();

            Assert.Equal("Ana Maria Silva", w.Nome);
            // The address joins street, postcode and locality with single spaces.
            Assert.Equal("Rua A 1 1000-001 Lisboa", w.Morada);
            Assert.Equal(new DateTime(2027, 8, 31), w.ValidadeCartao);
            Assert.True(w.AcessoAlmoco);
            Assert.False(w.AcessoLivre);
            Assert.True(w.IsAluno);
            Assert.StartsWith("Tem 40 pontos", w.AlertaPontosExpirar);
            Assert.Equal("10A", w.Turmas.List.Single().Nome);
            Assert.Equal(20, w.Contas.List.Single().Saldo);
            Assert.Equal(u.ID, new WebUtilizador().GetByUtilizadorProcesso(1234).UtilizadorID);
            Assert.Equal(u.ID, new WebUtilizador().GetByUtilizadorExternaID("EXT-9").UtilizadorID);
            Assert.Equal(5001, new WebUtilizador().GetByUtilizadorID(u.ID).NumeroCartao);
            // An unknown card number yields an object with UtilizadorID 0 rather than null or an
            // exception.
            Assert.Equal(0, new WebUtilizador().GetByCardNumber(9999).UtilizadorID);
        }

        [Fact]
        public void CardLoginChecksTheCardAndUpgradesAPlainPin()
        {
            Utilizador u = Aluno();
            CartaoDe(u, 5001, Sige3AppBase.Now.AddDays(30));
            // The expired card and the ownerless card cover the card-side refusals before any PIN
            // is checked.
            CartaoDe(u, 5002, Sige3AppBase.Now.AddDays(-1));
            CartaoDe(null, 5003, Sige3AppBase.Now.AddDays(30));
            WebUtilizador w = new WebUtilizador();

            Assert.Equal("Cartão não existe.", w.CheckPassword(9999, "1111").ErrorMessage);
            Assert.Equal("Valida do cartão espirada.", w.CheckPassword(5002, "1111").ErrorMessage);
            // An ownerless card is reported with the same message as an unknown number.
            Assert.Equal("Cartão não existe.", w.CheckPassword(5003, "1111").ErrorMessage);
            // An empty PIN is refused as invalid, while a wrong non-empty one is refused as wrong.
            Assert.Equal("Pin invalido.", w.CheckPassword(5001, "").ErrorMessage);
            Assert.Equal("Pin errado.", w.CheckPassword(5001, "0000").ErrorMessage);

            Assert.True(w.CheckPassword(5001, "1111").Ok);
            Utilizador lido = Utilizador.GetByID(u.ID);
            // After the first success the stored PIN equals the SHA-256 of the typed PIN with the
            // user's salt, and the next login must pass against that hash.
            Assert.Equal(Validacao.CalculateSha256("1111", lido.Salt), lido.Pin);
            Assert.True(w.CheckPassword(5001, "1111").Ok);

            // The log keeps one Sucesso flag per recorded attempt in call order, and the first row
            // stores the typed card number as its login text.
            Assert.Equal(new[] { false, false, false, false, true, true }, Registos().Select(r => r.Sucesso));
            Assert.Equal("9999", Registos()[0].Login);
            // Sending the stored hash itself is refused, and the stored PIN is left unchanged.
            Assert.Equal("Pin errado.", w.CheckPassword(5001, lido.Pin).ErrorMessage);
            Assert.Equal(lido.Pin, Utilizador.GetByID(u.ID).Pin);
        }

        [Fact]
        public void GuardianLoginUsesTheStudentNumberAndWebPassword()
        {
            Utilizador u = Aluno();
            WebUtilizador w = new WebUtilizador();

            // Guardian login finds the student by process number, so an unknown number reports the
            // missing-card message.
            Assert.Equal("Cartão não existe.", w.CheckPasswordEncarregado(4321, "2222").ErrorMessage);
            Assert.Equal("Pin errado.", w.CheckPasswordEncarregado(1234, "0000").ErrorMessage);
            // On success Value holds the student's user ID.
            Assert.Equal(u.ID, w.CheckPasswordEncarregado(1234, "2222").Value);
            Utilizador lido = Utilizador.GetByID(u.ID);
            // The web password is hashed with the same salt as the PIN on first success.
            Assert.Equal(Validacao.CalculateSha256("2222", lido.Salt), lido.AcesoWeb);
            Assert.True(w.CheckPasswordEncarregado(1234, "2222").Ok);
            Assert.Equal("Pin errado.", w.CheckPasswordEncarregado(1234, lido.AcesoWeb).ErrorMessage);
            Assert.Equal(lido.AcesoWeb, Utilizador.GetByID(u.ID).AcesoWeb);
        }

        [Fact]
        public void PasswordsChangeOnlyWithTheOldOne()
        {
            Utilizador u = Aluno();
            CartaoDe(u, 5001, Sige3AppBase.Now.AddDays(30));
            WebUtilizador w = new WebUtilizador();
            // Logging in first turns the stored plain values into hashes, so the changes below are
            // checked against hashed values.
            w.CheckPassword(5001, "1111");
            w.CheckPasswordEncarregado(1234, "2222");

            Assert.False(w.ChangePassword(u.ID, "0000", "4321"));
            Assert.True(w.ChangePassword(u.ID, "1111", "4321"));
            Assert.True(w.CheckPassword(5001, "4321").Ok);
            Assert.True(w.ChangePasswordEncarregado(u.ID, "2222", "3333"));
            Assert.True(w.CheckPasswordEncarregado(1234, "3333").Ok);
            // ChangePin takes no old value and refuses an empty PIN.
            Assert.False(new WebEntidadeSenha().ChangePin(u.ID, ""));
            Assert.True(new WebEntidadeSenha().ChangePin(u.ID, "5555"));
            Assert.True(w.CheckPassword(5001, "5555").Ok);
        }

        [Fact]
        public void CardAndProfileChanges()
        {
            Utilizador u = Aluno();
            CartaoDe(u, 5001, Sige3AppBase.Now.AddDays(30));
            dbEscalao escalao = Add(new dbEscalao(Db) { Nome = "A" });
            WebUtilizador w = new WebUtilizador();

            // Cancelling keeps the card row and sets its state to Cancelado.
            Assert.True(w.CancelarCartao(u.ID));
            Assert.Equal(CartaoEstados.Cancelado, Cartao.GetByCardNumber(Db, 5001).Estado);
            Assert.True(w.AlterarEmail(u.ID, "novo@escola.pt").Value);
            // An escalão ID with no matching row is refused; the user is found by process number.
            Assert.False(w.AlterarEscalao(1234, 99).Ok);
            Assert.True(w.AlterarEscalao(1234, escalao.ID).Ok);
            w.MarcarRegistoUtilizadorSIGEPT(u.ID);
            w.MarcarRegistoEncarregadoSIGEPT(u.ID);

            Utilizador lido = Utilizador.GetByID(u.ID);
            Assert.Equal("novo@escola.pt", lido.Email);
            Assert.Equal(escalao.ID, lido.EscalaoPrincipal.ID);
            Assert.True(lido.UtilizadorRegistadoSIGEPT && lido.EncarregadoRegistadoSIGEPT);
        }

        [Fact]
        public void RequestTokensAreValidUntilTheyAgeOut()
        {
            Utilizador u = Aluno();
            Terceiro t = Add(new Terceiro(Db) { Codigo = "C1", Pin = "1" });

            // Tokens are 32 lowercase hex characters, and each call issues a new one.
            string token = new WebUtilizador().GetRequestToken(u.ID);
            Assert.Matches("^[0-9a-f]{32}$", token);
            Assert.NotEqual(token, new WebUtilizador().GetRequestTokenByProcesso(1234));
            Assert.NotEmpty(new WebUtilizador().GetRequestTokenByExternalID("EXT-9"));
            Assert.NotEmpty(new WebEntidadeSenha().GetRequestToken(u.ID));
            Assert.NotEmpty(new WebTerceiro().GetRequestToken(t.ID));
            // An unknown user gives null instead of a token.
            Assert.Null(new WebUtilizador().GetRequestToken(u.ID + 50));
            Assert.True(SecurityController.ValidateRequestToken(token));
            Assert.False(SecurityController.ValidateRequestToken("abc"));

            // Reaches the private static token list and cleanup handler by reflection, so a token
            // can be aged past the idle limit without waiting.
            var tokens = (List<RequestToken>)typeof(SecurityController).GetField("Tokens", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            tokens.Find(p => p.Token == token).LastRequest = DateTime.Now.AddMinutes(-16);
            // The handler is invoked directly with null sender and arguments, in place of its
            // timer.
            typeof(SecurityController).GetMethod("_CleanUpTime_Elapsed", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null, null });
            Assert.False(SecurityController.ValidateRequestToken(token));
        }

        [Fact]
        public void FailedLoginsBlockACardAfterThreeAndAnIpAfterTwentyFive()
        {
            WebRegistaLogin r = new WebRegistaLogin();
            // Each failure returns the attempts still left for this IP and card: 3, then 2, then
            // 1.
            Assert.Equal(3, r.RegistarErroLogin("10.0.0.1", "5001", "").Tentativas);
            Assert.Equal(2, r.RegistarErroLogin("10.0.0.1", "5001", "").Tentativas);
            Assert.Equal(1, r.RegistarErroLogin("10.0.0.1", "5001", "").Tentativas);
            WebRegistaLogin bloqueado = r.CheckLoginBloqueado("10.0.0.1", "5001", "");
            Assert.False(bloqueado.OK);
            // Three failures block the card, with a limit between 14 minutes and an hour from now;
            // another card from the same IP still passes.
            Assert.True(bloqueado.Datelimite > Sige3AppBase.Now.AddMinutes(14) && bloqueado.Datelimite < Sige3AppBase.Now.AddHours(1));
            Assert.True(r.CheckLoginBloqueado("10.0.0.1", "6001", "").OK);

            // Twenty-five invalid-access rows from one IP, each for a different card, block the IP
            // itself for more than three hours.
            for (int i = 0; i < 25; i++)
                Add(new tblAcessoPortalInvalido(Db) { IP = "10.0.0.2", Cartao = "C" + i, Data = Sige3AppBase.Now });
            WebRegistaLogin ip = r.CheckLoginBloqueado("10.0.0.2", "7001", "");
            Assert.False(ip.OK);
            Assert.True(ip.Datelimite > Sige3AppBase.Now.AddHours(3));
        }

        [Fact]
        public void OperatorLoginNeedsTheWebApplicationPermission()
        {
            Operador op = Add(new Operador(Db) { Nome = "Op" });
            // The login user is linked to the operator; the next user has no operator.
            Add(new Utilizador(Db) { Codigo = "op", Pin = "9999", refOperador = op.ID });
            Add(new Utilizador(Db) { Codigo = "ana", Pin = "1111" });
            WebEntidadeSenha s = new WebEntidadeSenha();

            Assert.Equal("Acesso Recusado", s.Login("op", "9999").ErrorMessage);
            Add(new tblOperadorPermissao(Db) { refOperador = op.ID, Tipo = QuabeLor.Types.Enums.ActionType.Login, Accao = "Sistema.Aplicacoes.AppWeb" });
            // The app's own CheckSecurity stays refused even with the permission row present, yet
            // Login is expected to succeed.
            Assert.False(Sige3AppBase.Instance.CheckSecurity(QuabeLor.Types.Enums.ActionType.Login, "Sistema.Aplicacoes.AppWeb").Ok);
            Assert.True(s.Login("op", "9999").Ok);
            Assert.Equal("Pin errado.", s.Login("op", "1").ErrorMessage);
            // A user with no operator and an unknown code both get the same message.
            Assert.Equal("Inválido", s.Login("ana", "1111").ErrorMessage);
            Assert.Equal("Inválido", s.Login("zz", "1").ErrorMessage);
        }

        [Fact]
        public void UserListsByGroupClassAndThirdParty()
        {
            Utilizador a = Aluno();
            // No third-party row with ID 7 exists, and SelectByTerceiroID still finds this user.
            Utilizador b = Add(new Utilizador(Db) { Nome = "Bruno", refTerceiro = 7 });
            UtilizadorGrupo g = Add(new UtilizadorGrupo(Db) { Nome = "Professores" });
            Add(new tblUtilizadorGrupoUtilizador(Db) { refUtilizador = b.ID, refUtilizadorGrupo = g.ID });
            Turma t = Add(new Turma(Db) { Nome = "10A" });
            Add(new tblTurmaUtilizador(Db) { refTurma = t.ID, refUtilizador = a.ID });

            WebUtilizadorList l = new WebUtilizadorList();
            l.SelectAll();
            // Each Select call replaces the list contents, so every check below sees only its own
            // filter's result.
            Assert.Equal(2, l.List.Count);
            l.SelectByGrupoID(g.ID);
            Assert.Equal(b.ID, l.List.Single().UtilizadorID);
            l.SelectTurmaID(t.ID);
            Assert.Equal(a.ID, l.List.Single().UtilizadorID);
            l.SelectByTerceiroID(7);
            Assert.Equal(b.ID, l.List.Single().UtilizadorID);
        }

        [Fact]
        public void ThirdPartiesLogInChangePinAndShowTheirAccount()
        {
            Plano p = Add(new Plano(Db) { Nome = "Conta Rui", Tipo = 1 });
            Add(new PlanoCC(Db) { refPlano = p.ID, Valor = 35.5m });
            // With Pin "-1", login answers "substituir" and refuses every PIN until ChangePin sets
            // a real one.
            Terceiro t = Add(new Terceiro(Db) { Codigo = "C1", Nome = "Rui", Pin = "-1", refPlano = p.ID });
            Add(new Terceiro(Db) { Codigo = "C2", Pin = "abcd" });
            Add(new Utilizador(Db) { NomeCompleto = "Filho", refTerceiro = t.ID });
            WebTerceiro w = new WebTerceiro();

            Assert.Equal("substituir", w.LoginCliente("C1", "1234").ErrorMessage);
            Assert.False(w.LoginCliente("C1", "abcd").Ok);
            Assert.True(w.LoginCliente("C2", "abcd").Ok);
            Terceiro c2 = Terceiro.GetByCodigo("C2");
            // As with users, a plain third-party PIN is stored as a salted hash after the first
            // successful login, and sending that hash is then refused.
            Assert.Equal(Validacao.CalculateSha256("abcd", c2.Salt), c2.Pin);
            Assert.True(w.LoginCliente("C2", "abcd").Ok);
            Assert.False(w.LoginCliente("C2", c2.Pin).Ok);

            Assert.True(w.ChangePin(t.ID, "4321"));
            Assert.True(w.LoginCliente("C1", "4321").Ok);
            Assert.True(w.SetEmailEnviar(t.ID, "rui@x.pt", true));
            WebTerceiro lido = w.GetByTerceiroID(t.ID);
            Assert.Equal("rui@x.pt", lido.Email);
            Assert.True(lido.ReceberFacturasEmail);
            // The balance comes from the plan's movements; a third party with no plan, or an
            // unknown ID, gives 0 rather than null.
            Assert.Equal(35.5m, lido.Conta.Saldo);
            Assert.Equal("Filho", lido.Dependentes.List.Single().Nome);
            Assert.Equal("Conta Rui", new WebContaTerceiro().SelectByTerceiroID(t.ID).Nome);
            Assert.Equal(0m, new WebContaTerceiro().SelectByTerceiroID(c2.ID).Saldo);
            Assert.Equal(0m, w.GetByTerceiroID(99).Conta.Saldo);
        }

        [Fact]
        public void OutsideSignInThroughLdapUniversityAndUcpa()
        {
            string contas = Path.GetTempFileName();
            // Each line holds provider, login, password and target. The asserts below match the
            // target to a process number, a third-party code or an external ID.
            File.WriteAllLines(contas, new[] { "ldap;ana.silva;segredo;1234", "ldap;rui;pw;42", "ua;ana@ua.pt;pass-ua;777", "ucpa;ana@ucpa.pt;pass-ucpa;EXT-9" });
            Environment.SetEnvironmentVariable("WEBDATA_CONTAS", contas);
            Utilizador u = Aluno();
            CartaoDe(u, 5001, Sige3AppBase.Now.AddDays(30));
            Utilizador ua = Add(new Utilizador(Db) { Nome = "Beatriz", ExternalID = "777" });
            Terceiro t = Add(new Terceiro(Db) { Codigo = "42" });
            WebUtilizador w = new WebUtilizador();

            // Providers are switched on through Parametro rows, and each one is switched off
            // before the next is enabled so only one applies.
            Setting("LDAPUsa", "1");
            Assert.Equal(u.ID, w.CheckPassTorsario("ana.silva", "segredo").Value);
            Assert.False(w.CheckPassTorsario("ana.silva", "errado").Ok);
            // The LDAP target here is a third-party code, so the third-party login returns that
            // third party's ID.
            Assert.Equal(t.ID, new WebTerceiro().LoginCliente("rui", "pw").Value);

            Db.ExecuteNonQuery("UPDATE Parametro SET Valor = '0' WHERE Nome = 'LDAPUsa'");
            Setting("AutenticacaoUA", "1");
            Setting("SIGE.Integracoes.GURU_UAServer", "http://127.0.0.1/ua");
            Assert.Equal(ua.ID, w.CheckPassTorsario("ana@ua.pt", "pass-ua").Value);
            Assert.False(w.CheckPassTorsario("ana@ua.pt", "x").Ok);

            Db.ExecuteNonQuery("UPDATE Parametro SET Valor = '0' WHERE Nome = 'AutenticacaoUA'");
            // A random port lowers the chance of clashing with another listener, and the UCPA URL
            // points at the stub started on it.
            int porta = new Random().Next(20000, 40000);
            Setting("SIGE.Integracoes.UCPAAuthenticationServiceUrl", "http://127.0.0.1:" + porta + "/ucpa");
            // The stub answers only inside this using block, so both UCPA calls must stay within
            // it.
            using (new Stubs.ServidorStubs(porta))
            {
                Assert.Equal(u.ID, w.CheckPassTorsario("ana@ucpa.pt", "pass-ucpa").Value);
                Assert.False(w.CheckPassTorsario("ana@ucpa.pt", "nope").Ok);
            }
            File.Delete(contas);
        }
    }
}
