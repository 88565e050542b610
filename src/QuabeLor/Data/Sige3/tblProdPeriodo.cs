/*
 * Named period with HoraInicio and HoraFim stored as full DateTime values rather than as times of
 * day.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblProdPeriodo : DataObject
    {
        public tblProdPeriodo()
        {
        }

        public tblProdPeriodo(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public DateTime HoraInicio { get; set; }
        public DateTime HoraFim { get; set; }
    }
}
