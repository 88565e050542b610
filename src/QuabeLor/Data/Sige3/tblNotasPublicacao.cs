/*
 * Named publication record with an Activo flag and a Data timestamp, built empty or around a
 * Database.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblNotasPublicacao : DataObject
    {
        public tblNotasPublicacao()
        {
        }

        public tblNotasPublicacao(Database db)
            : base(db)
        {
        }

        public string Nome { get; set; }
        public bool Activo { get; set; }
        public DateTime Data { get; set; }
    }
}
