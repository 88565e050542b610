/*
 * Holds one takeaway schedule entry for the web: name, id, weight, price, a deadline and a
 * preparation time. It is a settable data holder with no logic of its own.
 */
using System;

namespace WebData
{
    #region WebTakeawayAgenda
    public class WebTakeawayAgenda : WebBase
    {
        private string _nome;
        private long _ID;
        private int _peso;
        private decimal _Preco;
        private DateTime _datalimite;
        private int _tempopreparacao;

        public WebTakeawayAgenda()
        {
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public int Peso
        {
            get { return _peso; }
            set { _peso = value; }
        }
        public decimal Preco
        {
            get { return _Preco; }
            set { _Preco = value; }
        }
        /// <summary>
        /// A value that is never set stays DateTime.MinValue, because DateTime is a struct whose
        /// default is its minimum value.
        /// </summary>
        public DateTime DataLimite
        {
            get { return _datalimite; }
            set { _datalimite = value; }
        }
        public int TempoPreparacao
        {
            get { return _tempopreparacao; }
            set { _tempopreparacao = value; }
        }
    }
    #endregion

}
