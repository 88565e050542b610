/*
 * Row with a refUtilizador key, a Valor stored as long rather than decimal, a string Estado with
 * its DataEstado timestamp, and a Telemovel text.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblDocumentoAPI : DataObject
    {
        public tblDocumentoAPI()
        {
        }

        public tblDocumentoAPI(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long Valor { get; set; }
        public string Estado { get; set; }
        public DateTime DataEstado { get; set; }
        public string Telemovel { get; set; }
    }
}
