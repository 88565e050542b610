/*
 * Holds one Nota as three strings, Periodo, Valor and Observacoes, and implements no interface.
 * Valor is text, so a grade is never parsed or range-checked, and comparing two values compares
 * strings, not numbers.
 */
using System.Web;
using QuabeLor.Core.Interfaces;

namespace Sige.pt.Business.DataObjects
{
    public class Nota
    {
        private string _Periodo;
        private string _Valor;
        private string _Observacoes;

        public string Periodo
        {
            get
            {
                return _Periodo;
            }

            set
            {
                _Periodo = value;
            }
        }

        public string Valor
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

        public string Observacoes
        {
            get
            {
                return _Observacoes;
            }

            set
            {
                _Observacoes = value;
            }
        }
    }
}
