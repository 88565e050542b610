/*
 * A DataObject record pairing a refUtilizador number with a refRefeitorio number, both 0 until
 * set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblUtilizadorRefeitorio : DataObject
    {
        public tblUtilizadorRefeitorio()
        {
        }

        public tblUtilizadorRefeitorio(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refRefeitorio { get; set; }
    }
}
