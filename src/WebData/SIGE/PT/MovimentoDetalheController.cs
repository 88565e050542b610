/*
 * Lists the lines of a document as MovimentoDetalhe entries, one entry per line. An unknown
 * document id gives an empty list instead of null.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Sige.pt.Business.DataObjects;
using QuabeLor.Business.Documentos;
using QuabeLor.Sige3.Business;

namespace WebData.SIGE.PT
{
    public class MovimentoDetalheController : Controller
    {

        public static List<MovimentoDetalhe> GetByMovimento(long ID)
        {
            Documento doc = Documento.GetByID(Sige3AppBase.Database,ID);

            if (doc == null)
                return new List<MovimentoDetalhe>();

            return doc.Linhas.ConvertAll<MovimentoDetalhe>(d => Convert(d));
        }


        /// <summary>
        /// Each entry keeps the line's description and quantity, with Preco1ComIva as its value.
        /// </summary>
        public static Sige.pt.Business.DataObjects.MovimentoDetalhe Convert(DocumentoLinha linha)
        {
            return new Sige.pt.Business.DataObjects.MovimentoDetalhe
            {
                Produto = linha.Descricao,
                Quant = linha.Quant,
                Valor = linha.Preco1ComIva
            };
        }

    }
}
