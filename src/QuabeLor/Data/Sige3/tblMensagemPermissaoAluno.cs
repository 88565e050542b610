/*
 * Three bool flags, Escola, DirectorTurma and GestorConta, plus one refDestinatario key; the
 * Encarregado variant holds the same flags with DestinatarioEscola.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMensagemPermissaoAluno : DataObject
    {
        public tblMensagemPermissaoAluno()
        {
        }

        public tblMensagemPermissaoAluno(Database db)
            : base(db)
        {
        }

        public bool Escola { get; set; }
        public bool DirectorTurma { get; set; }
        public bool GestorConta { get; set; }
        public long refDestinatario { get; set; }
    }
}
