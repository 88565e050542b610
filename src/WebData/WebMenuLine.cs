/*
 * Flattens the menu tree into wrapper objects for XML output. Each WebMenuLine reads its ID, name,
 * URL and parent from the WebMenuTree node held in Internal, and can wrap that node's children on
 * demand. WebMenuLineList loads the whole tree, flattens it level by level and serves it in pages.
 */
using System.Collections.Generic;
using QuabeLor.Business.Web.Menu;
using System.Xml.Serialization;

namespace WebData
{
  public class WebMenuLine : WebBase
  {
    WebMenuLineList _SubItens;

    public WebMenuLine()
    { 
    }

    public WebMenuLineList GetSubItens()
    {
      // The sub-items are built once and cached, so children added later, or a new Internal, are
      // not picked up.
      if (_SubItens != null)
        return _SubItens;

      _SubItens = new WebMenuLineList();
      for (int i = 0; i < Internal.Childs.Count; i++)
      {
        WebMenuLine Item = new WebMenuLine();
        Item.Internal = Internal.Childs[i];
        _SubItens.Add(Item);
      }

      return _SubItens;
    }

    public long ParentID
    {
      get { return Internal.ParentID; }
      set { }
    }

    public long ID
    {
      get { return Internal.MenuItem.MenuItemID; }
      set { }
    }

    public string Name
    {
      get { return Internal.MenuItem.Nome; }
      set { }
    }

    public string URL
    {
      get { return Internal.MenuItem.Url; }
      set { }
    }

    [XmlIgnore]
    public new WebMenuTree Internal
    {
      get { return (WebMenuTree)base.Internal; }
      set { base.Internal = value; }
    }
  }

  public class WebMenuLineList : WebListBase<WebMenuLine>
  {
    /// <summary>
    /// Every item, the top level first and then each level under it, so that the data server's
    /// XML carries the sub-items with their ParentID.
    /// </summary>
    public void SelectAllItems()
    {
      List<WebMenuTree> itens = WebMenuTree.SelectArvore(QuabeLor.Sige3.Business.Sige3AppBase.Database);
      // Count is re-read on each pass, so appended children are visited too: roots A and B, with A
      // over A1, give A, B, A1, and then A1's own children.
      for (int i = 0; i < itens.Count; i++)
        itens.AddRange(itens[i].Childs);
      Fill(itens);
    }

    public override object GetPage(int PageNumber)
    {
      WebMenuLineList Res = new WebMenuLineList();
      Res.NumerodePaginas = NumerodePaginas;
      Res.AddRange(WebListBase<WebMenuLine>.GetPage(this, PageNumber));
      return Res;
    }
  }
}
