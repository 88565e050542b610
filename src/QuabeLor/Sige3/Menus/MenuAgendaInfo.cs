using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Sige3.Menus
{
    /// <summary>
    /// One dish of a menu on the agenda, with the names of its meal, period and product.
    /// </summary>
    public class MenuAgendaInfo : tblMenuAgendaInfo
    {
        public MenuAgendaInfo()
        {
        }

        public MenuAgendaInfo(Database db)
            : base(db)
        {
        }
    }

    public class MenuAgendaInfoList : DataList<MenuAgendaInfo>
    {
        public MenuAgendaInfoList()
            : base(Sige3AppBase.Database)
        {
        }

        /// <summary>
        /// The dishes of the menus served at the canteen on that day, by period and product.
        /// </summary>
        public void SelectEmenta(DateTime data, long refeitorioID)
        {
            Select("Data >= @p0 AND Data < @p1 AND (refRefeitorio = @p2 OR RefeicaoAgendaID IN (SELECT refRefeicaoAgenda FROM RefeicaoAgendaRefeitorio WHERE deleted = 0 AND refRefeitorio = @p2)) ORDER BY ProdPeriodoID, ProdutoID, Tipo, ID",
                data.Date, data.Date.AddDays(1), refeitorioID);
        }
    }
}
