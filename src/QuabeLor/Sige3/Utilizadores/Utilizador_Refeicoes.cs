using System;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.Sige3.Utilizadores
{
    /// <summary>
    /// A user's meal bookings.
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
            throw new NotImplementedException();
        }

        public void Refresh()
        {
            _Refeicoes = null;
        }

        public RefeicaoList GetRefeicoesParaConsumo(ProdPeriodo periodo, DateTime data)
        {
            throw new NotImplementedException();
        }

        public RefeicaoList GetRefeicoesParaConsumo(Refeitorio refeitorio, ProdPeriodo periodo, DateTime data)
        {
            throw new NotImplementedException();
        }

        public RefeicaoAnulacaoResult CanCancel(ItblRefeicaoRegra regra, DateTime data, bool verificaPrazo, bool verificaMarcacoes)
        {
            throw new NotImplementedException();
        }
    }
}
