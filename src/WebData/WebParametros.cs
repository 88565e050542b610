/*
 * Gives a read-only view of the web front end's configuration flags. Each getter reads a value
 * from the Web, Sistema or POS parameter classes (imported under aliases) or works one out, and
 * holds no state of its own. The setters are empty, so any value assigned by a caller or a
 * deserializer is dropped. They still give each property the public setter that XmlSerializer
 * needs in order to include it.
 */
namespace WebData {
  using System.Xml.Serialization;
  using System.Web;
  using QuabeLor;
  using QuabeLor.Data;
  using QuabeLor.Strings;
  using QuabeLor.Types.Enums2;
  using QuabeLor.Sige3.Business;
  using QuabeLor.Business.Utilizadores;
  using QuabeLor.Business.Utilizadores.Grupos;
  using static QuabeLor.Business.MioApplication.SIGE.Params;
  using QuabeLor.Business.Licences;
  using QuabeLor.Business.SectorEquitracs;
  using QuabeLor.Business.Menus;
  using Params = QuabeLor.Business.MioApplication.SIGE.Web.Params;
  using Sistema = QuabeLor.Business.MioApplication.SIGE.Sistema.Params;
  using POS = QuabeLor.Business.MioApplication.SIGE.POS.Params;

  public class WebParametros : WebBase {
    public WebParametros()  {
    }
    /// <summary>
    /// Returns a new instance; nothing needs copying because every property is computed when it is
    /// read.
    /// </summary>
    public WebParametros GetParametros() {
      return new WebParametros();
    }

    public string CaminhoReport {
      get { return Params.WebCaminhoReport; }
      set {   }
    }

    public bool PermiteAnularRefeicoes {
      get { return Params.WebPermiteAnularRefeicoes; }
      set {   }
    }
    
    public bool TakeAway {
      get { return Params.WebMenuTakeAway; }
      set {   }
    }
    public int TakeAwayBebidasMax {
      get { return Params.WeTakeAwayBebidasMax; }
      set {   }
    }
    public int TakeAwayPesoMax {
      get { return Params.WeTakeAwayPesoMax; }
      set {   }
    }
    
    public bool Mensagens {
      get { return Params.WebMenuMensagens; }
      set {   }
    }

    public bool Documentos {
      get { return Params.WebMenuDocumentos; }
      set {   }
    }

    public bool Acessos {
      get { return Params.WebMenuAcessos; }
      set {   }
    }

    /// <summary>
    /// An integer setting, unlike the boolean menu switches around it.
    /// </summary>
    public int LoginClientes {
      get { return Params.WebLoginClientes; }
      set {   }
    }

    public bool EscondeHorario {
      get { return Params.WebMenuEscondeHorario; }
      set {   }
    }

    public bool MostraEmentas {
      get { return Params.WebMostraEmentas; }
      set {   }
    }
    
    public bool PermiteAlterarRefeicao {
      get { return Params.WebPermiteAlterarRefeicao; }
      set {   }
    }

    public bool EscondeTurmas {
      get { return Params.WebMenuEscondeTurmas; }
      set {   }
    }

    /// <summary>
    /// True when at least one SectorEquitrac record exists; GetAll is called on every read of this
    /// property.
    /// </summary>
    public bool ContaEquitrac {
      get { return (QuabeLor.Business.SectorEquitracs.SectorEquitracList.GetAll().Count > 0); }
      set {   }
    }
    public bool Refeicoes {
      get { return Params.WebMenuRefeicoes; }
      set {   }
    }
    public bool Notas {
      get { return Params.WebMenuNotas; }
      set {   }
    }
    public bool Faltas {
      get { return Params.WebMenuFaltas; }
      set {   }
    }
    
    public bool Horarios {
      get { return Params.WebMenuHorarios; }
      set {   }
    }

    public bool SistemaMB {
      // Read from Multibanco, reached through the static import of the SIGE parameters, not from
      // the Web parameters.
      get { return Multibanco.MultibancoVisivel;  }
      set {   }
    }

    public bool EncEducAnulaRefeicao {
      get { return Params.WebEncEducAnulaRefeicao; }
      set {   }
    }
    public bool AlunoAnulaRefeicao {
      get { return Params.WebAlunoAnulaRefeicao; }
      set {   }
    }
    public bool AlunoNaoMarcaRefeicao {
      get { return Params.AlunoNaoMarcaRefeicao; }
      set {   }
    }
    public bool PermiteAlterarEmail {
      get { return Params.WebPermiteAlterarEmail; }
      set {   }
    }
    public bool MultiRefeitorios {
      get { return Params.WebMultiRefeitorios; }
      set {   }
    }

    public bool NotasDescarregar {
      get { return Params.NotasDescarregar; }
      set {   }
    }
    
    public bool UsaBonificacaoPontos {
      get { return Sistema.UsaSistemaPontos; }
      set {   }
    }
    
    public bool UsaMBWayProprio {
      get { return Sistema.UsaMBWayProprio; }
      set {}
    }
    
    public string SysID {
      // URL-encoded so the value can go straight into a query string.
      get { return HttpUtility.UrlEncode(Licenca.SYSID); }
      set {   }
    }

    public bool ForcaEntidadePrincipal {
      get { return Params.WebForcaEntidadePrincipal; }
      set { }
    }

    public string UrlSistemaSSO {
      get { return Params.UrlSistemaSSO; }
      set { }
    }
    
    public bool TipoRefeicoesMenu {
      // True only when the POS meal-type setting equals TestSinalMenu.
      get { return POS.TipoDeRefeicoes == TipoRefeicoes.TestSinalMenu; }
      set { }
    }
  }
}
