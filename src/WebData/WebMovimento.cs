/*
 * Presents a stored document as a web movement and records product stock movements. Most
 * properties read through to the wrapped document and have empty setters, so values sent back to
 * the object are dropped. DataHora, Montante, Descricao and Saldo keep local values instead, and
 * Montante and Descricao fall back to the document when nothing usable was set. MovimentoProduto
 * is separate from the wrapper: it builds and inserts a ProdutoIO for a product looked up by id.
 */
using System;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.IOs;
using QuabeLor.Sige3.Business;

namespace WebData
{
    public class WebMovimento : WebBase
    {
        #region Propriedades

        /// <summary>
        /// Cache for the line list, filled on the first read of Linhas and reused afterwards.
        /// </summary>
        private WebMovimentoLinhaList _Linhas;
        private DateTime _Data;
        private decimal _Montante;
        private string _Descricao;
        private string _Saldo;


        /// <summary>
        /// Entidades internas.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public QuabeLor.Business.Documentos.Documento Internal
        {
            get
            {
                // With no wrapped document, a new empty Documento is built on each read and not
                // stored, so each call sees a different instance.
                if (base.Internal == null)
                    return new QuabeLor.Business.Documentos.Documento(Sige3AppBase.Database);

                return (QuabeLor.Business.Documentos.Documento)base.Internal;
            }
            set { base.Internal = value; }
        }

        /// <summary>
        /// Linhas da movimentação.
        /// </summary>
        public WebMovimentoLinhaList Linhas
        {
            get { return GetLinhas(); }
            // Ignored so serializers can assign the property while the value stays derived from
            // the document.
            set {  }
        }

        private WebMovimentoLinhaList GetLinhas()
        {
            // Once filled, the list is never rebuilt, so later changes to the document's lines are
            // not reflected.
            if (_Linhas != null)
                return _Linhas;

            //Vai preencher as linhas
            _Linhas = new WebMovimentoLinhaList();
            _Linhas.Fill(Internal.Linhas);

            return _Linhas;
        }

        /// <summary>
        /// Id do documento da movimentação.
        /// </summary>
        public long DocumentoID
        {
            get { return Internal.DocumentoID; }
            set { }
        }

        /// <summary>
        /// Id da entidade relacionada com esta movimentação.
        /// </summary>
        public long EntidadeID
        {
            get { return Internal.EntidadeID; }
            set { }
        }

        /// <summary>
        /// Data da movimentação.
        /// </summary>
        public string Data
        {
            get { return DataHora.ToString("dd-MM-yyyy"); }
            set { }
        }

        public string Hora
        {
            get { return DataHora.ToString("HH:mm"); }
            set { }
        }

        /// <summary>
        /// Hora e minutos da movimentação.
        /// </summary>
        public DateTime DataHora
        {
            get
            {
                return _Data;
            }
            set { _Data = value; }
        }

        /// <summary>
        /// Total da movimentação na moeda base.
        /// </summary>
        public decimal Montante
        {
            get
            {
                // Zero doubles as "not set": assigning 0 still returns the document's
                // Total1ComIva, while assigning 12.5 returns 12.5.
                if (_Montante != 0)
                    return _Montante;

                // A document without totals yields 0 rather than failing on the dereference.
                if (Internal.Totais == null)
                    return 0;

                return Internal.Totais.Total1ComIva;
            }
            set { _Montante = value; }
        }

        /// <summary>
        /// Dia da semana da movimentação, exemplo: Segunda-Feira.
        /// </summary>
        public string DiaDaSemana
        {
            get { return WebData.Helpers.Translation.GetDayOfWeekKey(Internal.Data.DayOfWeek); }
            set { }
        }

        public string Descricao
        {
            get
            {
                // Both null and an empty string fall through to the document's own description.
                if (!string.IsNullOrEmpty(_Descricao))
                    return _Descricao;

                return Internal.Descricao;
            }
            set { _Descricao = value;}
        }

        public string Saldo
        {
            get { return _Saldo; }
            set { _Saldo = value; }
        }

        public string Funcionario
        {
            get { return Internal.OperadorNome; }
            set { }
        }

        public string Posto
        {
            get
            {
                // A document without a posto yields an empty name.
                if (Internal.Posto == null)
                    return "";

                return Internal.Posto.Nome;
            }
            set { }
        }

        #endregion //Propriedades

        /// <summary>
        /// Returns an error result for an unknown product id, a non-positive quantity or a failed
        /// insert, and an ok result with true otherwise.
        /// </summary>
        public WebData.Bases.WebResult<bool> MovimentoProduto(long ProdutoID, double quantidade, string descricao, decimal PrecoUnitario, ProdutoIOTipo tipo, long armazemid)
        {
            Produto produto = Produto.GetByID(ProdutoID);
            
            if (produto == null)
                return Bases.WebResult<bool>.NewErro(string.Format("O produto com id {0} não existe.", ProdutoID));

            ProdutoIO io = new ProdutoIO(Sige3AppBase.Database);
            
            io.Produto = produto;
            io.Quant = quantidade;
            io.Descricao = descricao;
            io.PrecoUnitario = PrecoUnitario;
            io.refArmazem = armazemid;

            // The check runs after the ProdutoIO is filled, but an invalid quantity still returns
            // before anything is inserted.
            if (quantidade <= 0)
                return Bases.WebResult<bool>.NewErro("A quantidade tem de ser superior a 0");  

            //A gravar as quantidades como está no form de movimentar produto.
            switch (tipo)
            {
                case ProdutoIOTipo.Entrada:
                case ProdutoIOTipo.EntradaInventario:
                    // Entries are stored as positive and exits as negative, so an exit of 3 is
                    // saved as -3; any other tipo keeps the quantity as passed.
                    io.Quant = Math.Abs(quantidade);
                    break;

                case ProdutoIOTipo.Saida:
                case ProdutoIOTipo.SaidaConsumo:
                    io.Quant = -Math.Abs(quantidade);
                    break;
            }
            
            io.Tipo = tipo;

            // Only a positive return from Insert counts as success; otherwise the ProdutoIO's
            // error message is returned.
            if (io.Insert() > 0)
                return Bases.WebResult<bool>.NewOk(true);

            return Bases.WebResult<bool>.NewErro(io.ErrorMsg());
        }
    }
}
