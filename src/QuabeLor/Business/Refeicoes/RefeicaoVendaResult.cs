/*
 * Defines meal states and the result objects returned by the meal sale and cancellation checks.
 * RefeicaoVendaResult pairs a Results code with a message and counts as a success only for
 * AcrescentaLinha. RefeicaoAnulacaoResult counts as a success when its message is empty. Static
 * factories build results with fixed codes and Portuguese messages.
 */
namespace QuabeLor.Business.Refeicoes
{
    /// <summary>
    /// The states are numbered explicitly, so their values stay the same if members are reordered.
    /// </summary>
    public enum RefeicaoEstados
    {
        Disponivel = 0,
        Reservada = 1,
        Consumida = 2,
        Bloqueada = 3,
        Esgotada = 4,
        EsgotadaCancelada = 5
    }

    /// <summary>
    /// The answer to a meal sale: AcrescentaLinha when it may be sold, else the reason.
    /// </summary>
    public class RefeicaoVendaResult
    {
        /// <summary>
        /// These members take implicit values from 0 in declaration order, so inserting one shifts
        /// the value of every member after it.
        /// </summary>
        public enum Results
        {
            AcrescentaLinha,
            Bloqueada,
            UtilizadorNull,
            UtilizadorInvalido,
            RefeitorioListNull,
            PreVendaNaoPermitida,
            AgendaIndisponivel,
            AgendaInvalida,
            AgendaDesativada,
            HorarioExpirado,
            SaldoInsuficienteInv,
            SaldoNaoDisponivel,
            RefeicoesMultiplas
        }

        private Results _Result;
        private string _Message;

        public RefeicaoVendaResult(Results result, string message)
        {
            _Result = result;
            _Message = message;
        }

        public Results Result
        {
            get { return _Result; }
        }

        public bool IsOk()
        {
            return _Result == Results.AcrescentaLinha;
        }

        public string GetErrorMsg()
        {
            // A successful result reports an empty message even when one was passed to the
            // constructor. A failure returns its message unchanged, which may be null.
            return IsOk() ? "" : _Message;
        }

        /// <summary>
        /// This factory fixes the message, while a Bloqueada code built through the constructor can
        /// carry any message.
        /// </summary>
        public static RefeicaoVendaResult Bloqueada()
        {
            return new RefeicaoVendaResult(Results.Bloqueada, "Refeição bloqueada.");
        }

        public static RefeicaoVendaResult UtilizadorNull()
        {
            return new RefeicaoVendaResult(Results.UtilizadorNull, "Utilizador inválido.");
        }

        public static RefeicaoVendaResult RefeitorioListNull()
        {
            return new RefeicaoVendaResult(Results.RefeitorioListNull, "Refeitório inválido.");
        }

        public static RefeicaoVendaResult PreVendaNaoPermitida()
        {
            return new RefeicaoVendaResult(Results.PreVendaNaoPermitida, "Pré-venda não permitida.");
        }

        public static RefeicaoVendaResult AgendaIndisponivel()
        {
            return new RefeicaoVendaResult(Results.AgendaIndisponivel, "Agenda indisponível.");
        }
    }

    /// <summary>
    /// The answer to a cancellation: empty ErrorMsg when it may be done.
    /// </summary>
    public class RefeicaoAnulacaoResult
    {
        private string _ErrorMsg = "";

        /// <summary>
        /// A null message is turned into an empty one, so a null argument means success.
        /// </summary>
        public RefeicaoAnulacaoResult(string erro)
        {
            _ErrorMsg = erro ?? "";
        }

        public string ErrorMsg
        {
            get { return _ErrorMsg; }
        }

        public bool IsOk()
        {
            return _ErrorMsg.Length == 0;
        }

        public string GetErrorMsg()
        {
            return _ErrorMsg;
        }

        public static RefeicaoAnulacaoResult MarcacoesInsuficientes()
        {
            return new RefeicaoAnulacaoResult("Não existem marcações suficientes para anular.");
        }
    }
}
