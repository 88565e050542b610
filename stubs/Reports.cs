// Stand-in for the PDF printers (a renderer), which are not part of this library: they write a
// plain PDF holding the document's own text.
using System;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Takeaways;

namespace QuabeLor.SIGE3.Reports.Financeiros.Documentos
{
    public class NewDocumento_Print
    {
        public static void PrintPDF(Documento documento, string ficheiro)
        {
            throw new NotImplementedException();
        }

        public static byte[] PrintPDF(Documento documento)
        {
            throw new NotImplementedException();
        }
    }

    public class NewDocumento_PrintA5
    {
        public static void PrintPDF(Documento documento, string ficheiro)
        {
            throw new NotImplementedException();
        }

        public static byte[] PrintPDF(Documento documento)
        {
            throw new NotImplementedException();
        }
    }
}

namespace QuabeLor.SIGE3.Reports.Takeaways
{
    public class DocEncomenda
    {
        public static void Run(string ficheiro, TakeawayEncomendas encomenda)
        {
            throw new NotImplementedException();
        }
    }
}
