using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Entidades
{
    /// <summary>
    /// A company of the portal; Ficheiro names its own database file, empty for the main one.
    /// </summary>
    public class Entidade : tblEntidade
    {
        public Entidade()
        {
        }

        public Entidade(Database db)
            : base(db)
        {
        }

        public string GetConnectionString()
        {
            return "Data Source=" + (string.IsNullOrEmpty(Ficheiro) ? Database.Ficheiro : System.IO.Path.GetFullPath(Ficheiro));
        }
    }

    public class EntidadeList : DataList<Entidade>
    {
        public EntidadeList()
        {
        }

        public EntidadeList(Database db)
            : base(db)
        {
        }
    }
}
