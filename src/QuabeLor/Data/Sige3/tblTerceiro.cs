/*
 * A DataObject record of a Codigo, Nome, NIF and address texts, an email with a
 * ReceberFacturasEmail flag, Pin and Salt texts, a pin change date and a refPlano.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblTerceiro : DataObject
    {
        public tblTerceiro()
        {
        }

        public tblTerceiro(Database db)
            : base(db)
        {
        }

        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string NIF { get; set; }
        public string Morada { get; set; }
        public string CodigoPostal { get; set; }
        public string Localidade { get; set; }
        public string email { get; set; }
        public bool ReceberFacturasEmail { get; set; }
        public string Pin { get; set; }
        public string Salt { get; set; }
        /// <summary>
        /// DataAlteracaoPin reads DateTime.MinValue until set.
        /// </summary>
        public DateTime DataAlteracaoPin { get; set; }
        public long refPlano { get; set; }
    }
}
