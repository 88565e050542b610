/*
 * Produces PDFs of billing documents. The PDF is either written to the configured report folder
 * and its file name returned, or returned directly as bytes. A setting chooses the A5 or the
 * standard layout in both paths. ClearPDF deletes such a file, resolving the name against the same
 * folder and refusing any path that resolves outside it.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;
using QuabeLor;
using QuabeLor.Business;
using QuabeLor.Business.Documentos;
using QuabeLor.Data;
using QuabeLor.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos;

namespace WebData
{
    [Serializable]
    public class WebRelatorio : IWebCustomObject
    {
        public WebRelatorio()
        {
        }

        /// <summary>
        /// rota de acesso ao ficheiro do relatorio
        /// </summary>
        /// <param name="docid">id do documento do tipo faturacao a ser gerado</param>
        /// <returns></returns>
        public string PrintPDF(long docid)
        {  
            Documento doc = Documento.GetByID(Sige3AppBase.Database, docid);
            if (doc == null) return "";
            // Slashes and spaces become underscores, and the name is then URL-encoded both on disk
            // and in the return value, so the two match. For example, "FT 2/15" gives
            // "FT_2_15.pdf".
            string filename = doc.Descricao.Replace('/', '_');
            filename = filename.Replace(' ', '_');

            string path = QuabeLor.Business.MioApplication.SIGE.Web.Params.WebCaminhoReport;
            // Returns an empty string when the document is missing or no report folder is
            // configured.
            if (path == null) return "";

            if (QuabeLor.Business.MioApplication.SIGE.Params.Documento.DocumentPrintA5)
            {
                NewDocumento_PrintA5.PrintPDF(doc, Path.Combine(path, HttpUtility.UrlEncode(filename) + ".pdf"));
            }
            else
            {
                NewDocumento_Print.PrintPDF(doc, Path.Combine(path, HttpUtility.UrlEncode(filename) + ".pdf"));
            }
            // Only the file name is returned, without the folder.
            return HttpUtility.UrlEncode(filename) + ".pdf";
        }

        /// <summary>
        /// Byte[] para ser recebido por WebService
        /// </summary>
        /// <param name="docid"></param>
        /// <returns></returns>
        public byte[] PrintPDFRaw(long docid)
        {
            Documento doc = Documento.GetByID(Sige3AppBase.Database, docid);
            // Returns null instead of bytes when the document is not found.
            if (doc == null) return null;

            if (QuabeLor.Business.MioApplication.SIGE.Params.Documento.DocumentPrintA5)
            {
                return NewDocumento_PrintA5.PrintPDF(doc);
            }
            else
            {
                return NewDocumento_Print.PrintPDF(doc);
            }
        }

        /// <summary>
        /// limpa o ficheiro que indicámos ficar guardado no servidor
        /// </summary>
        /// <param name="ficheiro"></param>
        /// <returns></returns>
        public static bool ClearPDF(string ficheiro)
        {
            string path = QuabeLor.Business.MioApplication.SIGE.Web.Params.WebCaminhoReport;
            if (string.IsNullOrEmpty(path)) return false;
            // The trailing backslash makes plain concatenation with ficheiro form a path inside
            // the folder.
            if (path.Substring(path.Length - 1, 1) != @"\") path += @"\";
            try
            {
                string pastaBase = Path.GetFullPath(path);
                string caminho = Path.GetFullPath(path + ficheiro);
                // GetFullPath resolves ".." segments, so a name such as "..\x.pdf" ends outside
                // the folder and fails this case-insensitive prefix test.
                if (!caminho.StartsWith(pastaBase, StringComparison.OrdinalIgnoreCase))
                    return false;
                // A file that is already gone still counts as success. Only a missing folder, a
                // refused path or an exception returns false.
                if (File.Exists(caminho))
                    File.Delete(caminho);
                return true;
            }
            catch { }
            return false;
        }

        public object GetListInstance()
        {
            return null;
        }

        /// <summary>
        /// Returns the runtime type, which for a subclass is the subclass.
        /// </summary>
        public Type GetMyType
        {
            get { return GetType(); }
        }
    }
}
