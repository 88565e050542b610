/*
 * One recipient copy of a message: refMensagemOrigem, refDestinatario, and read and reply dates.
 * PropertiesProvider steps to the previous or next undeleted ID per refDestinatario.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblMensagemDestino : DataObject
    {
        public tblMensagemDestino()
        {
        }

        public tblMensagemDestino(Database db)
            : base(db)
        {
        }

        public long refMensagemOrigem { get; set; }
        public long refDestinatario { get; set; }
        public DateTime DataLeitura { get; set; }
        public DateTime DataReposta { get; set; }
    }
}
