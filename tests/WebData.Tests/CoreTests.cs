/*
 * Tests that the WebData web-facing classes read back what each test first seeds through
 * TestBase's Add and Setting helpers. They cover stored settings read through WebParametros and
 * ParametrosController, the method help lists, paging and sorting of the Web list classes, saving
 * and loading a SortableBindingList, the Config text, companies and school, Equitrac sectors, and
 * opening doors through WebPorta. Each list is filled with SelectAll before GetPage or Sort is
 * called on it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms.Data;
using QuabeLor.Sige3.Business;
using WebData.SIGE.PT;
using Xunit;

namespace WebData.Tests
{
    public class CoreTests : TestBase
    {
        [Fact]
        public void ParametrosReadTheStoredSettings()
        {
            // Flags are stored as strings, and the asserts below expect both "1" and "true" to
            // read as true; "750" must come back as the integer TakeAwayPesoMax.
            Setting("SIGE.Web.WebMenuTakeAway", "1");
            Setting("SIGE.Web.WeTakeAwayPesoMax", "750");
            Setting("SIGE.Web.WebCaminhoReport", "/srv/relatorios");
            Setting("SIGE.Multibanco.MultibancoVisivel", "true");
            Setting("SIGE.Sistema.UsaSistemaPontos", "1");
            Setting("SIGE.POS.TipoDeRefeicoes", "TestSinalMenu");
            Setting("Licenca.SYSID", "ESC 01");
            // No setting is written for ContaEquitrac; this one sector row is what the test seeds
            // before asserting that it is true.
            Add(new SectorEquitrac(Db) { Nome = "Biblioteca" });

            WebParametros p = new WebParametros().GetParametros();

            Assert.True(p.TakeAway);
            Assert.Equal(750, p.TakeAwayPesoMax);
            Assert.Equal("/srv/relatorios", p.CaminhoReport);
            Assert.True(p.SistemaMB);
            Assert.True(p.UsaBonificacaoPontos);
            Assert.True(p.TipoRefeicoesMenu);
            Assert.True(p.ContaEquitrac);
            // The same stored "ESC 01" comes back as "ESC+01" from WebParametros, with the space
            // written as '+' as in form URL encoding, but unchanged from ParametrosController
            // below.
            Assert.Equal("ESC+01", p.SysID);
            // Mensagens and TakeAwayBebidasMax are never set here, so these asserts pin their
            // defaults to false and 0.
            Assert.False(p.Mensagens);
            Assert.Equal(0, p.TakeAwayBebidasMax);

            SIGE.PT.DataObjects.Parametros c = ParametrosController.Get();
            Assert.True(c.TakeAway);
            Assert.Equal("ESC 01", c.SysID);
        }

        [Fact]
        public void HelpDescribesEveryMethodOfObjectsAndLists()
        {
            // Parameter names come back in lower case ("pontoid"), and types as short CLR names
            // such as "Boolean" and "Int64".
            List<WebMethodInfo> help = new WebPorta().Help();
            WebMethodInfo open = help.Single(m => m.Name == "OpenDoor");
            Assert.Equal("Boolean", open.ReturnType);
            Assert.Equal("pontoid", open.Parameters.Single().Name);
            Assert.Equal("Int64", open.Parameters.Single().Type);
            // The help list also includes property accessors, such as the getter named
            // get_Internal.
            Assert.Contains(help, m => m.Name == "get_Internal");

            Assert.Contains(new WebSectorList().Help(), m => m.Name == "SelectAll");
            Assert.Equal("Int32", new WebSectorList().MethodHelp("GetPage").Parameters.Single().Type);
            Assert.Equal("String", new Config().MethodHelp("GetConnectionString").ReturnType);
        }

        [Fact]
        public void ListsPageFifteenAtATimeAndSortByColumn()
        {
            // Seventeen sectors named 'A' + 1 to 'A' + 17, that is "Sector B" to "Sector R". With
            // 15 rows a page that gives 2 pages: page 0 holds 15, page 1 holds 2, and page 2
            // throws.
            for (int i = 1; i <= 17; i++)
                Add(new SectorEquitrac(Db) { Nome = "Sector " + (char)('A' + i) });

            WebSectorList lista = new WebSectorList();
            lista.SelectAll();
            Assert.Equal(2, lista.NumerodePaginas);
            Assert.Equal(15, ((WebSectorList)lista.GetPage(0)).List.Count);
            Assert.Equal(2, ((WebSectorList)lista.GetPage(1)).List.Count);
            // The page returned by GetPage reports the page count of the whole list (2), not 1.
            Assert.Equal(2, ((WebSectorList)lista.GetPage(1)).NumerodePaginas);
            Assert.Throws<System.Exception>(() => lista.GetPage(2));

            // Sorting "Nome" with "desc" puts R first, and a null direction sorts ascending,
            // putting B first.
            lista.Sort("Nome", "desc");
            Assert.Equal("Sector R", lista.List[0].Nome);
            lista.Sort("Nome", null);
            Assert.Equal("Sector B", lista.List[0].Nome);
            // The call with lower-case "nome" and "DESC" still leaves "Sector B" first, so this
            // call does not give a descending order.
            lista.Sort("nome", "DESC");
            Assert.Equal("Sector B", lista.List[0].Nome);

            WebEntidadeList entidades = new WebEntidadeList();
            // This test adds only one company, so the first page holds that single row.
            Add(new Entidade(Db) { Nome = "Sede", PortaDataServer = 81 });
            entidades.SelectAll();
            Assert.Single(((WebEntidadeList)entidades.GetPage(0)).List);
        }

        [Fact]
        public void SortableBindingListSavesAndLoadsItsItems()
        {
            string ficheiro = Path.GetTempFileName();
            SortableBindingList<WebTakeawayPosto> lista = new SortableBindingList<WebTakeawayPosto>(new List<WebTakeawayPosto>
            {
                new WebTakeawayPosto { ID = 2, Nome = "Bar" },
                new WebTakeawayPosto { ID = 1, Nome = "Cantina" }
            });
            // Only Reset notifications are counted: sorting by ID must raise exactly one.
            int avisos = 0;
            lista.ListChanged += (s, e) => { if (e.ListChangedType == System.ComponentModel.ListChangedType.Reset) avisos++; };
            lista.Sort("ID", System.ComponentModel.ListSortDirection.Ascending);
            Assert.Equal(1, avisos);
            // Saved after the sort, so the file holds Cantina (ID 1) and then Bar (ID 2).
            lista.Save(ficheiro);
            // Cantina's ID becomes 3, and Sort() with no arguments re-applies the last sort by ID,
            // so Bar (ID 2) moves to the front.
            lista[0].ID = 3;
            lista.Sort();
            Assert.Equal("Bar", lista[0].Nome);

            // Loading into a fresh list gives Cantina and then Bar, the order at Save time; the
            // later ID change and re-sort are not in the file.
            SortableBindingList<WebTakeawayPosto> lida = new SortableBindingList<WebTakeawayPosto>(new List<WebTakeawayPosto>());
            lida.Load(ficheiro);
            Assert.Equal(new[] { "Cantina", "Bar" }, lida.Select(p => p.Nome));

            // With the file gone, Load leaves the already filled list empty instead of keeping its
            // two items.
            File.Delete(ficheiro);
            lida.Load(ficheiro);
            Assert.Empty(lida);
        }

        [Fact]
        public void ConfigShowsTheCompanyAndConnection()
        {
            // The text must hold the company ID (0) and the connection string built on TestBase's
            // database file.
            string texto = new Config().GetConnectionString();

            Assert.Contains("EID:0", texto);
            Assert.Contains("Connection:Data Source=" + Ficheiro, texto);
        }

        [Fact]
        public void CompaniesAndSchool()
        {
            // Companies come back in insertion order, and Porto carries PortaDataServer:
            // Externato's 8082 is at index 1.
            Add(new Entidade(Db) { Nome = "Sede", PortaDataServer = 8081, Principal = true });
            Add(new Entidade(Db) { Nome = "Externato", PortaDataServer = 8082 });
            Add(new tblEscola(Db) { DisplayName = "Escola Secundária" });

            WebEntidadeList lista = new WebEntidadeList();
            lista.SelectAll();

            Assert.Equal(new[] { "Sede", "Externato" }, lista.List.Select(e => e.Nome));
            Assert.Equal(8082, lista.List[1].Porto);
            // SelectEscola returns the DisplayName of the tblEscola row.
            Assert.Equal("Escola Secundária", lista.SelectEscola());
        }

        [Fact]
        public void EquitracSectors()
        {
            Add(new SectorEquitrac(Db) { Nome = "Reprografia" });

            WebSectorList lista = new WebSectorList();
            lista.SelectAll();

            Assert.Equal("Reprografia", lista.List.Single().Nome);
        }

        [Fact]
        public void DoorsAreListedAndOpenedThroughTheController()
        {
            AcessoPonto porta = Add(new AcessoPonto(Db) { Nome = "Porta Norte", Endereco = "127.0.0.1:7000" });

            WebPortaList lista = new WebPortaList();
            lista.SelectAll();

            Assert.Equal(porta.ID, lista.List.Single().ID);
            Assert.Equal("Porta Norte", lista.List.Single().Nome);
            Assert.True(new WebPorta().OpenDoor(porta.ID));
            Assert.False(new WebPorta().OpenDoor(porta.ID + 1));
        }
    }
}
