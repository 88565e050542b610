/*
 * Holds one invalid portal access: IP, Cartao, Pass, Data and DataLimite. The AcessoPortalInvalido
 * queries in PropertiesProvider count undeleted rows per Cartao over the last 15 minutes and per
 * IP over the last 60, comparing Data.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblAcessoPortalInvalido : DataObject
    {
        public tblAcessoPortalInvalido()
        {
        }

        public tblAcessoPortalInvalido(Database db)
            : base(db)
        {
        }

        public string IP { get; set; }
        public string Cartao { get; set; }
        public string Pass { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataLimite { get; set; }
    }
}
