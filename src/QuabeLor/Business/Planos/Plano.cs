using System;
using System.Collections.Generic;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Planos
{
    /// <summary>
    /// An account plan; its balance is the sum of its movements, added up in whole cents (a top-up is negative).
    /// </summary>
    public class Plano : tblPlano
    {
        public Plano()
        {
        }

        public Plano(Database db)
            : base(db)
        {
        }

        public int TipoAsInt
        {
            get { return Tipo; }
        }

        public decimal Saldo
        {
            get
            {
                object o = Database.ExecuteScalar("SELECT SUM(CAST(ROUND(Valor * 100) AS INTEGER)) FROM PlanoCC WHERE deleted = 0 AND refPlano = @p0", ID);
                return o == null ? 0 : Convert.ToDecimal(o) / 100;
            }
        }
    }

    /// <summary>
    /// One movement of a plan; Saldo is the running balance that CalcularSaldos works out.
    /// </summary>
    public class PlanoCC : tblPlanoCC
    {
        private decimal _Saldo;

        public PlanoCC()
        {
        }

        public PlanoCC(Database db)
            : base(db)
        {
        }

        public decimal Saldo
        {
            get { return _Saldo; }
        }

        internal void SetSaldo(decimal saldo)
        {
            _Saldo = saldo;
        }

        public Documento Documento
        {
            get { return Obter<Documento>(Database, refDocumento); }
        }
    }

    public class PlanoCCList : DataList<PlanoCC>
    {
        public PlanoCCList()
        {
        }

        public PlanoCCList(Database db)
            : base(db)
        {
        }

        public void SelectByPlano(Plano plano)
        {
            Select("refPlano = @p0 ORDER BY Data, ID", plano == null ? 0 : plano.ID);
            CalcularSaldos();
        }

        /// <summary>
        /// Each movement's running balance, in list order.
        /// </summary>
        public void CalcularSaldos()
        {
            decimal saldo = 0;
            foreach (PlanoCC p in this)
            {
                saldo += p.Valor;
                p.SetSaldo(saldo);
            }
        }

        public static PlanoCCList SelectByUtilizador(Database db, UtilizadorConta conta)
        {
            return SelectByUtilizadorConta(db, conta);
        }

        public static PlanoCCList SelectByUtilizadorConta(Database db, UtilizadorConta conta)
        {
            PlanoCCList lst = new PlanoCCList(db);
            lst.Select("refPlano = @p0 ORDER BY Data, ID", conta == null ? 0 : conta.refPlano);
            return lst;
        }

        /// <summary>
        /// The movements of every account of this type that the user holds.
        /// </summary>
        public static PlanoCCList SelectByUtilizadorTipoConta(Database db, long utilizadorID, int tipo)
        {
            PlanoCCList lst = new PlanoCCList(db);
            lst.Select("refPlano IN (SELECT refPlano FROM UtilizadorConta WHERE deleted = 0 AND refUtilizador = @p0 AND Tipo = @p1) ORDER BY Data, ID", utilizadorID, tipo);
            return lst;
        }
    }
}
