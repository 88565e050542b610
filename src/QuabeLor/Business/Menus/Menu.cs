/*
 * Maps menus, their place on the meal agenda and their dishes to database rows, each row class
 * paired with a list class that selects by a foreign key. Menu points to the product it is sold
 * as, MenuAgenda to the menu served at an agenda meal, and MenuAgendaComponente to both a dish
 * product and its MenuAgenda. Navigation properties load the referenced row on first read and keep
 * it. TipoRefeicoes is also the type of the SIGE.POS.Params.TipoDeRefeicoes setting.
 */
using System;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Produtos;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Menus
{
    /// <summary>
    /// The explicit numbers keep each member's value fixed even if members are reordered.
    /// </summary>
    public enum TipoRefeicoes
    {
        Refeicao = 0,
        PreVenda = 1,
        RefeicoesModoEvidencias = 2,
        CaloriasProteinasHidratos = 3,
        TestSinalMenu = 4
    }

    public enum MenuComponenteTipos
    {
        Prato = 0,
        Sopa = 1,
        Sobremesa = 2,
        Outros = 3
    }

    /// <summary>
    /// A menu: the product it is sold as.
    /// </summary>
    public class Menu : tblMenu
    {
        private Produto _Produto;

        public Menu()
        {
        }

        public Menu(Database db)
            : base(db)
        {
        }

        public Produto Produto
        {
            // Loads on first read and keeps the object; a null result is not kept, so the next
            // read looks it up again. The setter swaps only the cached object and leaves
            // refProduto as it is.
            get { return _Produto ?? (_Produto = Obter<Produto>(Database, refProduto)); }
            set { _Produto = value; }
        }
    }

    public class MenuList : DataList<Menu>
    {
        public MenuList()
        {
        }

        public MenuList(Database db)
            : base(db)
        {
        }

        public static MenuList GetAll(Database db)
        {
            MenuList lst = new MenuList(db);
            lst.SelectAll();
            return lst;
        }
    }

    /// <summary>
    /// The menu served at one meal of the agenda.
    /// </summary>
    public class MenuAgenda : tblMenuAgenda
    {
        private Menu _Menu;

        public MenuAgenda()
        {
        }

        public MenuAgenda(Database db)
            : base(db)
        {
        }

        public Menu Menu
        {
            // Same lazy load as Menu.Produto, keyed by refMenu; setting Menu does not change
            // refMenu.
            get { return _Menu ?? (_Menu = Obter<Menu>(Database, refMenu)); }
            set { _Menu = value; }
        }

        public static MenuAgenda GetByRefeicaoAgenda(long refeicaoAgendaID)
        {
            MenuAgendaList lst = new MenuAgendaList(Sige3AppBase.Database);
            lst.SelectByRefeicaoAgenda(refeicaoAgendaID);
            // The query has no ORDER BY, so when several rows share the agenda meal, which one
            // comes first is up to the database.
            return lst.Count > 0 ? lst[0] : null;
        }

        /// <summary>
        /// Whether the user may buy this menu ahead, in pre-sale mode.
        /// </summary>
        public bool PodeVenderPreVenda(Operador operador, long utilizadorID)
        {
            return PreVenda;
        }
    }

    public class MenuAgendaList : DataList<MenuAgenda>
    {
        public MenuAgendaList()
        {
        }

        public MenuAgendaList(Database db)
            : base(db)
        {
        }

        public void SelectByRefeicaoAgenda(long refeicaoAgendaID)
        {
            Select("refRefeicaoAgenda = @p0", refeicaoAgendaID);
        }
    }

    /// <summary>
    /// A dish of a menu of the agenda.
    /// </summary>
    public class MenuAgendaComponente : tblMenuAgendaComponente
    {
        private Produto _Produto;
        private MenuAgenda _Agenda;

        public MenuAgendaComponente()
        {
        }

        public MenuAgendaComponente(Database db)
            : base(db)
        {
        }

        public Produto Produto
        {
            get { return _Produto ?? (_Produto = Obter<Produto>(Database, refProduto)); }
            set { _Produto = value; }
        }

        public MenuAgenda Agenda
        {
            get { return _Agenda ?? (_Agenda = Obter<MenuAgenda>(Database, refMenuAgenda)); }
            set { _Agenda = value; }
        }

        public string ProdutoNome
        {
            get { return Produto == null ? "" : Produto.Nome; }
        }
    }

    public class MenuAgendaComponenteList : DataList<MenuAgendaComponente>
    {
        public MenuAgendaComponenteList()
        {
        }

        public MenuAgendaComponenteList(Database db)
            : base(db)
        {
        }

        public void SelectByrefMenuAgenda(long menuAgendaID)
        {
            // Rows come grouped by Tipo, and by ascending ID within one Tipo.
            Select("refMenuAgenda = @p0 ORDER BY Tipo, ID", menuAgendaID);
        }
    }
}
