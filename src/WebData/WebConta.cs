/*
 * Wraps a user's account for the web layer as an XML-serializable object whose values are all read
 * from the wrapped UtilizadorConta. WebContaList loads a user's accounts and fills itself with
 * these wrappers.
 */
using System.Xml.Serialization;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Sige3.Business;

namespace WebData
{
    public class WebConta : WebBase
    {
        /// <summary>
        /// XmlIgnore keeps the serializer from writing the wrapped business object; only the
        /// properties below are written.
        /// </summary>
        [XmlIgnore]
        public new UtilizadorConta Internal
        {
            get { return (UtilizadorConta)base.Internal; }
            set { base.Internal = value; }
        }

        public long ID
        {
            get { return Internal.ID; }
            // The empty setter gives the serializer a writable property; a value written to it is
            // dropped, and reads always come from Internal.
            set { }
        }

        public ContaTipos Tipo
        {
            get { return Internal.Tipo; }
            set { }
        }

        public decimal Saldo
        {
            // The balance shown is the account's SaldoInv, not a field named Saldo.
            get { return Internal.SaldoInv; }
            set { }
        }
    }

    public class WebContaList : WebListBase<WebConta>
    {
        public void SelectByUtilizadorID(long UtilizadorID)
        {
            UtilizadorContaList lst = new UtilizadorContaList(Sige3AppBase.Database);
            lst.SelectByUtilizador(UtilizadorID);
            Fill(lst);
        }

        public override object GetPage(int PageNumber)
        {
            return GetPage<WebContaList>(PageNumber);
        }
    }
}
