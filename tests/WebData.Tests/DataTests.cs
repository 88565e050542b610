/*
 * Tests of the data layer on TestBase's database. They cover nesting of transactions started
 * through the IfStartedByMe calls, reading and updating a row and hiding it once it is marked
 * inactive, and switching Sige3AppBase.Database to another company's database file and back to the
 * principal one.
 */
using System.IO;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Data;
using QuabeLor.Sige3.Business;
using Xunit;

namespace WebData.Tests
{
    public class DataTests : TestBase
    {
        [Fact]
        public void OnlyTheCallThatStartedATransactionEndsIt()
        {
            // Two starts in a row: the later commit must not end the transaction, but the rollback
            // after it must close it and discard the "Dentro" row.
            Db.StartTransactionIfStartedByMe(true);
            Db.StartTransactionIfStartedByMe(true);
            Add(new SectorEquitrac(Db) { Nome = "Dentro" });
            Db.CommitIfStartedByMe(true);
            Assert.True(Db.IsInTransaction);

            Db.RollbackIfStartedByMe(true);
            Assert.False(Db.IsInTransaction);
            Assert.Empty(SectorEquitracList.GetAll());

            // Passing false does not open a transaction.
            Db.StartTransactionIfStartedByMe(false);
            Assert.False(Db.IsInTransaction);
        }

        [Fact]
        public void RowsAreReadUpdatedAndHiddenOnceDeleted()
        {
            SectorEquitrac s = Add(new SectorEquitrac(Db) { Nome = "Biblioteca", refPlano = 7 });
            SectorEquitrac lido = SectorEquitrac.GetByID(s.ID);
            Assert.Equal("Biblioteca", lido.Nome);
            Assert.Equal(7, lido.refPlano);

            lido.Nome = "Reprografia";
            Assert.True(lido.UpdateOrInsert());
            Assert.Equal("Reprografia", SectorEquitrac.GetByID(s.ID).Nome);

            // Marking the row Inativo and updating it hides it from both GetByID and GetAll.
            lido.deleted = Deleteds.Inativo;
            Assert.True(lido.Update());
            Assert.Null(SectorEquitrac.GetByID(s.ID));
            Assert.Empty(SectorEquitracList.GetAll());

            // No row has ID 999, so Update fails and leaves a non-empty error message.
            SectorEquitrac inexistente = new SectorEquitrac(Db) { ID = 999, Nome = "X" };
            Assert.False(inexistente.Update());
            Assert.NotEqual("", inexistente.ErrorMsg());
        }

        [Fact]
        public void MudarEntidadePointsTheDatabaseAtTheCompanyFile()
        {
            // A random temporary path serves as the second company's database file; it is deleted
            // at the end of the test.
            string outro = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Entidade sede = Add(new Entidade(Db) { Nome = "Sede", Principal = true });
            Entidade externato = Add(new Entidade(Db) { Nome = "Externato", Ficheiro = outro });
            // Start runs only after both companies are added, and its Entidades list is searched
            // for externato right after.
            Sige3AppBase.Start(Ficheiro);

            Sige3AppBase.MudarEntidade(Sige3AppBase.Entidades.Find(e => e.ID == externato.ID));
            // This row goes into externato's file: GetAll sees it there, and it is gone once the
            // principal company (sede) is the current one again.
            Add(new SectorEquitrac(Sige3AppBase.Database) { Nome = "Só no externato" });
            Assert.Equal(externato.ID, Sige3AppBase.Database.EntidadeActual.ID);
            Assert.Single(SectorEquitracList.GetAll());

            Sige3AppBase.MudarEntidadeSeNecessarioPrincipal();
            Assert.Equal(sede.ID, Sige3AppBase.Database.EntidadeActual.ID);
            Assert.Empty(SectorEquitracList.GetAll());
            File.Delete(outro);
        }
    }
}
