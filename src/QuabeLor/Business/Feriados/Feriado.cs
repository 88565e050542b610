/*
 * Maps holiday rows and answers whether a calendar day has one, building a fresh list from
 * Sige3AppBase.Database on each static call.
 */
using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Feriados
{
    public class Feriado : tblFeriado
    {
        public Feriado()
        {
        }

        public Feriado(Database db)
            : base(db)
        {
        }
    }

    public class FeriadoList : DataList<Feriado>
    {
        public FeriadoList()
        {
        }

        public FeriadoList(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// The holidays on that calendar day.
        /// </summary>
        public void SelectRowByDate(DateTime data)
        {
            // The range runs from midnight to the next midnight, so the time of day is ignored:
            // 14:30 on a day matches every row from 00:00 that day up to, but not including, 00:00
            // the next.
            Select("Data >= @p0 AND Data < @p1 ORDER BY ID", data.Date, data.Date.AddDays(1));
        }

        public static FeriadoList SelectByData(DateTime data)
        {
            FeriadoList lst = new FeriadoList(Sige3AppBase.Database);
            lst.SelectRowByDate(data);
            return lst;
        }

        public static bool IsFeriado(DateTime data)
        {
            return SelectByData(data).Count > 0;
        }

        public static FeriadoList SelectAll(Database db)
        {
            FeriadoList lst = new FeriadoList(db);
            lst.SelectAll();
            return lst;
        }
    }
}
