/*
 * Fills a list of WebPeriodo from NotasPeriodoList queries through Fill. SelectByUtilizador limits
 * the periods to the current Sige3AppBase.AnoLectivoID. GetPage builds a new list holding one page
 * and copies NumerodePaginas into it, so callers still see the total page count.
 */
namespace WebData {
  using System.Xml.Serialization;
  using QuabeLor;
  using QuabeLor.Business.NotasFaltas;
  using QuabeLor.Data;
  using QuabeLor.Data.Sige3;
  using QuabeLor.Strings;
  using QuabeLor.Types.Enums2;
  using QuabeLor.Sige3.Business;

  public class WebPeriodoList : WebListBase<WebPeriodo> {
    public override object GetPage(int PageNumber) {
      WebPeriodoList ret = new WebPeriodoList();
      ret.NumerodePaginas = NumerodePaginas;
      ret.AddRange(GetPage(this, PageNumber));
      return ret;
    }

    public override void SelectAll() {
      QuabeLor.Business.NotasFaltas.NotasPeriodoList list = new QuabeLor.Business.NotasFaltas.NotasPeriodoList(Sige3AppBase.Database);
      list.SelectAll();
      this.Fill(list);
    }

    public virtual void SelectByUtilizador(long UtilizadorID) {
      QuabeLor.Business.NotasFaltas.NotasPeriodoList list = new QuabeLor.Business.NotasFaltas.NotasPeriodoList(Sige3AppBase.Database);
      list.SelectByUtilizador(UtilizadorID, Sige3AppBase.AnoLectivoID);
      this.Fill(list);
    }
  }
}
