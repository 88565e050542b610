/*
 * Serializable, read-only web view of a user's Multibanco reference. Each property reads from the
 * wrapped ReferenciaUtilizador, except ExisteCredito, which comes from a global web setting.
 */
using System;
using QuabeLor;
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores.MB;
using System.Xml.Serialization;

namespace WebData
{
    [Serializable]
    public class WebReferenciaUtilizador : WebBase
    {

        [XmlIgnoreAttribute]
        public ReferenciaUtilizador Internal
        {
            get { return (ReferenciaUtilizador)base.Internal; }
            set { base.Internal = value; }
        }

        public string Referencia
        {
            get { return Internal.Referencia; }
            set { }
        }

        public DateTime DataInicio
        {
            get { return Internal.DataInicio; }
            set { }
        }

        /// <summary>
        /// WebMultibanco treats a value of 0 as inactive and drops such records before wrapping one
        /// here.
        /// </summary>
        public long Activa
        {
            get { return Internal.Activa; }
            set { }
        }

        public DateTime DataLimite
        {
            get { return Internal.DataLimite; }
            set { }
        }

        public decimal MontanteMaximo
        {
            get { return Internal.MontanteMaximo; }
            set { }
        }

        public decimal MontanteMinimo
        {
            get { return Internal.MontanteMinimo; }
            set { }
        }

        public string Entidade
        {
            get { return Internal.Entidade; }
            set { }
        }

        public bool ExisteCredito
        {
            // This value comes from the application's web parameters, so it is the same for every
            // reference whatever the wrapped record holds.
            get { return QuabeLor.Business.MioApplication.SIGE.Web.Params.WebPermiteCarregamentoCredito; }
            set { }
        }
    }
}
