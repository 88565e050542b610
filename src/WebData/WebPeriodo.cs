/*
 * Wraps a NotasPeriodo for the web layer and exposes its name and ID as read-only values. Internal
 * casts the base object to NotasPeriodo, and XmlIgnore keeps that object out of the serialized
 * output.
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

  public class WebPeriodo : WebBase {
    [XmlIgnore]
    new public QuabeLor.Business.NotasFaltas.NotasPeriodo Internal{ get { return (QuabeLor.Business.NotasFaltas.NotasPeriodo)base.Internal; }set {base.Internal = value; } }

    public string Nome {
      get { return Internal.Nome; }
      set {  }
    }

    public long PeriodoID {
      get { return Internal.ID; }
      set {  }
    }
  }
}
