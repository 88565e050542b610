/*
 * Checks UtilizadorLorretro's visitor operations against the per-test database. CreateUser adds a
 * pool-type user with the given external ID, puts them in the pool group and gives them an active
 * card. A failing insert in any step leaves no user and no open transaction. The Get lookups
 * return the user or an object carrying an error text, and MakeCard and SetCardValidity act on the
 * user's card. Visitante re-reads a created user by full name, and Single makes it fail on zero or
 * duplicate matches.
 */
using System;
using System.Linq;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;
using Xunit;

namespace WebData.Tests
{
    public class UtilizadorLorretroTests : TestBase
    {
        private static Utilizador Visitante(string nome)
        {
            UtilizadorList lst = new UtilizadorList(Db);
            lst.SelectByNomeCompleto(nome);
            return lst.Single();
        }

        [Fact]
        public void CreateUserMakesAPoolUserInThePoolGroupWithAnActiveCard()
        {
            // The created cards are expected to carry this card type's Tipo, checked at the end of
            // the test.
            Add(new CartaoTipo(Db) { Nome = "Visitante", Tipo = 3 });

            Assert.True(UtilizadorLorretro.CreateUser(501, "Maria Costa", "Rua B", "maria@x.pt", "210", "910", "C1").Ok);
            Assert.True(UtilizadorLorretro.CreateUser(502, "Pedro Lima", "Rua C", "pedro@x.pt", "211", "911", "C2").Ok);

            Utilizador maria = Visitante("Maria Costa");
            Assert.Equal(UtilizadorTipos.Piscina, maria.Tipo);
            Assert.Equal("501", maria.ExternalID);
            UtilizadorGrupoList grupos = new UtilizadorGrupoList(Db);
            grupos.SelectByTipo(UtilizadorGrupoTipos.Piscina);
            // Two users were created and Single still passes, so the second call reuses the
            // existing pool group instead of adding another.
            Assert.Equal("Piscinas", grupos.Single().Nome);
            Assert.Equal(grupos.Single().ID, Visitante("Pedro Lima").Grupos.Lista.Single().ID);
            Assert.Equal(CartaoEstados.Activo, maria.Cartao.Estado);
            Assert.Equal(3, maria.Cartao.Tipo.Tipo);
            // The call must close its transaction after success as well as after failure.
            Assert.False(Db.IsInTransaction);
        }

        [Fact]
        public void AFailedStepOfCreateUserLeavesNoUserBehind()
        {
            // A SQLite trigger aborts every group insert, so the call fails on the step after the
            // user row is written.
            Db.ExecuteNonQuery("CREATE TRIGGER recusa BEFORE INSERT ON UtilizadorGrupo BEGIN SELECT RAISE(ABORT, 'recusado'); END");

            QuabeLor.Result r = UtilizadorLorretro.CreateUser(501, "Maria Costa", "Rua B", "maria@x.pt", "210", "910", "C1");

            Assert.Equal("Ocorreu um erro a gravar grupo", r.Message);
            // The user row inserted before the failure must be gone, which shows the whole call is
            // undone.
            Assert.Empty(QuabeLor.Data.DataList<Utilizador>.Query(Db, "1 = 1"));
            Assert.False(Db.IsInTransaction);

            Db.ExecuteNonQuery("DROP TRIGGER recusa");
            // Repeats with the card insert refused instead, a different step of the same call.
            Db.ExecuteNonQuery("CREATE TRIGGER recusa BEFORE INSERT ON Cartao BEGIN SELECT RAISE(ABORT, 'recusado'); END");
            Assert.False(UtilizadorLorretro.CreateUser(501, "Maria Costa", "Rua B", "maria@x.pt", "210", "910", "C1").Ok);
            Assert.Empty(QuabeLor.Data.DataList<Utilizador>.Query(Db, "1 = 1"));
        }

        [Fact]
        public void LookupsFindTheVisitorOrSayWhyNot()
        {
            UtilizadorLorretro.CreateUser(501, "Maria Costa", "Rua B", "maria@x.pt", "210", "910", "C1");
            Utilizador maria = Visitante("Maria Costa");
            maria.BI = "888";
            maria.Update();
            // The serial is set after creation so GetByCardSerial has a value to match.
            maria.Cartao.Serial = "SER-1";
            maria.Cartao.Update();

            Assert.Equal(maria.ID, UtilizadorLorretro.GetByBI("888").UtilizadorID);
            Assert.Equal(maria.ID, UtilizadorLorretro.GetByName("Maria Costa").Single().UtilizadorID);
            Assert.Equal(maria.ID, UtilizadorLorretro.GetByProcesso("Maria Costa").UtilizadorID);
            Assert.Equal(maria.ID, UtilizadorLorretro.GetByExternalID("501").UtilizadorID);
            Assert.Equal(maria.ID, UtilizadorLorretro.GetByCardSerial("SER-1").UtilizadorID);

            // Misses don't throw: each lookup returns an object with Erro set, and GetByName
            // returns a one-item list holding that error.
            Assert.Equal("A pesquisa não devolveu valores", UtilizadorLorretro.GetByName("Ninguém").Single().Erro);
            Assert.Equal("A pesquisa não devolveu valores", UtilizadorLorretro.GetByBI("1").Erro);
            Assert.Equal("Utilizador não existe", UtilizadorLorretro.GetByExternalID("9").Erro);
            Assert.Equal("Cartão não existe", UtilizadorLorretro.GetByCardSerial("X").Erro);
        }

        [Fact]
        public void MakeCardReplacesTheCardOnlyForPoolUsers()
        {
            UtilizadorLorretro.CreateUser(501, "Maria Costa", "Rua B", "maria@x.pt", "210", "910", "C1");
            Utilizador maria = Visitante("Maria Costa");
            long antigo = maria.Cartao.ID;
            // A plain user in a group of type No, used to show MakeCard refusing anyone who isn't
            // a pool user.
            Utilizador aluno = Add(new Utilizador(Db) { NomeCompleto = "Aluno" });
            UtilizadorGrupo turma = Add(new UtilizadorGrupo(Db) { Nome = "Alunos", Tipo = UtilizadorGrupoTipos.No });
            aluno.Grupos.AddGrupo(turma);

            UtilizadorLorretro novo = UtilizadorLorretro.MakeCard(maria.ID, new DateTime(2027, 6, 30));

            Assert.Equal(new DateTime(2027, 6, 30), novo.ValidadeCartao);
            // The old card row is deleted outright, and the user now points at a new card ID.
            Assert.Null(QuabeLor.Data.DataObject.Obter<Cartao>(Db, antigo));
            Assert.NotEqual(antigo, Utilizador.GetByID(maria.ID).Cartao.ID);
            Assert.Equal("Só pode efectuar esta operação para utilizadores externos.", UtilizadorLorretro.MakeCard(aluno.ID, DateTime.Today).Erro);
            // An ID past every inserted user gives the not-exists message instead of the pool-user
            // one.
            Assert.Equal("Utilizador não existe", UtilizadorLorretro.MakeCard(aluno.ID + 10, DateTime.Today).Erro);

            Assert.True(UtilizadorLorretro.SetCardValidity(maria.ID, new DateTime(2027, 12, 31)).Ok);
            Assert.Equal(new DateTime(2027, 12, 31), Utilizador.GetByID(maria.ID).Cartao.DataValidade);
            // This user has no card, so SetCardValidity reports a missing card in Message.
            Assert.Equal("Cartão não existe", UtilizadorLorretro.SetCardValidity(aluno.ID, DateTime.Today).Message);
        }
    }
}
