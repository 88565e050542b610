using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Bonificacoes
{
    /// <summary>
    /// Points a user earned or spent on a purchase; Saldo is the running balance that
    /// CalculaSaldo works out.
    /// </summary>
    public class BonificacaoContaCorrente : tblBonificacaoContaCorrente
    {
        private int _Saldo;

        public BonificacaoContaCorrente()
        {
        }

        public BonificacaoContaCorrente(Database db)
            : base(db)
        {
        }

        public string Data
        {
            get { return DataMovimento.ToString("dd-MM-yyyy"); }
        }

        public string ValidadeAsStr
        {
            get { return Validade.ToString("dd-MM-yyyy"); }
        }

        public int Saldo
        {
            get { return _Saldo; }
        }

        internal void SetSaldo(int saldo)
        {
            _Saldo = saldo;
        }
    }

    public class BonificacaoContaCorrenteList : DataList<BonificacaoContaCorrente>
    {
        /// <summary>
        /// The user's points movements, oldest first.
        /// </summary>
        public void GetByUtilizador(long utilizadorID)
        {
            Select("refUtilizador = @p0 ORDER BY DataMovimento, ID", utilizadorID);
        }

        /// <summary>
        /// Each movement's running balance of points, in list order.
        /// </summary>
        public void CalculaSaldo()
        {
            int saldo = 0;
            foreach (BonificacaoContaCorrente b in this)
            {
                saldo += b.PontosGanhos - b.pontosDescontados;
                b.SetSaldo(saldo);
            }
        }
    }
}
