using QuabeLor.Business.Documentos;

namespace WebData
{
    /// <summary>
    /// Read-only web view of one DocumentoLinha. Setters ignore input and every getter reads
    /// Internal.
    /// </summary>
    public class WebMovimentoLinha : WebBase
    {
        #region Propriedades

        /// <summary>
        /// Entidade interna.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DocumentoLinha Internal
        {
            // Casts base.Internal with no null check, so reading any property before Internal is
            // assigned throws.
            get
            {
                return (DocumentoLinha)base.Internal;
            }
            set { base.Internal = value; }
        }

        /// <summary>
        /// Produto ou descrição da linha
        /// </summary>
        public string Produto
        {
            get { return Internal.Descricao; }
            set { }
        }

        /// <summary>
        /// Quantidade do produto.
        /// </summary>
        public double Quantidade
        {
            get { return Internal.Quant; }
            set {  }
        }

        /// <summary>
        /// Valor unitário do produto.
        /// </summary>
        public decimal ValorUnitario
        {
            get { return Internal.PrecoUnitario; }
            set { }
        }

        /// <summary>
        /// Total da linha.
        /// </summary>
        public decimal Total
        {
            // The line total includes IVA, matching the document Montante.
            get { return Internal.Total1ComIva; }
            set { }
        }

        #endregion //Propriedades
    }
}
