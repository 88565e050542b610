using System;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Documentos.Multibanco;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Business.Documentos
{
    /// <summary>
    /// A document (sale, top-up, receipt) of a series, with its lines.
    /// </summary>
    public class Documento : tblDocumento
    {
        private DocumentoLinhaList _Linhas;
        private long _EntidadeID;

        public Documento()
        {
        }

        public Documento(Database db)
            : base(db)
        {
        }

        public long DocumentoID
        {
            get { return ID; }
        }

        /// <summary>
        /// The company the document was read from, 0 for the current one.
        /// </summary>
        public long EntidadeID
        {
            get { return _EntidadeID; }
            set { _EntidadeID = value; }
        }

        public DocumentoLinhaList Linhas
        {
            get
            {
                if (_Linhas == null)
                {
                    _Linhas = new DocumentoLinhaList(Database);
                    _Linhas.SelectByDocumento(ID);
                }
                return _Linhas;
            }
        }

        public TipoDocumentoSerie Serie
        {
            get { return Obter<TipoDocumentoSerie>(Database, refTipoDocumentoSerie); }
        }

        public TiposDocumento TipoDocumentoTipo
        {
            get { return Serie == null ? TiposDocumento.Venda : Serie.Tipo; }
        }

        public string TipoDocumentoNome
        {
            get { return Serie == null ? "" : Serie.Nome; }
        }

        public string OperadorNome
        {
            get
            {
                Operador o = Obter<Operador>(Database, refOperador);
                return o == null ? "" : o.Nome;
            }
        }

        public Posto Posto
        {
            get { return Obter<Posto>(Database, refPosto); }
        }

        public UtilizadorConta Conta
        {
            get { return Obter<UtilizadorConta>(Database, refUtilizadorConta); }
        }

        public DocumentoTotais Totais
        {
            get { return new DocumentoTotais(this); }
        }

        public static Documento GetByID(Database db, long id)
        {
            return Obter<Documento>(db, id);
        }

        /// <summary>
        /// Issues a document of one line for a user's account: numbered in its series (described
        /// as the series' code, year and number), or described by the line when there is no
        /// series.
        /// </summary>
        public static Documento Emitir(Database db, TipoDocumentoSerie serie, DateTime data, string linha, decimal valor, long refUtilizador, long refUtilizadorConta)
        {
            return Emitir(db, serie, data, linha, 0, 1, valor, refUtilizador, refUtilizadorConta).Documento;
        }

        /// <summary>
        /// The same with the line's product, quantity and unit price; gives back the line.
        /// </summary>
        public static DocumentoLinha Emitir(Database db, TipoDocumentoSerie serie, DateTime data, string linha, long refProduto, double quant, decimal precoUnitario, long refUtilizador, long refUtilizadorConta)
        {
            decimal valor = precoUnitario * (decimal)quant;
            Documento doc = new Documento(db) { Data = data, Descricao = linha, refUtilizador = refUtilizador, refUtilizadorConta = refUtilizadorConta, Total = valor };
            if (serie != null)
            {
                serie.UltimoNumero++;
                if (!serie.Update()) throw new InvalidOperationException(serie.ErrorMsg());
                doc.refTipoDocumentoSerie = serie.ID;
                doc.Numero = serie.UltimoNumero;
                doc.Descricao = serie.Sigla + " " + data.Year + "/" + serie.UltimoNumero;
            }
            if (doc.Insert() <= 0) throw new InvalidOperationException(doc.ErrorMsg());
            DocumentoLinha l = new DocumentoLinha(db) { refDocumento = doc.ID, refProduto = refProduto, Descricao = linha, Quant = quant, PrecoUnitario = precoUnitario };
            if (l.Insert() <= 0) throw new InvalidOperationException(l.ErrorMsg());
            return l;
        }
    }

    public class DocumentoTotais
    {
        private readonly Documento _Documento;

        public DocumentoTotais(Documento documento)
        {
            _Documento = documento;
        }

        public decimal Total1ComIva
        {
            get
            {
                decimal total = 0;
                foreach (DocumentoLinha l in _Documento.Linhas) total += l.Total1ComIva;
                return total;
            }
        }
    }

    public class DocumentoList : DataList<Documento>
    {
        public DocumentoList()
        {
        }

        public DocumentoList(Database db)
            : base(db)
        {
        }

        public void SelectByUtilizador(Utilizador utilizador)
        {
            SelectByrefUtilizador(utilizador == null ? 0 : utilizador.ID);
        }

        public void SelectByrefUtilizador(long utilizadorID)
        {
            Select("refUtilizador = @p0", utilizadorID);
        }

        public void SelectByrefUtilizadorConta(long contaID)
        {
            Select("refUtilizadorConta = @p0", contaID);
        }

        public void SelectByrefTerceiro(long terceiroID)
        {
            Select("refTerceiro = @p0", terceiroID);
        }

        /// <summary>
        /// The documents that the plan's movements point at.
        /// </summary>
        public void SelectRowByPlano(long planoID)
        {
            Select("ID IN (SELECT refDocumento FROM PlanoCC WHERE deleted = 0 AND refPlano = @p0)", planoID);
        }
    }

    /// <summary>
    /// One line of a document; prices are per unit, with VAT at TaxaIva percent.
    /// </summary>
    public class DocumentoLinha : tblDocumentoLinha
    {
        public DocumentoLinha()
        {
        }

        public DocumentoLinha(Database db)
            : base(db)
        {
        }

        public Documento Documento
        {
            get { return Obter<Documento>(Database, refDocumento); }
        }

        public decimal Preco1ComIva
        {
            get { return Math.Round(PrecoUnitario * (1 + TaxaIva / 100), 2); }
        }

        public decimal Total1ComIva
        {
            get { return Math.Round(Preco1ComIva * (decimal)Quant, 2); }
        }

        public decimal TotalComIva
        {
            get { return Total1ComIva; }
        }
    }

    public class DocumentoLinhaList : DataList<DocumentoLinha>
    {
        public DocumentoLinhaList()
        {
        }

        public DocumentoLinhaList(Database db)
            : base(db)
        {
        }

        public void SelectByDocumento(long documentoID)
        {
            Select("refDocumento = @p0 ORDER BY ID", documentoID);
        }
    }

    /// <summary>
    /// A payment asked of the payment API (MB WAY): its amount in cents and the state the API
    /// reported.
    /// </summary>
    public class DocumentoAPI : tblDocumentoAPI
    {
        public DocumentoAPI()
        {
        }

        public DocumentoAPI(Database db)
            : base(db)
        {
        }
    }

    public class APIPagamentos
    {
        /// <summary>
        /// Pays the document named by its ID with a payment operation: a receipt for the same
        /// account, crediting valor to it, made once per operation. The receipt, or null when there
        /// is no such document.
        /// </summary>
        public static Documento PagarDocumento(string documentoID, decimal valor, string operationID)
        {
            long id;
            Database db = QuabeLor.Sige3.Business.Sige3AppBase.Database;
            Documento pago = long.TryParse(documentoID, out id) ? Documento.GetByID(db, id) : null;
            if (pago == null) return null;
            Documento feito = DocumentoCarregamentoMB.DocumentoMovimento(operationID);
            if (feito != null) return feito;
            UtilizadorConta conta = pago.Conta;
            Documento recibo = Documento.Emitir(db, null, QuabeLor.Sige3.Business.Sige3AppBase.Now, "Pagamento " + pago.Descricao + " " + operationID, valor, pago.refUtilizador, pago.refUtilizadorConta);
            if (conta != null) conta.Movimento(recibo, -valor);
            DocumentoCarregamentoMB.InsertMovimento(operationID, recibo.ID);
            return recibo;
        }
    }

    /// <summary>
    /// The point of sale a document was issued at.
    /// </summary>
    public class Posto : tblPosto
    {
        public Posto()
        {
        }

        public Posto(Database db)
            : base(db)
        {
        }
    }
}
