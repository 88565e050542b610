/*
 * One permission of an operator: refOperador, an Enums.ActionType Tipo and an Accao text naming
 * the action.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblOperadorPermissao : DataObject
    {
        public tblOperadorPermissao()
        {
        }

        public tblOperadorPermissao(Database db)
            : base(db)
        {
        }

        public long refOperador { get; set; }
        public QuabeLor.Types.Enums.ActionType Tipo { get; set; }
        public string Accao { get; set; }
    }
}
