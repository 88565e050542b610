/*
 * Presents one bonus-points account movement as read-only values: each property reads from the
 * wrapped BonificacaoContaCorrente, and assignments are discarded.
 */
using QuabeLor.Business.Bonificacoes;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using System;

namespace WebData
{
    public class WebBonificacaoContaCorrente : WebBase
    {
        /// <summary>
        /// When nothing is attached, the getter returns a fresh empty BonificacaoContaCorrente
        /// instead of null, so the property reads below return that object's defaults rather than
        /// throwing; the fresh object is not stored.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        new public BonificacaoContaCorrente Internal
        {
            get
            {
                if (base.Internal == null)
                    return new BonificacaoContaCorrente();
                return (BonificacaoContaCorrente)base.Internal;
            }
            set
            {
                base.Internal = value;
            }
        }
        /// <summary>
        /// This setter and the following ones are empty, so assigning a value, for example during
        /// deserialization, leaves the wrapped data unchanged.
        /// </summary>
        public String Data
        {
            get
            {
                return Internal.Data;
            }
            set { }
        }
        public String InvoiceNo
        {
            get
            {
                return Internal.InvoiceNo;
            }
            set { }
        }

        /// <summary>
        /// Local is taken from the wrapped object's Nome.
        /// </summary>
        public String Local
        {
            get
            {
                return Internal.Nome;
            }
            set { }
        }
        public int PontosGanhos
        {
            get
            {
                return Internal.PontosGanhos;
            }
            set { }
        }
        public int pontosDescontados
        {
            get
            {
                return Internal.pontosDescontados;
            }
            set { }
        }
        public String ValidadeAsStr
        {
            get
            {
                return Internal.ValidadeAsStr;
            }
            set { }
        }
        public int Saldo
        {
            get
            {
                return Internal.Saldo;
            }
            set { }
        }
    }
}
