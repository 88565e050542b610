using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Documentos.Multibanco
{
    /// <summary>
    /// Which top-up document a Multibanco payment operation gave, so it is credited only once.
    /// </summary>
    public class DocumentoCarregamentoMB : tblDocumentoCarregamentoMB
    {
        public DocumentoCarregamentoMB()
        {
        }

        public DocumentoCarregamentoMB(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// The document that the payment operation already gave, or null.
        /// </summary>
        public static Documento DocumentoMovimento(string operationID)
        {
            DocumentoCarregamentoMB m = DataList<DocumentoCarregamentoMB>.Query(Sige3AppBase.Database, "OperationID = @p0 ORDER BY ID", operationID).Find(x => true);
            return m == null ? null : Documento.GetByID(Sige3AppBase.Database, m.refDocumento);
        }

        public static bool InsertMovimento(string operationID, long documentoID)
        {
            return new DocumentoCarregamentoMB(Sige3AppBase.Database) { OperationID = operationID, refDocumento = documentoID }.Insert() > 0;
        }
    }
}
