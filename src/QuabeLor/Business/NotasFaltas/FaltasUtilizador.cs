/*
 * Maps user absence rows and their absence types, with a list that loads one user's absences, most
 * recent class hour first.
 */
using QuabeLor.Business.Disciplinas;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.NotasFaltas
{
    /// <summary>
    /// One absence of a user from a class.
    /// </summary>
    public class FaltasUtilizador : tblFaltasUtilizador
    {
        public FaltasUtilizador()
        {
        }

        public FaltasUtilizador(Database db)
            : base(db)
        {
        }

        public Disciplina Disciplina
        {
            // When the lookup yields null, a blank Disciplina bound to the same database is
            // returned instead, so callers can read its fields without a null check.
            get { return Obter<Disciplina>(Database, refDisciplina) ?? new Disciplina(Database); }
        }

        public TipoFalta TipoFalta
        {
            // Same fallback: a missing type gives an empty TipoFalta rather than null.
            get { return Obter<TipoFalta>(Database, refTipoFalta) ?? new TipoFalta(Database); }
        }
    }

    public class FaltasUtilizadorList : DataList<FaltasUtilizador>
    {
        public FaltasUtilizadorList()
        {
        }

        public FaltasUtilizadorList(Database db)
            : base(db)
        {
        }

        public void SelectByUtilizadorID(long utilizadorID)
        {
            Select("refUtilizador = @p0 ORDER BY HoraDisciplina DESC", utilizadorID);
        }
    }

    public class TipoFalta : tblTipoFalta
    {
        public TipoFalta()
        {
        }

        public TipoFalta(Database db)
            : base(db)
        {
        }
    }
}
