/*
 * Wraps a Refeitorio for web clients. ID is exposed read-only, and Nome reads and writes go
 * straight to the wrapped object.
 */
using System.Web.Services;
using System.Xml.Serialization;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Strings;
using WebData.Bases;
using QuabeLor.Sige3.Business;

namespace WebData
{
    public class WebRefeitorio : WebBase
    {

        public WebRefeitorio()
        {
        }

        internal WebRefeitorio(Refeitorio Internal)
        {
            this.Internal = Internal;
        }

        /// <summary>
        /// This is a typed view over WebBase's Internal, and the cast throws for any other type.
        /// XmlIgnore keeps the business object out of XML.
        /// </summary>
        [XmlIgnore]
        public new Refeitorio Internal
        {
            get { return (Refeitorio)base.Internal; }
            set { base.Internal = value; }
        }

        /// <summary>
        /// The empty setter discards a client's value, so the ID cannot be changed through this
        /// type.
        /// </summary>
        public new long ID
        {
            get { return Internal.ID; }
            set { }
        }

        public string Nome
        {
            get { return Internal.Nome; }
            set { Internal.Nome = value; }
        }
    }
}
