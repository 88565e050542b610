/*
 * Read-only web view of one user's request. Every property except Internal reads from the wrapped
 * RequisicaoUtilizador, and its setter discards incoming values.
 */
using System;
using QuabeLor.Business.Requisicoes;
using QuabeLor.Data;
using System.Xml.Serialization;
using QuabeLor.Data.Sige3;


namespace WebData
{
    public class WebRequisicaoUtilizador : WebBase
    {
        public WebRequisicaoUtilizador()
        {
        }

        /// <summary>
        /// No constructor here takes the business object, so Internal is filled by assignment
        /// before the other properties are read.
        /// </summary>
        [XmlIgnore]
        public new RequisicaoUtilizador Internal
        {
            get { return (RequisicaoUtilizador)base.Internal; }
            set { base.Internal = value; }
        }

        public string Nome
        {
            get { return Internal.Nome; }
            set { }
        }

        public DateTime DataPrevista
        {
            // DataPrevista maps to DataPrevistaEntrega on the business object.
            get { return Internal.DataPrevistaEntrega; }
            set { }
        }

        public new long ID
        {
            get { return Internal.ID; }
            set { }
        }

        public string ProcessoUtilizador
        {
            // ToString sends ProcessoUtilizador as text, whatever its underlying type.
            get { return Internal.ProcessoUtilizador.ToString(); }
            set { }
        }

        public string NomeUtilizador
        {
            get { return Internal.NomeUtilizador; }
            set { }
        }
        public DateTime DataPedido
        {
            get { return Internal.DataPedido; }
            set { }
        }
        public string Preco
        {
            // PrecoLista is passed through as text already formatted. WebRequisicao, by contrast,
            // formats a price per user.
            get { return Internal.PrecoLista; }
            set { }
        }
    }
}
