/*
 * Exposes a SectorEquitrac's name and ID through WebBase's Internal slot. The setters ignore their
 * values, so both properties always read from the wrapped sector, which must be set before either
 * is read.
 */
using System.Xml.Serialization;
using QuabeLor.Data;
using QuabeLor.Business;
using QuabeLor.Business.SectorEquitracs;

namespace WebData
{
    public class WebSector : WebBase
    {
        public WebSector()
        { }

        public WebSector(SectorEquitrac sector)
        {
            Internal = sector;
        }

        [XmlIgnore]
        public SectorEquitrac Internal
        {
            get { return (SectorEquitrac)base.Internal; }
            set { base.Internal = value; }
        }

        public string Nome
        {
            get { return Internal.Nome; }
            set { }
        }

        public long ID
        {
            get { return Internal.ID; }
            set { }
        }
    }
}
