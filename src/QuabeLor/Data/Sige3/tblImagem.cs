/*
 * Holds raw bytes in a single Dados array, built empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblImagem : DataObject
    {
        public tblImagem()
        {
        }

        public tblImagem(Database db)
            : base(db)
        {
        }

        public byte[] Dados { get; set; }
    }
}
