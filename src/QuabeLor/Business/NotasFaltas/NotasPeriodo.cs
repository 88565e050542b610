using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.NotasFaltas
{
    /// <summary>
    /// A grading period of a school year.
    /// </summary>
    public class NotasPeriodo : tblNotasPeriodo
    {
        public NotasPeriodo()
        {
        }

        public NotasPeriodo(Database db)
            : base(db)
        {
        }
    }

    public class NotasPeriodoList : DataList<NotasPeriodo>
    {
        public NotasPeriodoList()
        {
        }

        public NotasPeriodoList(Database db)
            : base(db)
        {
        }

        public override void SelectAll()
        {
            Select("1 = 1 ORDER BY Ordem, ID");
        }

        public static NotasPeriodoList GetAll(Database db)
        {
            NotasPeriodoList lst = new NotasPeriodoList(db);
            lst.SelectAll();
            return lst;
        }

        /// <summary>
        /// The periods of the given school year; the user is not part of the filter.
        /// </summary>
        public void SelectByUtilizador(long utilizadorID, long anoLectivoID)
        {
            Select("refAnoLectivo = @p0 ORDER BY Ordem, ID", anoLectivoID);
        }
    }
}
