/*
 * Get returns a newly constructed Parametros object on every call.
 */
using WebData.SIGE.PT.DataObjects;

namespace WebData.SIGE.PT
{
    public class ParametrosController
    {
        public static Parametros Get()
        {
            return new Parametros();
        }
    }
}
