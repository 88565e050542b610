using System;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Sige3.Utilizadores
{
    /// <summary>
    /// A user's meal bookings, read once until Refresh.
    /// </summary>
    public class Utilizador_Refeicoes
    {
        private readonly Utilizador _Utilizador;
        private RefeicaoList _Refeicoes;

        public Utilizador_Refeicoes(Utilizador utilizador)
        {
            _Utilizador = utilizador;
        }

        public RefeicaoList GetRefeicoes()
        {
            if (_Refeicoes == null)
            {
                _Refeicoes = new RefeicaoList(_Utilizador.Database);
                _Refeicoes.SelectByUtilizador(_Utilizador.ID);
            }
            return _Refeicoes;
        }

        public void Refresh()
        {
            _Refeicoes = null;
        }

        /// <summary>
        /// The bookings of that period on that day that still have units to eat.
        /// </summary>
        public RefeicaoList GetRefeicoesParaConsumo(ProdPeriodo periodo, DateTime data)
        {
            RefeicaoList lst = new RefeicaoList(_Utilizador.Database);
            lst.AddRange(GetRefeicoes().FindAll(r => periodo != null && r.refPeriodo == periodo.ID && r.Data.Date == data.Date && r.Saldo > 0));
            return lst;
        }

        public RefeicaoList GetRefeicoesParaConsumo(Refeitorio refeitorio, ProdPeriodo periodo, DateTime data)
        {
            RefeicaoList lst = GetRefeicoesParaConsumo(periodo, data);
            lst.RemoveAll(r => refeitorio == null || r.refRefeitorio != refeitorio.ID);
            return lst;
        }

        /// <summary>
        /// Whether a booking of that day under the rule may be cancelled: verificaMarcacoes asks
        /// for a booking with units left, verificaPrazo for the rule's cancelling time.
        /// </summary>
        public RefeicaoAnulacaoResult CanCancel(ItblRefeicaoRegra regra, DateTime data, bool verificaPrazo, bool verificaMarcacoes)
        {
            if (verificaMarcacoes && !GetRefeicoes().Exists(r => r.Data.Date == data.Date && r.Saldo > 0 && (regra == null || r.refRefeicaoRegra == regra.ID)))
                return RefeicaoAnulacaoResult.MarcacoesInsuficientes();
            if (verificaPrazo)
            {
                RefeicaoRegra r = regra as RefeicaoRegra;
                if (r != null) return r.GetBusiness().CanCancel(data);
                if (Sige3AppBase.Now > data) return new RefeicaoAnulacaoResult(QuabeLor.Strings.MioResources.Fora_de_prazo);
            }
            return new RefeicaoAnulacaoResult("");
        }
    }
}
