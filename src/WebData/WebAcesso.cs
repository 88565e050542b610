/*
 * Turns user access records into flat properties for XML output, and loads lists of them by user
 * or by access point. WebAcesso reads every value from the UtilizadorAcessoBus held in Internal,
 * while WebAcessoList queries the Sige3AppBase database and passes the result to Fill.
 */
using System;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Web.Menu;
using System.Xml.Serialization;

namespace WebData
{
  public class WebAcesso : WebBase
  {
    [XmlIgnore]
    public new UtilizadorAcessoBus Internal
    {
      get { return (UtilizadorAcessoBus)base.Internal; }
      set { base.Internal = value; }
    }

    /// <summary>
    /// The empty setters give XmlSerializer a writable property to emit; anything assigned is
    /// dropped, because each getter reads Internal.
    /// </summary>
    public string Data
    {
      get { return QuabeLor.MioConv.DataToMXReader(Internal.Data); }
      set { }
    }
    public string Local
    { 
      get { return Internal.NomeLocal; } 
      set { }
    }
    public string PontoAcesso
    { 
      get { return Internal.NomePontoAcesso; }
      set { }
    }
    public int Tipo
    {
      get { return Internal.InOut; } 
      set { }
    }
    public bool Valido
    {
      get { return Internal.ValidacaoAcesso == (int)QuabeLor.Types.Enums2.AccessValidation.Validate; }
      set { }
    }
  }

  public class WebAcessoList : WebListBase<WebAcesso>
  {
    public void SelectByUtilizadorID(long UtilizadorID)
    {
      UtilizadorAcessoBusList Col;
      Utilizador Entity;

      Col = new UtilizadorAcessoBusList(QuabeLor.Sige3.Business.Sige3AppBase.Database);

      Entity = Utilizador.GetByID(QuabeLor.Sige3.Business.Sige3AppBase.Database, UtilizadorID);

      // An unknown user ID returns before Fill, so the list keeps whatever it held.
      if (Entity == null)
        return;
      // The query covers a window of three calendar months ending at the current application time.
      DateTime Now = QuabeLor.Sige3.Business.Sige3AppBase.Now;

      Col.SelectByUtilizadorDatas(Entity.UtilizadorID, Now.AddMonths(-3), Now);

      Fill(Col);
    }

    public void SelectByPontoAcesso(long ID)
    {
      UtilizadorAcessoBusList Col;

      Col = new UtilizadorAcessoBusList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
      Col.SelectByPontoAcesso(ID, 50);
      Fill(Col);
    }

    public override object GetPage(int PageNumber)
    {
      return GetPage<WebAcessoList>(PageNumber);
    }

  }
}
