/*
 * One absence entry with refUtilizador, refDisciplina and refTipoFalta keys, the HoraDisciplina
 * timestamp, and a Justificada bool.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblFaltasUtilizador : DataObject
    {
        public tblFaltasUtilizador()
        {
        }

        public tblFaltasUtilizador(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refDisciplina { get; set; }
        public long refTipoFalta { get; set; }
        public DateTime HoraDisciplina { get; set; }
        public bool Justificada { get; set; }
    }
}
