/*
 * A DataObject record with four ref longs, a date, an Ativo flag, five text fields and four Ementa
 * longs; the Database constructor hands db to the base.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblRefeicaoAgenda : DataObject
    {
        public tblRefeicaoAgenda()
        {
        }

        public tblRefeicaoAgenda(Database db)
            : base(db)
        {
        }

        public long refProduto { get; set; }
        public long refPeriodo { get; set; }
        public long refRefeitorio { get; set; }
        public long refRefeicaoRegra { get; set; }
        /// <summary>
        /// Unset, Data stays DateTime.MinValue, as every long stays 0 and every string null.
        /// </summary>
        public DateTime Data { get; set; }
        public bool Ativo { get; set; }
        public string Prato1 { get; set; }
        public string Prato2 { get; set; }
        public string Sopa { get; set; }
        public string Sobremesa { get; set; }
        public string Outros { get; set; }
        public long EmentaPrato1 { get; set; }
        public long EmentaPrato2 { get; set; }
        public long EmentaSopa { get; set; }
        public long EmentaSobremesa { get; set; }
    }
}
