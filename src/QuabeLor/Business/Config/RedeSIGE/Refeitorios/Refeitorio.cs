/*
 * Canteen rows and lists, with lookup by ID, membership tests by ID and the set of canteens a user
 * may use.
 */
using System.Collections.Generic;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Config.RedeSIGE.Refeitorios
{
    /// <summary>
    /// Canteens as a sale takes them.
    /// </summary>
    public interface ItblRefeitorioList
    {
        int Count { get; }
    }

    public class Refeitorio : tblRefeitorio
    {
        public Refeitorio()
        {
        }

        public Refeitorio(Database db)
            : base(db)
        {
        }

        public static Refeitorio GetByID(long id)
        {
            return Obter<Refeitorio>(Sige3AppBase.Database, id);
        }
    }

    public class RefeitorioList : DataList<Refeitorio>, ItblRefeitorioList
    {
        public RefeitorioList()
        {
        }

        public RefeitorioList(Database db)
            : base(db)
        {
        }

        public bool Contains(long id)
        {
            // Null entries are skipped rather than dereferenced.
            return Exists(r => r != null && r.ID == id);
        }

        public void SelectByUtilizador(long utilizadorID, long refRefeitorio)
        {
            // @p0 is the user and @p1 a canteen listed even when the user has no link to it. ORDER
            // BY ID = @p1 DESC puts that canteen first and the rest follow by name. Links marked
            // deleted are left out.
            Select("ID = @p1 OR ID IN (SELECT refRefeitorio FROM UtilizadorRefeitorio WHERE deleted = 0 AND refUtilizador = @p0) ORDER BY ID = @p1 DESC, Nome", utilizadorID, refRefeitorio);
        }

        public static RefeitorioList SelectAll(Database db)
        {
            RefeitorioList lst = new RefeitorioList(db);
            lst.SelectAll();
            return lst;
        }
    }
}
