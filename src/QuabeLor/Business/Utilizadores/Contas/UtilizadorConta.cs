using System;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Planos;
using QuabeLor.Business.SectorEquitracs;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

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

        public ActionResult<Documento> Carregamento(bool startTrans, decimal valor, TipoDocumentoSerie serie)
        {
            throw new NotImplementedException();
        }

        public Documento CarregamentoMB(bool startTrans, decimal valor, DateTime data, TipoDocumentoSerie serie, string descricao)
        {
            throw new NotImplementedException();
        }

        public ActionResult<Documento> CarregaContaEquitrac(decimal valor, DateTime data, SectorEquitrac sector)
        {
            throw new NotImplementedException();
        }

        public RetornarSaldoResult RetornarSaldo(bool startTrans, TipoDocumentoSerie serie)
        {
            throw new NotImplementedException();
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
