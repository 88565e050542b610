/*
 * A DataObject record of a Nome, a Sigla, a TiposDocumento Tipo and a long UltimoNumero starting
 * at 0.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTipoDocumentoSerie : DataObject
    {
        public tblTipoDocumentoSerie()
        {
        }

        public tblTipoDocumentoSerie(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public string Sigla { get; set; }
        public QuabeLor.Types.Enums2.TiposDocumento Tipo { get; set; }
        public long UltimoNumero { get; set; }
    }
}
