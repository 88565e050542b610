/*
 * A DataObject record tying a refUtilizador number to a Referencia and an Entidade, with start and
 * limit dates, two amount bounds and the Cliente contact texts.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblReferenciaUtilizador : DataObject
    {
        public tblReferenciaUtilizador()
        {
        }

        public tblReferenciaUtilizador(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public string Referencia { get; set; }
        public string Entidade { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataLimite { get; set; }
        /// <summary>
        /// Activa is a long, not a bool, so it can hold values beyond 0 and 1.
        /// </summary>
        public long Activa { get; set; }
        /// <summary>
        /// Both amount bounds are decimal and start at 0.
        /// </summary>
        public decimal MontanteMaximo { get; set; }
        public decimal MontanteMinimo { get; set; }
        public string NomeCliente { get; set; }
        public string MoradaCliente { get; set; }
        public string LocalidadeCliente { get; set; }
        public string CodigoPostal { get; set; }
        public string NIFCliente { get; set; }
        public string EmailCliente { get; set; }
        public string Telemovel { get; set; }
        public string TelemovelAlternativo { get; set; }
    }
}
