using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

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

        public static Documento DocumentoMovimento(string operationID)
        {
            throw new NotImplementedException();
        }

        public static bool InsertMovimento(string operationID, long documentoID)
        {
            throw new NotImplementedException();
        }
    }
}
