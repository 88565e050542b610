/*
 * One possible answer text for a question message, tied to its origin by refMensagemOrigem, built
 * empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMensagenPerguntaRepostasPossivel : DataObject
    {
        public tblMensagenPerguntaRepostasPossivel()
        {
        }

        public tblMensagenPerguntaRepostasPossivel(Database db)
            : base(db)
        {
        }

        public long refMensagemOrigem { get; set; }
        public string Texto { get; set; }
    }
}
