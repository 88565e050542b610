/*
 * Enumerations with fixed integer values; Pos_Refeicoes passes TipoConfiguracaoSerie.Refeicoes
 * when it picks the series for a refund document.
 */
namespace QuabeLor.Types.Enums
{
    public enum ActionType
    {
        Login = 0
    }

    public enum TipoConfiguracaoSerie
    {
        Refeicoes = 0,
        SaidaSerieTicketRefeicao = 1,
        SaidaSerieTicketRefeicaoPessoal = 2,
        Carregamento = 3
    }
}
