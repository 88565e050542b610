namespace QuabeLor.CGD_GateWay
{
    /// <summary>
    /// The body of a top-up request to the payment API: the amount in cents and who asks.
    /// </summary>
    public class AskRechargeRequest
    {
        public int valor { get; set; }

        public long processo { get; set; }

        public int tipoutilizador { get; set; }

        public string Identificador { get; set; }

        public string telemovel { get; set; }

        public int tipo { get; set; }

        public QuabeLor.Business.APIPagamentoTipos pagamentoTipos { get; set; }
    }
}
