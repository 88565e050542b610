using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.NotasFaltas
{
    /// <summary>
    /// When the grades of a period are published to the portal.
    /// </summary>
    public class NotasPublicacao : tblNotasPublicacao
    {
        public NotasPublicacao()
        {
        }

        public NotasPublicacao(Database db)
            : base(db)
        {
        }
    }

    public class NotasPublicacaoList : DataList<NotasPublicacao>
    {
        public NotasPublicacaoList()
        {
        }

        public NotasPublicacaoList(Database db)
            : base(db)
        {
        }
    }
}
