/*
 * Reads the school's single configuration row, falling back to a new object when the table is
 * empty.
 */
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Config
{
    public class Escola : tblEscola
    {
        public Escola()
        {
        }

        public Escola(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// The school's row, or an empty one when none is set up.
        /// </summary>
        public static Escola Get()
        {
            EscolaList lst = new EscolaList(Sige3AppBase.Database);
            lst.SelectAll();
            // Only the first row is used; the fallback is bound to the database, but Get never
            // inserts it, so callers get default values instead of null.
            return lst.Count > 0 ? lst[0] : new Escola(Sige3AppBase.Database);
        }
    }

    public class EscolaList : DataList<Escola>
    {
        public EscolaList()
        {
        }

        public EscolaList(Database db)
            : base(db)
        {
        }
    }
}
