/*
 * Reads Equitrac print sectors from the application-wide database, either one by ID through the
 * shared lookup or all of them as a list. Both entry points use Sige3AppBase.Database, so they
 * ignore any database a caller holds.
 */
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.SectorEquitracs
{
    /// <summary>
    /// A print sector of the Equitrac system, with the plan that its top-ups are booked on.
    /// </summary>
    public class SectorEquitrac : tblSectorEquitrac
    {
        public SectorEquitrac()
        {
        }

        public SectorEquitrac(Database db)
            : base(db)
        {
        }

        public static SectorEquitrac GetByID(long id)
        {
            return Obter<SectorEquitrac>(Sige3AppBase.Database, id);
        }
    }

    public class SectorEquitracList : DataList<SectorEquitrac>
    {
        public SectorEquitracList()
        {
        }

        public SectorEquitracList(Database db)
            : base(db)
        {
        }

        public static SectorEquitracList GetAll()
        {
            SectorEquitracList lst = new SectorEquitracList(Sige3AppBase.Database);
            // The list is filled in place, so the caller gets it already loaded.
            lst.SelectAll();
            return lst;
        }
    }
}
