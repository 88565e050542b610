/*
 * Exposes an entity (Entidade) to web callers as its ID, name and data server port, all read from
 * Internal on each access. The setters are empty and discard values, and XmlIgnore on Internal
 * keeps the business object out of XML output.
 */
using QuabeLor.Business.Config;
using QuabeLor.Business.Entidades;
using QuabeLor.Sige3.Business;
using WebData.Bases;

namespace WebData
{
    public class WebEntidade : WebBase
    {
        [System.Xml.Serialization.XmlIgnore]
        public new Entidade Internal
        {
            get { return (Entidade) base.Internal; }
            set { base.Internal = value; }
        }
        public long ID
        {
            get
            {
                return Internal.ID;
            }
            set{}
        }

        public string Nome
        {
            get { return Internal.Nome; }
            set { }
        }

        public int Porto
        {
            get { return Internal.PortaDataServer; }
            set { }
        }

    }
}
