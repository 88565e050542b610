/*
 * Holds users' Multibanco references and loads all of one user's references.
 */
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Utilizadores.MB
{
    /// <summary>
    /// A user's Multibanco membership: the reference that payments to the school are made to.
    /// </summary>
    public class ReferenciaUtilizador : tblReferenciaUtilizador
    {
        public ReferenciaUtilizador()
        {
        }

        public ReferenciaUtilizador(Database db)
            : base(db)
        {
        }
    }

    public class ReferenciaUtilizadorList : DataList<ReferenciaUtilizador>
    {
        public ReferenciaUtilizadorList()
        {
        }

        public ReferenciaUtilizadorList(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// Always reads through Sige3AppBase.Database, whatever database the caller is using.
        /// </summary>
        public static ReferenciaUtilizadorList GetByUtilizadorID(long utilizadorID)
        {
            ReferenciaUtilizadorList lst = new ReferenciaUtilizadorList(Sige3AppBase.Database);
            // Sorted by ID descending, so lst[0] is the row with the highest ID.
            lst.Select("refUtilizador = @p0 ORDER BY ID DESC", utilizadorID);
            return lst;
        }
    }
}
