/*
 * Business classes for a user's price-class row and per-school-year row, plus a list that loads a
 * user's rows for one year. They add no columns. The constructor taking a Database is required
 * because DataList and Obter create instances by reflection with that argument.
 */
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>
    /// A user's price class.
    /// </summary>
    public class UtilizadorClasse : tblUtilizadorClasse
    {
        public UtilizadorClasse()
        {
        }

        public UtilizadorClasse(Database db)
            : base(db)
        {
        }
    }

    /// <summary>
    /// A user's access flags and timetable choice for one school year.
    /// </summary>
    public class UtilizadorAnoLectivo : tblUtilizadorAnoLectivo
    {
        public UtilizadorAnoLectivo()
        {
        }

        public UtilizadorAnoLectivo(Database db)
            : base(db)
        {
        }
    }

    public class UtilizadorAnoLectivoList : DataList<UtilizadorAnoLectivo>
    {
        public UtilizadorAnoLectivoList()
        {
        }

        public UtilizadorAnoLectivoList(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// Matches on both keys. DataList.Query already drops rows whose deleted value is not 0, so
        /// an empty list means the user has no live row for that year.
        /// </summary>
        public void SelectByUtilizadorAnoLectivo(long utilizadorID, long anoLectivoID)
        {
            Select("refUtilizador = @p0 AND refAnoLectivo = @p1", utilizadorID, anoLectivoID);
        }
    }
}
