/*
 * A DataObject record of refUtilizador and refPeriodo numbers, Codigo and Nome texts, a Data and a
 * Status.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblSenhaCustom : DataObject
    {
        public tblSenhaCustom()
        {
        }

        public tblSenhaCustom(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refPeriodo { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// An unset Status holds the SenhaEstados value numbered 0.
        /// </summary>
        public QuabeLor.Business.Senhas.SenhaEstados Status { get; set; }
    }
}
