/*
 * Named rule with four independent bool flags, Informativa, Mensagem, Pergunta and Comunicado; the
 * class itself does not require any one of them to be set.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMensagemRegraEnvio : DataObject
    {
        public tblMensagemRegraEnvio()
        {
        }

        public tblMensagemRegraEnvio(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public bool Informativa { get; set; }
        public bool Mensagem { get; set; }
        public bool Pergunta { get; set; }
        public bool Comunicado { get; set; }
    }
}
