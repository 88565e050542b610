using System;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Sige3.Refeicoes;

namespace QuabeLor.Sige3.Pos
{
    /// <summary>
    /// The point of sale's meal operations.
    /// </summary>
    public class Pos_Refeicoes
    {
        /// <summary>
        /// Cancels one unit of the booking, checked against the agenda's rule.
        /// </summary>
        public static RefeicaoAnulacaoResult Cancelar(bool startTrans, QuabeLor.Business.Produtos.Refeicoes.Refeicao refeicao, RefeicaoAgenda agenda)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Cancels one unit of the booking; verificaPrazo false skips the rule's time limits.
        /// </summary>
        public static RefeicaoAnulacaoResult Cancelar(bool startTrans, QuabeLor.Business.Produtos.Refeicoes.Refeicao refeicao, bool verificaPrazo)
        {
            throw new NotImplementedException();
        }
    }
}
