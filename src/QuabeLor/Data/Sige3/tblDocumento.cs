/*
 * Document header row holding Numero with a refTipoDocumentoSerie key, Descricao, Data, long keys
 * for user, user account, third party, operator and posto, and a decimal Total. tblDocumentoLinha
 * rows carry a refDocumento field of the same long type.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblDocumento : DataObject
    {
        public tblDocumento()
        {
        }

        public tblDocumento(Database db)
            : base(db)
        {
        }

        public long refTipoDocumentoSerie { get; set; }
        public long Numero { get; set; }
        public string Descricao { get; set; }
        public DateTime Data { get; set; }
        public long refUtilizador { get; set; }
        public long refUtilizadorConta { get; set; }
        public long refTerceiro { get; set; }
        public long refOperador { get; set; }
        public long refPosto { get; set; }
        public decimal Total { get; set; }
    }
}
