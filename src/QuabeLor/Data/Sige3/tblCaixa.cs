/*
 * Named record with an Aberta flag and a DataAbertura timestamp, built empty or with a Database
 * for the base.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblCaixa : DataObject
    {
        public tblCaixa()
        {
        }

        public tblCaixa(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public bool Aberta { get; set; }
        public DateTime DataAbertura { get; set; }
    }
}
