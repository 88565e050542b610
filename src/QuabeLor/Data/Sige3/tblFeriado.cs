/*
 * Record pairing a Nome with one Data value; built empty or around a Database.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblFeriado : DataObject
    {
        public tblFeriado()
        {
        }

        public tblFeriado(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public DateTime Data { get; set; }
    }
}
