/*
 * Movement row for a plan: refPlano and refDocumento keys, a Data, a Descricao and a decimal Valor
 * amount.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblPlanoCC : DataObject
    {
        public tblPlanoCC()
        {
        }

        public tblPlanoCC(Database db)
            : base(db)
        {
        }

        public long refPlano { get; set; }
        public long refDocumento { get; set; }
        public DateTime Data { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
    }
}
