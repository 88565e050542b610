/*
 * Wraps a class for the web layer as an XML-serializable object that reads its ID and name from
 * the wrapped Turma. WebTurmaList loads a user's classes and fills itself with these wrappers.
 */
using System.Xml.Serialization;
using QuabeLor.Business.Turmas;
using QuabeLor.Sige3.Business;

namespace WebData
{
    public class WebTurma : WebBase
    {
        [XmlIgnore]
        public new Turma Internal
        {
            get { return (Turma)base.Internal; }
            set { base.Internal = value; }
        }

        public long ID
        {
            get { return Internal.ID; }
            // The empty setter lets the serializer treat the property as writable; a value written
            // to it is dropped.
            set { }
        }

        public string Nome
        {
            get { return Internal.Nome; }
            set { }
        }
    }

    public class WebTurmaList : WebListBase<WebTurma>
    {
        public void SelectByUtilizadorID(long UtilizadorID)
        {
            TurmaList lst = new TurmaList(Sige3AppBase.Database);
            lst.SelectByUtilizador(UtilizadorID);
            // The classes are read from the shared application database before Fill wraps them.
            Fill(lst);
        }

        public override object GetPage(int PageNumber)
        {
            return GetPage<WebTurmaList>(PageNumber);
        }
    }
}
