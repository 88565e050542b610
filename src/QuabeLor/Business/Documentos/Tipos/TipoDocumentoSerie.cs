using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Documentos.Tipos
{
    /// <summary>
    /// A document series: its name, its kind and the last number issued.
    /// </summary>
    public class TipoDocumentoSerie : tblTipoDocumentoSerie
    {
        public TipoDocumentoSerie()
        {
        }

        public TipoDocumentoSerie(Database db)
            : base(db)
        {
        }

        public static TipoDocumentoSerie GetByID(long id)
        {
            return Obter<TipoDocumentoSerie>(Sige3AppBase.Database, id);
        }
    }
}
