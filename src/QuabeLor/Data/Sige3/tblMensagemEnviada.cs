/*
 * PropertiesProvider navigates only MensagemOrigem IDs present, undeleted, in this table's
 * refMensagemOrigem.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMensagemEnviada : DataObject
    {
        public tblMensagemEnviada()
        {
        }

        public tblMensagemEnviada(Database db)
            : base(db)
        {
        }

        public long refMensagemOrigem { get; set; }
    }
}
