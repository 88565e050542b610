/*
 * Wraps a MenuAgendaComponente for web clients, exposing its identifiers, product name and
 * component type as read-only values. The first read of Alergenicos looks up the product's
 * ProdutoAlergenico. That read caches either the wrapper or the fact that no record exists, so the
 * lookup runs at most once per instance.
 */
using System.Xml.Serialization;
using QuabeLor.Business.Familias;
using QuabeLor.Business.Menus;
using QuabeLor.Strings;
using Newtonsoft.Json;

namespace WebData.Refeicoes
{
    public class WebMenuComponente : WebBase
    {
        /// <summary>
        /// This flag is set after the first lookup whether or not a record was found, so a product
        /// with no allergen data is not queried again.
        /// </summary>
        private bool load;
        private WebAlergenico _Alergenicos;

        public WebMenuComponente()
        {
        }

        internal WebMenuComponente(MenuAgendaComponente Internal)
        {
            this.Internal = Internal;
        }

        [JsonIgnore]
        [XmlIgnore]
        public new MenuAgendaComponente Internal
        {
            get { return (MenuAgendaComponente)base.Internal; }
            set { base.Internal = value; }
        }

        public new long ID
        {
            get { return Internal.ID; }
            set { }
        }

        public long ProdutoID
        {
            get { return Internal.refProduto; }
            set { }
        }

        public string ProdutoNome
        {
            get { return Internal.ProdutoNome; }
            set { }
        }

        public int Tipo
        {
            // The enum is sent as its underlying int, so clients receive numbers rather than
            // names.
            get { return (int)Internal.Tipo; }
            set { }
        }

        public WebAlergenico Alergenicos
        {
            get
            {
                if (_Alergenicos == null && !load)
                {
                    // The lookup is keyed by refProduto, the same value that ProdutoID exposes.
                    ProdutoAlergenico al = ProdutoAlergenico.GetByProduto(Internal.refProduto);
                    if (al == null)
                    {
                        load = true;
                        return null;
                    }

                     _Alergenicos = new WebAlergenico(al);
                    load = true;
                }

                return _Alergenicos;
            }

            // Assigning a value replaces the cache. Assigning null before any read lets the next
            // read query again, but after a lookup the property stays null.
            set { _Alergenicos = value; }
        }
    }
}
