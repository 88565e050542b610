using System;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Planos;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace QuabeLor.Business.Utilizadores.Contas
{
    public enum ContaTipos
    {
        Corrente = 0,
        SubsidiadaPessoal = 1,
        TerceiroParceiro = 2,
        Equitrac = 3
    }

    /// <summary>
    /// One of a user's accounts, kept on a plan whose movements hold the balance.
    /// </summary>
    public class UtilizadorConta : tblUtilizadorConta
    {
        public UtilizadorConta()
        {
        }

        public UtilizadorConta(Database db)
            : base(db)
        {
        }

        public static UtilizadorConta GetByID(long id)
        {
            return Obter<UtilizadorConta>(Sige3AppBase.Database, id);
        }

        public Utilizador Utilizador
        {
            get { return Obter<Utilizador>(Database, refUtilizador); }
        }

        public Plano Plano
        {
            get { return Obter<Plano>(Database, refPlano); }
        }

        public string TipoAsStr
        {
            get { return Tipo.ToString(); }
        }

        /// <summary>
        /// The balance as the user sees it: what the account holds, a top-up being positive.
        /// </summary>
        public decimal SaldoInv
        {
            get { return Plano == null ? 0 : -Plano.Saldo; }
        }

        public bool IsPrioritaria()
        {
            return Prioridade > 0;
        }

        public int ContaPrioridade()
        {
            return Prioridade;
        }

        /// <summary>
        /// Issues a one-line document for this account and books valor on its plan (negative
        /// credits the account), in a transaction when startTrans.
        /// </summary>
        private Documento Lancar(bool startTrans, TipoDocumentoSerie serie, DateTime data, string linha, decimal valor, UtilizadorConta destino)
        {
            Database.StartTransactionIfStartedByMe(startTrans);
            try
            {
                Documento doc = Documento.Emitir(Database, serie, data, linha, Math.Abs(valor), refUtilizador, ID);
                Movimento(doc, valor);
                if (destino != null) destino.Movimento(doc, -valor);
                Database.CommitIfStartedByMe(startTrans);
                return doc;
            }
            catch
            {
                Database.RollbackIfStartedByMe(startTrans);
                throw;
            }
        }

        /// <summary>
        /// Books valor of the document on the account's plan (negative credits the account).
        /// </summary>
        internal void Movimento(Documento doc, decimal valor)
        {
            PlanoCC mov = new PlanoCC(Database) { refPlano = refPlano, refDocumento = doc.ID, Data = doc.Data, Descricao = doc.Descricao, Valor = valor };
            if (mov.Insert() <= 0) throw new InvalidOperationException(mov.ErrorMsg());
        }

        /// <summary>
        /// Tops the account up by valor, with a document of the series (the top-up series of the
        /// settings when none is given).
        /// </summary>
        public ActionResult<Documento> Carregamento(bool startTrans, decimal valor, TipoDocumentoSerie serie)
        {
            if (valor <= 0) return ActionResult<Documento>.Error("O valor do carregamento tem de ser superior a 0.");
            try
            {
                serie = serie ?? MioApplication.SIGE.Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.Carregamento);
                return ActionResult<Documento>.NewOk(Lancar(startTrans, serie, Sige3AppBase.Now, "Carregamento", -valor, null));
            }
            catch (Exception ex)
            {
                return ActionResult<Documento>.Error(ex.Message);
            }
        }

        /// <summary>
        /// Tops the account up with a Multibanco payment, on that date and in that series; the
        /// line is the description given, or "Carregamento Multibanco". Null when it fails.
        /// </summary>
        public Documento CarregamentoMB(bool startTrans, decimal valor, DateTime data, TipoDocumentoSerie serie, string descricao)
        {
            if (valor <= 0) return null;
            try
            {
                return Lancar(startTrans, serie, data, string.IsNullOrEmpty(descricao) ? "Carregamento Multibanco" : descricao, -valor, null);
            }
            catch (Exception ex)
            {
                SetErrorMsg(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Moves valor from this account to the user's Equitrac account of the sector (created
        /// when missing), with one document.
        /// </summary>
        public ActionResult<Documento> CarregaContaEquitrac(decimal valor, DateTime data, SectorEquitrac sector)
        {
            if (sector == null) return ActionResult<Documento>.Error("O sector não existe.");
            if (valor <= 0) return ActionResult<Documento>.Error("O valor do carregamento tem de ser superior a 0.");
            if (SaldoInv < valor) return ActionResult<Documento>.Error("Saldo insuficiente.");
            try
            {
                UtilizadorConta equitrac = Utilizador.GetForcedConta(ContaTipos.Equitrac, sector.ID);
                TipoDocumentoSerie serie = MioApplication.SIGE.Params.Serie.GetSerie(data, TipoConfiguracaoSerie.Carregamento);
                return ActionResult<Documento>.NewOk(Lancar(true, serie, data, "Carregamento Equitrac " + sector.Nome, valor, equitrac));
            }
            catch (Exception ex)
            {
                return ActionResult<Documento>.Error(ex.Message);
            }
        }

        /// <summary>
        /// Gives back the account's balance, leaving it at 0, with a document.
        /// </summary>
        public RetornarSaldoResult RetornarSaldo(bool startTrans, TipoDocumentoSerie serie)
        {
            RetornarSaldoResult r = new RetornarSaldoResult();
            try
            {
                serie = serie ?? MioApplication.SIGE.Params.Serie.GetSerie(Sige3AppBase.Now, TipoConfiguracaoSerie.Carregamento);
                r.Documento = Lancar(startTrans, serie, Sige3AppBase.Now, "Devolução de saldo", SaldoInv, null);
            }
            catch (Exception ex)
            {
                r.ErrorMsg = ex.Message;
            }
            return r;
        }
    }

    public class UtilizadorContaList : DataList<UtilizadorConta>
    {
        public UtilizadorContaList()
        {
        }

        public UtilizadorContaList(Database db)
            : base(db)
        {
        }

        public void SelectByUtilizador(long utilizadorID)
        {
            Select("refUtilizador = @p0 ORDER BY Tipo, ID", utilizadorID);
        }
    }

    public class RetornarSaldoResult
    {
        private string _ErrorMsg = "";
        private Documento _Documento;

        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; }
        }

        public Documento Documento
        {
            get { return _Documento; }
            set { _Documento = value; }
        }

        public bool IsOk()
        {
            return string.IsNullOrEmpty(_ErrorMsg);
        }
    }
}
