/*
 * Wraps a RefeicaoAgenda for web clients. The dish fields (Prato1, Prato2, Sopa, Sobremesa,
 * Outros) read and write straight through to the wrapped object in WebBase's Internal slot, while
 * ID and ProdutoNome are read-only.
 */
using System.Web;
using System.Xml.Serialization;
using QuabeLor.Sige3;
using QuabeLor.Sige3.Refeicoes;


namespace WebData.Refeicoes
{
    public class WebAgenda : WebBase
    {
        public WebAgenda()
        {
        }

        internal WebAgenda(RefeicaoAgenda Internal)
        {
            this.Internal = Internal;
        }

        /// <summary>
        /// This is a typed view over base.Internal, and the cast throws if Internal holds another
        /// type. XmlIgnore keeps the business object itself out of XML output.
        /// </summary>
        [XmlIgnore]
        public new RefeicaoAgenda Internal
        {
            get { return (RefeicaoAgenda)base.Internal; }
            set { base.Internal = value; }
        }

        /// <summary>
        /// The empty setter keeps the property read/write, which XmlSerializer needs before it will
        /// include it. Any value a client sends back is dropped.
        /// </summary>
        public new long ID
        {
            get { return Internal.ID; }
            set { }
        }
       
        public string Prato1
        {
            get { return Internal.Prato1; }
            set { Internal.Prato1 = value; }
        }

        /// <summary>
        /// Like ID, this property is output only, and an incoming product name is ignored.
        /// </summary>
        public string ProdutoNome
        {
            get { return Internal.ProdutoNome; }
            set { }
        }

        public string Prato2
        {
            get { return Internal.Prato2; }
            set { Internal.Prato2 = value; }
        }

        public string Sopa
        {
            get { return Internal.Sopa; }
            set { Internal.Sopa = value; }
        }

        public string Sobremesa
        {
            get { return Internal.Sobremesa; }
            set { Internal.Sobremesa = value; }
        }

        public string Outros
        {
            get { return Internal.Outros; }
            set { Internal.Outros = value; }
        }
    }
}
