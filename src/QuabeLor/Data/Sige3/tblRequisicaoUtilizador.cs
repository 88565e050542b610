/*
 * A DataObject record joining refRequisicao, refUtilizador and refRequisicaoUtilizadorEstado
 * numbers with two dates and a decimal Preco.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblRequisicaoUtilizador : DataObject
    {
        public tblRequisicaoUtilizador()
        {
        }

        public tblRequisicaoUtilizador(Database db)
            : base(db)
        {
        }

        public long refRequisicao { get; set; }
        public long refUtilizador { get; set; }
        public long refRequisicaoUtilizadorEstado { get; set; }
        public DateTime DataPedido { get; set; }
        /// <summary>
        /// Left unset, either date reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataPrevistaEntrega { get; set; }
        public decimal Preco { get; set; }
    }
}
