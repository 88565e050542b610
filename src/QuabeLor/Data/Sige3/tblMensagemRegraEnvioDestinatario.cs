/*
 * One target of a tblMensagemRegraEnvio through refMensagemRegraEnvio, with separate keys for
 * refDestinatarioEscola, refUtente, refTurma, refGrupo and refAnoEscolaridade, each stored as a
 * long.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMensagemRegraEnvioDestinatario : DataObject
    {
        public tblMensagemRegraEnvioDestinatario()
        {
        }

        public tblMensagemRegraEnvioDestinatario(Database db)
            : base(db)
        {
        }

        public long refDestinatarioEscola { get; set; }
        public long refMensagemRegraEnvio { get; set; }
        public long refUtente { get; set; }
        public long refTurma { get; set; }
        public long refGrupo { get; set; }
        public long refAnoEscolaridade { get; set; }
    }
}
