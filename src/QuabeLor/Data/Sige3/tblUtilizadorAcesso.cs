/*
 * A DataObject record of refUtilizador and refAcessoPonto numbers, a Data, an AcessoSentido InOut,
 * an AccessValidation TipoAcesso and a Motivo text.
 */
using System;

namespace QuabeLor.Data.Sige3
{
    public class tblUtilizadorAcesso : DataObject
    {
        public tblUtilizadorAcesso()
        {
        }

        public tblUtilizadorAcesso(Database db)
            : base(db)
        {
        }

        public long refUtilizador { get; set; }
        public long refAcessoPonto { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// Unset, each enum field holds its member numbered 0.
        /// </summary>
        public QuabeLor.Core.Acessos.AcessoSentido InOut { get; set; }
        public QuabeLor.Types.Enums2.AccessValidation TipoAcesso { get; set; }
        public string Motivo { get; set; }
    }
}
