// Stand-in for the PDF printers (a renderer), which are not part of this library: they write a
// plain one-page PDF holding the document's own text: its description and lines, or the
// takeaway order's number, user, day, hour and products.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Takeaways;

namespace QuabeLor.SIGE3.Reports.Financeiros.Documentos
{
    public class NewDocumento_Print
    {
        public static void PrintPDF(Documento documento, string ficheiro)
        {
            File.WriteAllBytes(ficheiro, PrintPDF(documento));
        }

        public static byte[] PrintPDF(Documento documento)
        {
            return Stubs.Pdf.Escrever(Stubs.Pdf.Linhas(documento), 595, 842);
        }
    }

    public class NewDocumento_PrintA5
    {
        public static void PrintPDF(Documento documento, string ficheiro)
        {
            File.WriteAllBytes(ficheiro, PrintPDF(documento));
        }

        public static byte[] PrintPDF(Documento documento)
        {
            return Stubs.Pdf.Escrever(Stubs.Pdf.Linhas(documento), 420, 595);
        }
    }
}

namespace QuabeLor.SIGE3.Reports.Takeaways
{
    public class DocEncomenda
    {
        public static void Run(string ficheiro, TakeawayEncomendas encomenda)
        {
            QuabeLor.Business.Utilizadores.Utilizador u = QuabeLor.Business.Utilizadores.Utilizador.GetByID(encomenda.refUtilizador);
            List<string> linhas = new List<string>
            {
                "Encomenda " + encomenda.ID,
                u == null ? "" : u.NomeCompleto ?? u.Nome,
                encomenda.DataEncomenda.ToString("dd-MM-yyyy") + " " + encomenda.HoraEncomenda.ToString("HH:mm")
            };
            foreach (QuabeLor.Data.Sige3.tblTakeawayEncomendaLinha l in encomenda.Linhas)
            {
                QuabeLor.Business.Produtos.Produto p = QuabeLor.Business.Produtos.Produto.GetByID(l.refProduto);
                linhas.Add(l.Quant + " x " + (p == null ? "" : p.Nome));
            }
            File.WriteAllBytes(ficheiro, Stubs.Pdf.Escrever(linhas, 420, 595));
        }
    }
}

namespace Stubs
{
    public static class Pdf
    {
        public static List<string> Linhas(Documento documento)
        {
            List<string> linhas = new List<string> { documento.Descricao, documento.Data.ToString("dd-MM-yyyy HH:mm") };
            foreach (DocumentoLinha l in documento.Linhas)
                linhas.Add(string.Format(CultureInfo.InvariantCulture, "{0} x {1}  {2:0.00}", l.Quant, l.Descricao, l.Total1ComIva));
            linhas.Add(string.Format(CultureInfo.InvariantCulture, "Total {0:0.00}", documento.Totais.Total1ComIva));
            return linhas;
        }

        /// <summary>
        /// A one-page PDF of the lines in Helvetica, WinAnsi encoded.
        /// </summary>
        public static byte[] Escrever(List<string> linhas, int largura, int altura)
        {
            StringBuilder texto = new StringBuilder("BT /F1 11 Tf 40 " + (altura - 50) + " Td 14 TL\n");
            foreach (string l in linhas)
                texto.Append("(" + (l ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n");
            texto.Append("ET");
            Encoding latin = Encoding.GetEncoding(1252);
            string[] objectos =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + largura + " " + altura + "] /Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
                "<< /Length " + latin.GetByteCount(texto.ToString()) + " >>\nstream\n" + texto + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            MemoryStream ms = new MemoryStream();
            List<long> posicoes = new List<long>();
            Action<string> escrever = s => { byte[] b = latin.GetBytes(s); ms.Write(b, 0, b.Length); };
            escrever("%PDF-1.4\n");
            for (int i = 0; i < objectos.Length; i++)
            {
                posicoes.Add(ms.Position);
                escrever((i + 1) + " 0 obj\n" + objectos[i] + "\nendobj\n");
            }
            long xref = ms.Position;
            escrever("xref\n0 " + (objectos.Length + 1) + "\n0000000000 65535 f \n");
            foreach (long p in posicoes) escrever(p.ToString("0000000000") + " 00000 n \n");
            escrever("trailer\n<< /Size " + (objectos.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return ms.ToArray();
        }
    }
}
