using System;
using System.Collections.Generic;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Bonificacoes
{
    /// <summary>
    /// Points a user earned or spent on a purchase; Saldo is the running balance.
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
            get { throw new NotImplementedException(); }
        }

        public string ValidadeAsStr
        {
            get { throw new NotImplementedException(); }
        }

        public int Saldo
        {
            get { return _Saldo; }
        }
    }

    public class BonificacaoContaCorrenteList : DataList<BonificacaoContaCorrente>
    {
        public void GetByUtilizador(long utilizadorID)
        {
            throw new NotImplementedException();
        }

        public void CalculaSaldo()
        {
            throw new NotImplementedException();
        }
    }
}
