/*
 * Holds fixed Portuguese message texts, each a get-only static property that returns a literal, so
 * every read gives the same string. Callers read them by name; for example,
 * Utilizador_Refeicoes.CanCancel uses Fora_de_prazo. The allergen names are numbered by category.
 * The other messages cover top-ups, financial operations, MB WAY, the POS and users.
 */
namespace QuabeLor.Strings
{
    /// <summary>
    /// The application's messages, in Portuguese.
    /// </summary>
    public static class MioResources
    {
        /// <summary>
        /// There are fourteen allergen categories, numbered 1 to 14 by the suffix of the property
        /// name; no property exists for 0 or for 15 and above.
        /// </summary>
        public static string Alergenicos_cat1 { get { return "Cereais que contêm glúten"; } }
        public static string Alergenicos_cat2 { get { return "Crustáceos"; } }
        public static string Alergenicos_cat3 { get { return "Ovos"; } }
        public static string Alergenicos_cat4 { get { return "Peixes"; } }
        public static string Alergenicos_cat5 { get { return "Amendoins"; } }
        public static string Alergenicos_cat6 { get { return "Soja"; } }
        public static string Alergenicos_cat7 { get { return "Leite"; } }
        public static string Alergenicos_cat8 { get { return "Frutos de casca rija"; } }
        public static string Alergenicos_cat9 { get { return "Aipo"; } }
        public static string Alergenicos_cat10 { get { return "Mostarda"; } }
        public static string Alergenicos_cat11 { get { return "Sementes de sésamo"; } }
        public static string Alergenicos_cat12 { get { return "Dióxido de enxofre e sulfitos"; } }
        public static string Alergenicos_cat13 { get { return "Tremoço"; } }
        public static string Alergenicos_cat14 { get { return "Moluscos"; } }

        /// <summary>
        /// These are the outcome messages of alias, top-up, financial-operation and service calls,
        /// each a full sentence ending with a full stop.
        /// </summary>
        public static string AliasRegeitadoNaAplicacao { get { return "Alias rejeitado na aplicação."; } }
        public static string CarregamentoEfectuado { get { return "Carregamento efectuado."; } }
        public static string ErroInternoDoServico { get { return "Erro interno do serviço."; } }
        public static string ErroNaValidacaoDoConteudoDaMensagem { get { return "Erro na validação do conteúdo da mensagem."; } }
        /// <summary>
        /// Utilizador_Refeicoes.CanCancel returns this when the prazo is checked, the rule given is
        /// not a RefeicaoRegra, and the current time is already past the meal's date.
        /// </summary>
        public static string Fora_de_prazo { get { return "Fora de prazo."; } }
        public static string IdentificacaoDeOperacaoFinanceiraDuplicada { get { return "Identificação de operação financeira duplicada."; } }
        public static string ImpossivelAssociarAlias { get { return "Impossível associar o alias."; } }
        /// <summary>
        /// These are the three MB WAY texts: a failed transaction, the daily limit exceeded, and a
        /// phone without MB WAY active.
        /// </summary>
        public static string MBWay_Ocorreu_erro_transacao { get { return "Ocorreu um erro na transação MB WAY."; } }
        public static string MBWay_excedeu_limite_diario { get { return "Excedeu o limite diário do MB WAY."; } }
        public static string MBWay_sem_telefone_ativo { get { return "O telemóvel não tem o MB WAY ativo."; } }
        public static string MovimentoCancelado { get { return "Movimento cancelado."; } }
        public static string OperacaoFinanceiraNaoEncontrada { get { return "Operação financeira não encontrada."; } }
        public static string OperacaoFinanceiraRecusada { get { return "Operação financeira recusada."; } }
        public static string OperacaoFinanceiraRecusadaNaAplicacao { get { return "Operação financeira recusada na aplicação."; } }
        public static string OperacaoRecusadaProblemaComOServicoDoUtilizador { get { return "Operação recusada: problema com o serviço do utilizador."; } }
        /// <summary>
        /// This is the message for a point of sale that is not valid.
        /// </summary>
        public static string POSInvalido { get { return "POS inválido."; } }
        public static string PedidoEnviadoComSucesso { get { return "Pedido enviado com sucesso."; } }
        public static string TimeoudeExecucao { get { return "Tempo de execução esgotado."; } }
        public static string TipoDeOperacaoFinanceiraInvalida { get { return "Tipo de operação financeira inválido."; } }
        /// <summary>
        /// This is the message for a user that cannot be found.
        /// </summary>
        public static string Utilizador_nao_existe { get { return "O utilizador não existe."; } }
    }
}
