/*
 * Access point rows and their list type.
 */
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.ControloAcessos
{
    /// <summary>
    /// A door or turnstile; Endereco is where its controller answers.
    /// </summary>
    public class AcessoPonto : tblAcessoPonto
    {
        public AcessoPonto()
        {
        }

        public AcessoPonto(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// Repeats ID under another name, for callers that read this property.
        /// </summary>
        public long AcessoPontoID
        {
            get { return ID; }
        }
    }

    public class AcessoPontoList : DataList<AcessoPonto>
    {
        public AcessoPontoList()
        {
        }

        public AcessoPontoList(Database db)
            : base(db)
        {
        }
    }
}
