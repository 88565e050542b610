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

    public class MenuItemList : DataList<MenuItem>
    {
        public MenuItemList()
        {
        }

        public MenuItemList(Database db)
            : base(db)
        {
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
    }
}
