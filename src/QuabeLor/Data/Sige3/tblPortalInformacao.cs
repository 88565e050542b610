/*
 * Portal content row with a refChaveLocalizacao key, Titulo and Texto strings, a
 * FormatacaoAutomatica flag and a long refImagem key.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblPortalInformacao : DataObject
    {
        public tblPortalInformacao()
        {
        }

        public tblPortalInformacao(Database db)
            : base(db)
        {
        }

        public long refChaveLocalizacao { get; set; }
        public string Titulo { get; set; }
        public string Texto { get; set; }
        public bool FormatacaoAutomatica { get; set; }
        public long refImagem { get; set; }
    }
}
