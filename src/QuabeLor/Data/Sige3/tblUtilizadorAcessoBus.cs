/*
 * A DataObject record with the same refUtilizador, refAcessoPonto and Data as tblUtilizadorAcesso,
 * plus NomePontoAcesso and NomeLocal texts.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblUtilizadorAcessoBus : DataObject
    {
        public tblUtilizadorAcessoBus()
        {
        }

        public tblUtilizadorAcessoBus(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refAcessoPonto { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// Here InOut and ValidacaoAcesso are plain ints, not enum types.
        /// </summary>
        public int InOut { get; set; }
        public int ValidacaoAcesso { get; set; }
        public string NomePontoAcesso { get; set; }
        public string NomeLocal { get; set; }
    }
}
