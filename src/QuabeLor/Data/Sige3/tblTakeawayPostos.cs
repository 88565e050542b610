/*
 * A DataObject record of a Nome text and a refPosto number, 0 until set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblTakeawayPostos : DataObject
    {
        public tblTakeawayPostos()
        {
        }

        public tblTakeawayPostos(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public long refPosto { get; set; }
    }
}
