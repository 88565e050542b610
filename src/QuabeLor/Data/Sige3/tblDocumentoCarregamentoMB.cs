/*
 * Links a string OperationID to one document through refDocumento; built empty or with a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblDocumentoCarregamentoMB : DataObject
    {
        public tblDocumentoCarregamentoMB()
        {
        }

        public tblDocumentoCarregamentoMB(Database db)
            : base(db)
        {
        }

        public string OperationID { get; set; }
        public long refDocumento { get; set; }
    }
}
