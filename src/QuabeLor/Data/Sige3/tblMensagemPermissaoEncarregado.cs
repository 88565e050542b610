/*
 * Same three bool flags as tblMensagemPermissaoAluno, but its long key is named
 * DestinatarioEscola, without the ref prefix, and built empty or with a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblMensagemPermissaoEncarregado : DataObject
    {
        public tblMensagemPermissaoEncarregado()
        {
        }

        public tblMensagemPermissaoEncarregado(Database db)
            : base(db)
        {
        }

        public bool Escola { get; set; }
        public bool DirectorTurma { get; set; }
        public bool GestorConta { get; set; }
        public long DestinatarioEscola { get; set; }
    }
}
