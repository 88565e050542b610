/*
 * Defines two property bags. Movimento is an IEntity row with a description, operation text, a
 * decimal Valor, a Saldo, a date and a DocumentoID. MovimentoDetalhe is a line with a quantity, a
 * product and a value. Neither class computes anything: Saldo is stored as supplied rather than
 * derived from Valor, and no member here links the two classes.
 */
using System;
using System.Web;
using QuabeLor.Core.Interfaces;

namespace Sige.pt.Business.DataObjects
{
    public class Movimento : IEntity
    {
        private long _ID;
        private string _Descricao;
        private string _Operacao;
        /// <summary>
        /// decimal keeps money amounts such as 0.10 exact, without binary rounding.
        /// </summary>
        private decimal _Valor;
        private decimal _Saldo;
        private DateTime _Data;
        /// <summary>
        /// A long reference only; 0 when never assigned.
        /// </summary>
        private long _DocumentoID;

        public long ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        public string Descricao
        {
            get
            {
                return _Descricao;
            }

            set
            {
                _Descricao = value;
            }
        }

        public string Operacao
        {
            get
            {
                return _Operacao;
            }

            set
            {
                _Operacao = value;
            }
        }

        public decimal Valor
        {
            get
            {
                return _Valor;
            }

            set
            {
                _Valor = value;
            }
        }

        public decimal Saldo
        {
            get
            {
                return _Saldo;
            }

            set
            {
                _Saldo = value;
            }
        }

        public DateTime Data
        {
            get
            {
                return _Data;
            }

            set
            {
                _Data = value;
            }
        }

        public long DocumentoID
        {
            get
            {
                return _DocumentoID;
            }
            set
            {
                _DocumentoID = value;
            }
        }
    }

    /// <summary>
    /// Not an IEntity and has no ID, so an instance is identified only by its position in whatever
    /// list holds it.
    /// </summary>
    public class MovimentoDetalhe
    {
        /// <summary>
        /// Quant is a double while Valor is decimal, so multiplying them in C# needs an explicit
        /// conversion.
        /// </summary>
        private double _Quant;
        private string _Produto;
        private decimal _Valor;

        public double Quant
        {
            get
            {
                return _Quant;
            }

            set
            {
                _Quant = value;
            }
        }

        public string Produto
        {
            get
            {
                return _Produto;
            }

            set
            {
                _Produto = value;
            }
        }

        public decimal Valor
        {
            get
            {
                return _Valor;
            }

            set
            {
                _Valor = value;
            }
        }
    }
}
