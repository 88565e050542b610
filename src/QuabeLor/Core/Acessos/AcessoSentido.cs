/*
 * Direction of a pass, stored as its integer: 0 entry, 1 exit.
 */
namespace QuabeLor.Core.Acessos
{
    public enum AcessoSentido
    {
        Entrada = 0,
        Saida = 1
    }
}
