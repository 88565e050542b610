/*
 * Join row pairing a refHorarioSala key with a refProfessor key, built empty or around a Database.
 */
namespace QuabeLor.Data.Sige3
{
    public class tblHorarioSalaProfessor : DataObject
    {
        public tblHorarioSalaProfessor()
        {
        }

        public tblHorarioSalaProfessor(Database db)
            : base(db)
        {
        }

        public long refHorarioSala { get; set; }
        public long refProfessor { get; set; }
    }
}
