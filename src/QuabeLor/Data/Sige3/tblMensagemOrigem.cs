/*
 * The message itself: Assunto, Text, DataEnvio, sender refRemetente, refEmRespostaA and a
 * MensagemTipos type. PropertiesProvider finds the previous and next origin IDs per refRemetente.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblMensagemOrigem : DataObject
    {
        public tblMensagemOrigem()
        {
        }

        public tblMensagemOrigem(Database db)
            : base(db)
        {
        }

        public string Assunto { get; set; }
        public string Text { get; set; }
        public DateTime DataEnvio { get; set; }
        public long refEmRespostaA { get; set; }
        public long refRemetente { get; set; }
        public QuabeLor.Business.Mensagens2.MensagemTipos refMensagemTipo { get; set; }
    }
}
