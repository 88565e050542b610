/*
 * Record with Nome, Sigla and two int fields, CorFundo and CorTexto; it can be built empty or
 * around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblDisciplina : DataObject
    {
        public tblDisciplina()
        {
        }

        public tblDisciplina(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public string Sigla { get; set; }
        public int CorFundo { get; set; }
        public int CorTexto { get; set; }
    }
}
