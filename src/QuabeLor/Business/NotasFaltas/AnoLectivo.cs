/*
 * Loads school years and picks the active one: SelectActivos keeps rows with Activo = 1, ordered
 * by Ano then ID, both descending, and GetLastActivo, which GetActivo just calls, returns the
 * first row, or null when none is active.
 */
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.NotasFaltas
{
    public class AnoLectivo : tblAnoLectivo
    {
        public AnoLectivo()
        {
        }

        public AnoLectivo(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// The active school year (the latest one when several are active), or null.
        /// </summary>
        public static AnoLectivo GetActivo()
        {
            return GetLastActivo();
        }

        public static AnoLectivo GetLastActivo()
        {
            AnoLectivoList lst = new AnoLectivoList(Sige3AppBase.Database);
            lst.SelectActivos();
            return lst.Count > 0 ? lst[0] : null;
        }
    }

    public class AnoLectivoList : DataList<AnoLectivo>
    {
        public AnoLectivoList()
        {
        }

        public AnoLectivoList(Database db)
            : base(db)
        {
        }

        public void SelectActivos()
        {
            // For example, active rows Ano 8 with ID 5 and Ano 9 with ID 3 put ID 3 first.
            Select("Activo = 1 ORDER BY Ano DESC, ID DESC");
        }
    }
}
