/*
 * Named card-type record with an integer Tipo whose values are not defined in this class.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblCartaoTipo : DataObject
    {
        public tblCartaoTipo()
        {
        }

        public tblCartaoTipo(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public int Tipo { get; set; }
    }
}
