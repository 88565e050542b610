/*
 * Named entity record holding an int PortaDataServer, a Ficheiro text and a Principal flag, built
 * empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblEntidade : DataObject
    {
        public tblEntidade()
        {
        }

        public tblEntidade(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public int PortaDataServer { get; set; }
        public string Ficheiro { get; set; }
        public bool Principal { get; set; }
    }
}
