/*
 * Loads a user's grade rows per discipline and per period, and exposes the names of the linked
 * discipline and period. NotasUtilizadorList adds a WHERE filter with @p0/@p1 parameters to each
 * select. Both of its select methods append the same ordering, so rows come grouped by discipline
 * and sorted by period order.
 */
using QuabeLor.Business.Disciplinas;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.NotasFaltas
{
    /// <summary>
    /// A user's grade and absence counts in one discipline for one period.
    /// </summary>
    public class NotasUtilizador : tblNotasUtilizador
    {
        public NotasUtilizador()
        {
        }

        public NotasUtilizador(Database db)
            : base(db)
        {
        }

        public Disciplina Disciplina
        {
            // When the reference resolves to nothing, a new unsaved Disciplina is returned
            // instead, so DisciplinaNome can read Nome without a null check.
            get { return Obter<Disciplina>(Database, refDisciplina) ?? new Disciplina(Database); }
        }

        public string DisciplinaNome
        {
            get { return Disciplina.Nome; }
        }

        public NotasPeriodo Periodo
        {
            get { return Obter<NotasPeriodo>(Database, refNotasPeriodo) ?? new NotasPeriodo(Database); }
        }

        public string NomePeriodo
        {
            get { return Periodo.Nome; }
        }
    }

    public class NotasUtilizadorList : DataList<NotasUtilizador>
    {
        /// <summary>
        /// Begins with a space so it can follow a WHERE filter. Rows whose disciplines share a name
        /// are kept apart by refDisciplina, and periods sort by their Ordem, then by ID.
        /// </summary>
        private const string PorDisciplina = " ORDER BY (SELECT Nome FROM Disciplina WHERE Disciplina.ID = refDisciplina), refDisciplina, (SELECT Ordem FROM NotasPeriodo WHERE NotasPeriodo.ID = refNotasPeriodo), refNotasPeriodo";

        public NotasUtilizadorList()
        {
        }

        public NotasUtilizadorList(Database db)
            : base(db)
        {
        }

        public void SelectByUtilizador(long utilizadorID)
        {
            Select("refUtilizador = @p0" + PorDisciplina, utilizadorID);
        }

        /// <summary>
        /// The user's grades in the periods of the school year numbered ano, by discipline.
        /// </summary>
        public void SelectByUtilizadorAnoLectivo(long utilizadorID, int ano)
        {
            Select("refUtilizador = @p0 AND refNotasPeriodo IN (SELECT NotasPeriodo.ID FROM NotasPeriodo JOIN AnoLectivo ON AnoLectivo.ID = NotasPeriodo.refAnoLectivo WHERE AnoLectivo.Ano = @p1 AND NotasPeriodo.deleted = 0)" + PorDisciplina, utilizadorID, ano);
        }
    }
}
