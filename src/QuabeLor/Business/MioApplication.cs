/*
 * Reads application settings from the Parametro table through Sige3AppBase.Database.GetParametro,
 * one lookup per property read with nothing cached here. Each nested Params-style class declares
 * its own private Get whose [CallerMemberName] default fills in the calling property's name, and
 * prepends a fixed prefix, so a property's name is its setting key. Properties that hold an ID
 * turn it into a Caixa, TipoDocumentoSerie or TabelaPreco by calling that type's GetByID. Renaming
 * a property or changing a prefix string changes which row is read.
 */
using System;
using System.Runtime.CompilerServices;
using QuabeLor.Applications;
using QuabeLor.Business.Documentos.FechosCaixa;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Produtos.Categorias;
using QuabeLor.Types.Enums;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business
{
    /// <summary>
    /// The application's settings. Each one is a row of the Parametro table named by its path
    /// (SIGE.Web.WebMenuTakeAway for SIGE.Web.Params.WebMenuTakeAway); a missing row gives the
    /// type's default.
    /// </summary>
    public class MioApplication : MioApplicationBase
    {
        /// <summary>
        /// Builds a new object on every read, so changes made to a returned Aplicacao are not kept.
        /// </summary>
        public static Aplicacao Aplicacao
        {
            get { return new Aplicacao { Nome = "WebData" }; }
        }

        public static string PostoNome
        {
            // The station name is the computer name from Sige3AppBase.Info, read anew on each
            // access.
            get { return Sige3AppBase.Info.Computer; }
        }

        internal static T Get<T>(string prefixo, string nome)
        {
            // Every nested Get ends here: the key is the plain concatenation of prefix and name
            // with no separator added, which is why each prefix ends in a dot or is empty.
            return Sige3AppBase.Database.GetParametro<T>(prefixo + nome);
        }

        public class Params
        {
            /// <summary>
            /// The empty prefix makes keys bare property names: LDAPUsa reads the row named
            /// LDAPUsa.
            /// </summary>
            static T Get<T>([CallerMemberName] string nome = null) { return MioApplication.Get<T>("", nome); }

            public static bool LDAPUsa { get { return Get<bool>(); } }
            public static bool AutenticacaoUA { get { return Get<bool>(); } }
            public static bool DocumentosMultiportal { get { return Get<bool>(); } }
        }

        public class SIGE
        {
            public class Params
            {
                /// <summary>
                /// The caller name comes from the property, so Caixa reads SIGE.Caixa and CaixaMB
                /// reads SIGE.CaixaMB, both as long IDs passed to Caixa.GetByID.
                /// </summary>
                static T Get<T>([CallerMemberName] string nome = null) { return MioApplication.Get<T>("SIGE.", nome); }

                /// <summary>
                /// The point of sale's cash register, named by its ID; null when none is set.
                /// </summary>
                public static Caixa Caixa { get { return QuabeLor.Business.Documentos.FechosCaixa.Caixa.GetByID(Get<long>()); } }

                public static Caixa CaixaMB { get { return QuabeLor.Business.Documentos.FechosCaixa.Caixa.GetByID(Get<long>()); } }

                public class Integracoes
                {
                    /// <summary>
                    /// The prefix follows this string, not the class nesting: the Params level is
                    /// skipped, so GURU_UAServer reads SIGE.Integracoes.GURU_UAServer.
                    /// </summary>
                    static T Get<T>([CallerMemberName] string nome = null) { return MioApplication.Get<T>("SIGE.Integracoes.", nome); }

                    public static string GURU_UAServer { get { return Get<string>(); } }
                    public static string GURU_UALogin { get { return Get<string>(); } }
                    public static string GURU_UAPass { get { return Get<string>(); } }
                    public static string UCPAAuthenticationServiceUrl { get { return Get<string>(); } }
                    public static string ImportUCPAAccountsApiKey { get { return Get<string>(); } }
                }

                public class Multibanco
                {
                    static T Get<T>([CallerMemberName] string nome = null) { return MioApplication.Get<T>("SIGE.Multibanco.", nome); }

                    public static bool MultibancoVisivel { get { return Get<bool>(); } }
                    /// <summary>
                    /// Reads SIGE.Multibanco.SerieCarregamentoMB as a long ID and loads that
                    /// document series.
                    /// </summary>
                    public static TipoDocumentoSerie SerieCarregamentoMB { get { return TipoDocumentoSerie.GetByID(Get<long>()); } }
                }

                public class Documento
                {
                    /// <summary>
                    /// As with Integracoes, the key skips Params: DocumentPrintA5 reads
                    /// SIGE.Documento.DocumentPrintA5.
                    /// </summary>
                    static T Get<T>([CallerMemberName] string nome = null) { return MioApplication.Get<T>("SIGE.Documento.", nome); }

                    public static bool DocumentPrintA5 { get { return Get<bool>(); } }
                }

                public class Serie
                {
                    /// <summary>
                    /// The document series set up for this kind of document on that date.
                    /// </summary>
                    public static TipoDocumentoSerie GetSerie(DateTime data, TipoConfiguracaoSerie tipo)
                    {
                        // The key is SIGE.Serie. plus the enum's ToString(), which is the member
                        // name for a named value and the number as text otherwise; the long stored
                        // there is then loaded as a series by ID.
                        return TipoDocumentoSerie.GetByID(MioApplication.Get<long>("SIGE.Serie.", tipo.ToString()));
                    }
                }
            }

            public class Web
            {
                public class Params
                {
                    /// <summary>
                    /// For example, WeTakeAwayPesoMax reads SIGE.Web.WeTakeAwayPesoMax, spelled
                    /// exactly as the property, and the int-typed settings go through the same
                    /// generic lookup.
                    /// </summary>
                    static T Get<T>([CallerMemberName] string nome = null) { return MioApplication.Get<T>("SIGE.Web.", nome); }

                    public static string WebCaminhoReport { get { return Get<string>(); } }
                    public static bool WebPermiteAnularRefeicoes { get { return Get<bool>(); } }
                    public static bool WebMenuTakeAway { get { return Get<bool>(); } }
                    public static int WeTakeAwayBebidasMax { get { return Get<int>(); } }
                    public static int WeTakeAwayPesoMax { get { return Get<int>(); } }
                    public static bool WebMenuMensagens { get { return Get<bool>(); } }
                    public static bool WebMenuDocumentos { get { return Get<bool>(); } }
                    public static bool WebMenuAcessos { get { return Get<bool>(); } }
                    public static int WebLoginClientes { get { return Get<int>(); } }
                    public static bool WebMenuEscondeHorario { get { return Get<bool>(); } }
                    public static bool WebMostraEmentas { get { return Get<bool>(); } }
                    public static bool WebPermiteAlterarRefeicao { get { return Get<bool>(); } }
                    public static bool WebMenuEscondeTurmas { get { return Get<bool>(); } }
                    public static bool WebMenuRefeicoes { get { return Get<bool>(); } }
                    public static bool WebMenuNotas { get { return Get<bool>(); } }
                    public static bool WebMenuFaltas { get { return Get<bool>(); } }
                    public static bool WebMenuHorarios { get { return Get<bool>(); } }
                    public static bool WebEncEducAnulaRefeicao { get { return Get<bool>(); } }
                    public static bool WebAlunoAnulaRefeicao { get { return Get<bool>(); } }
                    public static bool AlunoNaoMarcaRefeicao { get { return Get<bool>(); } }
                    public static bool WebPermiteAlterarEmail { get { return Get<bool>(); } }
                    public static bool WebMultiRefeitorios { get { return Get<bool>(); } }
                    public static bool NotasDescarregar { get { return Get<bool>(); } }
                    public static bool WebForcaEntidadePrincipal { get { return Get<bool>(); } }
                    public static string UrlSistemaSSO { get { return Get<string>(); } }
                    public static bool WebPermiteCarregamentoCredito { get { return Get<bool>(); } }
                }
            }

            public class POS
            {
                public class Params
                {
                    /// <summary>
                    /// Keys here start with SIGE.POS., so RefeicoesChooseRefeitorio reads
                    /// SIGE.POS.RefeicoesChooseRefeitorio.
                    /// </summary>
                    static T Get<T>([CallerMemberName] string nome = null) { return MioApplication.Get<T>("SIGE.POS.", nome); }

                    /// <summary>
                    /// Read through the generic lookup with TipoRefeicoes as the type; how the
                    /// stored value becomes an enum member is left to GetParametro.
                    /// </summary>
                    public static TipoRefeicoes TipoDeRefeicoes { get { return Get<TipoRefeicoes>(); } }
                    public static bool RefeicoesChooseRefeitorio { get { return Get<bool>(); } }
                    public static string UrlCarregamentoAPI { get { return Get<string>(); } }

                    /// <summary>
                    /// The point of sale's price table, named by its ID; null when none is set.
                    /// </summary>
                    public static TabelaPreco TabelaPreco { get { return QuabeLor.Business.Produtos.Categorias.TabelaPreco.GetByID(Get<long>()); } }
                }
            }

            public class Sistema
            {
                public class Params
                {
                    /// <summary>
                    /// Keys here start with SIGE.Sistema., so UsaSistemaPontos reads
                    /// SIGE.Sistema.UsaSistemaPontos.
                    /// </summary>
                    static T Get<T>([CallerMemberName] string nome = null) { return MioApplication.Get<T>("SIGE.Sistema.", nome); }

                    public static bool UsaSistemaPontos { get { return Get<bool>(); } }
                    public static bool UsaMBWayProprio { get { return Get<bool>(); } }
                }
            }
        }
    }

    /// <summary>
    /// A plain holder for an application name; MioApplication.Aplicacao fills it with WebData.
    /// </summary>
    public class Aplicacao
    {
        private string _Nome;

        public string Nome
        {
            get { return _Nome; }
            set { _Nome = value; }
        }
    }
}
