/*
 * A DataObject record of a Login text with Tipo and Aplicacao texts, a Sucesso flag and a Data
 * time.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblRegistoLogin : DataObject
    {
        public tblRegistoLogin()
        {
        }

        public tblRegistoLogin(Database db)
            : base(db)
        {
        }

        public string Login { get; set; }
        public string Tipo { get; set; }
        public string Aplicacao { get; set; }
        public bool Sucesso { get; set; }
        public DateTime Data { get; set; }
    }
}
