using System;
using System.Collections.Generic;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Web.Menu
{
    /// <summary>
    /// An item of the portal's menu.
    /// </summary>
    public class MenuItem : tblMenuItem
    {
        public MenuItem()
        {
        }

        public MenuItem(Database db)
            : base(db)
        {
        }

        public long MenuItemID
        {
            get { return ID; }
        }
    }

    /// <summary>
    /// A node of the menu tree: an item and the items under it.
    /// </summary>
    public class WebMenuTree
    {
        private MenuItem _MenuItem;
        private List<WebMenuTree> _Childs = new List<WebMenuTree>();

        public MenuItem MenuItem
        {
            get { return _MenuItem; }
            set { _MenuItem = value; }
        }

        public long ParentID
        {
            get { return _MenuItem == null ? 0 : _MenuItem.refMenuItemPai; }
        }

        public List<WebMenuTree> Childs
        {
            get { return _Childs; }
        }

        /// <summary>
        /// The menu's items as a tree: the top-level nodes, each with the items under it, in
        /// their order.
        /// </summary>
        public static List<WebMenuTree> SelectArvore(Database db)
        {
            List<MenuItem> itens = DataList<MenuItem>.Query(db, "1 = 1 ORDER BY Ordem, ID");
            Dictionary<long, WebMenuTree> nos = new Dictionary<long, WebMenuTree>();
            foreach (MenuItem i in itens) nos[i.ID] = new WebMenuTree { MenuItem = i };
            List<WebMenuTree> raizes = new List<WebMenuTree>();
            foreach (MenuItem i in itens)
            {
                WebMenuTree pai;
                if (nos.TryGetValue(i.refMenuItemPai, out pai)) pai.Childs.Add(nos[i.ID]);
                else raizes.Add(nos[i.ID]);
            }
            return raizes;
        }
    }
}
