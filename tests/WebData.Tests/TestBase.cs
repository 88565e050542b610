/*
 * Gives each test a fresh database. The constructor starts Sige3AppBase on a uniquely named
 * temporary SQLite file, and helpers insert rows through the static Database. Dispose closes it
 * and deletes the file and its side file. Tests run one at a time because that database is shared
 * statically.
 */
using System;
using System.IO;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebData.Tests
{
    /// <summary>
    /// Each test starts Sige3AppBase on a new temporary SQLite file.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected readonly string Ficheiro;

        protected TestBase()
        {
            Ficheiro = Path.Combine(Path.GetTempPath(), "webdata-" + Guid.NewGuid().ToString("N") + ".db");
            Sige3AppBase.Start(Ficheiro);
        }

        protected static Database Db
        {
            get { return Sige3AppBase.Database; }
        }

        protected static T Add<T>(T row) where T : DataObject
        {
            // Fails the test with the row's own error text whenever Insert returns zero or less.
            Assert.True(row.Insert() > 0, row.ErrorMsg());
            return row;
        }

        protected static void Setting(string nome, string valor)
        {
            Add(new tblParametro(Db) { Nome = nome, Valor = valor });
        }

        public void Dispose()
        {
            Sige3AppBase.Database.Close();
            File.Delete(Ficheiro);
            File.Delete(Ficheiro + ".plataformamb.json");
        }
    }
}
