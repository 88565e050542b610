using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Refeicoes
{
    public interface ItblRefeicaoRegra
    {
        long ID { get; set; }
    }

    /// <summary>
    /// A meal rule: until when a meal may be booked or cancelled, and from when a fine applies.
    /// </summary>
    public class RefeicaoRegra : tblRefeicaoRegra, ItblRefeicaoRegra
    {
        public RefeicaoRegra()
        {
        }

        public RefeicaoRegra(Database db)
            : base(db)
        {
        }

        public static RefeicaoRegra GetByID(Database db, long id)
        {
            return Obter<RefeicaoRegra>(db, id);
        }

        /// <summary>
        /// The rule that a booking was made under.
        /// </summary>
        public static RefeicaoRegra GetBy(QuabeLor.Business.Produtos.Refeicoes.Refeicao refeicao)
        {
            return refeicao == null ? null : Obter<RefeicaoRegra>(refeicao.Database, refeicao.refRefeicaoRegra);
        }

        public RefeicaoRegraBusiness GetBusiness()
        {
            return new RefeicaoRegraBusiness(this);
        }
    }

    /// <summary>
    /// The rule's checks on dates.
    /// </summary>
    public class RefeicaoRegraBusiness
    {
        private readonly RefeicaoRegra _Regra;

        public RefeicaoRegraBusiness(RefeicaoRegra regra)
        {
            _Regra = regra;
        }

        /// <summary>
        /// Until when a meal of that day may be booked: DiasAntecedenciaMarcacao days before, at
        /// HoraLimiteMarcacao o'clock.
        /// </summary>
        public DateTime LimiteMarcacao(DateTime dia)
        {
            return dia.Date.AddDays(-_Regra.DiasAntecedenciaMarcacao).AddHours(_Regra.HoraLimiteMarcacao);
        }

        /// <summary>
        /// Booking after HoraLimiteMulta o'clock of the booking's last day costs a fine; a rule
        /// with no fine hour has none.
        /// </summary>
        public bool IsMulta(DateTime dia, DateTime agora)
        {
            if (_Regra.HoraLimiteMulta <= 0) return false;
            return agora > dia.Date.AddDays(-_Regra.DiasAntecedenciaMarcacao).AddHours(_Regra.HoraLimiteMulta);
        }

        /// <summary>
        /// A meal of that day may be cancelled until DiasAntecedenciaAnulacao days before, at
        /// HoraLimiteAnulacao o'clock.
        /// </summary>
        public RefeicaoAnulacaoResult CanCancel(DateTime dia)
        {
            DateTime limite = dia.Date.AddDays(-_Regra.DiasAntecedenciaAnulacao).AddHours(_Regra.HoraLimiteAnulacao);
            if (Sige3AppBase.Now > limite) return new RefeicaoAnulacaoResult(QuabeLor.Strings.MioResources.Fora_de_prazo);
            return new RefeicaoAnulacaoResult("");
        }
    }

    public class RefeicaoRegraList : DataList<RefeicaoRegra>
    {
        public RefeicaoRegraList()
        {
        }

        public RefeicaoRegraList(Database db)
            : base(db)
        {
        }

        public static RefeicaoRegraList SelectAll(Database db)
        {
            RefeicaoRegraList lst = new RefeicaoRegraList(db);
            lst.SelectAll();
            return lst;
        }
    }
}
