/*
 * Payment methods by stored number: MBWay 0, Multibanco 1.
 */
namespace QuabeLor.Business
{
    public enum APIPagamentoTipos
    {
        MBWay = 0,
        Multibanco = 1
    }
}
