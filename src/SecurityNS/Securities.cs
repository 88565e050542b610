using System;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Core;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace SecurityNS
{
    /// <summary>
    /// Which operator the application acts as, and what that operator may do.
    /// </summary>
    public static class Securities
    {
        [ThreadStatic]
        private static Operador _Operador;

        public static void AlterarOperador(Operador operador)
        {
            _Operador = operador;
        }

        public static void VoltarAOperadorPorDefeito()
        {
            _Operador = null;
        }

        /// <summary>
        /// Whether the current operator holds the permission for this action, from its stored
        /// OperadorPermissao rows.
        /// </summary>
        public static Result CheckSecurity(ActionType action, string actionName)
        {
            if (_Operador == null) return Result.Error("Sem operador.");
            object n = Sige3AppBase.Database.ExecuteScalar("SELECT COUNT(*) FROM OperadorPermissao WHERE deleted = 0 AND refOperador = @p0 AND Tipo = @p1 AND Accao = @p2",
                _Operador.ID, action, actionName);
            if (Convert.ToInt64(n) > 0) return Result.NewOk();
            return Result.Error("O operador " + _Operador.Nome + " não tem permissão para " + actionName + ".");
        }

        public static class Sistema
        {
            public static class Aplicacoes
            {
                public static class AppWeb
                {
                    public const string ActionName = "Sistema.Aplicacoes.AppWeb";
                }
            }
        }
    }
}
