/*
 * A DataObject record of one Utilizador: code and name texts, a UtilizadorTipos Tipo, a Processo
 * number, BI fields, address, phone and Email texts, Pin and Salt texts, three flags and seven ref
 * longs.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblUtilizador : DataObject
    {
        public tblUtilizador()
        {
        }

        public tblUtilizador(Database db)
            : base(db)
        {
        }

        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string NomeCompleto { get; set; }
        public QuabeLor.Types.Enums2.UtilizadorTipos Tipo { get; set; }
        /// <summary>
        /// Processo is a long number, apart from the Codigo and ExternalID texts.
        /// </summary>
        public long Processo { get; set; }
        public string ExternalID { get; set; }
        public string BI { get; set; }
        public string BIArquivo { get; set; }
        /// <summary>
        /// BIDataEmissao, BIValidade and DataAlteracaoPinEncarregado read DateTime.MinValue until
        /// set.
        /// </summary>
        public DateTime BIDataEmissao { get; set; }
        public DateTime BIValidade { get; set; }
        public string NContribuinte { get; set; }
        public string Morada { get; set; }
        public string CodigoPostal { get; set; }
        public string Localidade { get; set; }
        public string TelCasa { get; set; }
        public string TelEmprego { get; set; }
        public string Telemovel { get; set; }
        public string Email { get; set; }
        public string EncEducacao { get; set; }
        public string Pin { get; set; }
        public string Salt { get; set; }
        /// <summary>
        /// AcesoWeb is a string, not a bool, unlike the flags below it.
        /// </summary>
        public string AcesoWeb { get; set; }
        public DateTime DataAlteracaoPinEncarregado { get; set; }
        public long refImagem { get; set; }
        /// <summary>
        /// The three bool fields start false, and every ref long below starts at 0.
        /// </summary>
        public bool UtilizadorRegistadoSIGEPT { get; set; }
        public bool EncarregadoRegistadoSIGEPT { get; set; }
        public bool RefeicoesMultiplas { get; set; }
        public long refRefeitorio { get; set; }
        public long refUtilizadorClasse { get; set; }
        public long refTerceiro { get; set; }
        public long refEscalao { get; set; }
        public long refOperador { get; set; }
        public long refGestorConta { get; set; }
    }
}
