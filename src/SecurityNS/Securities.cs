using System;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Core;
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

        public static Operador Operador
        {
            get { return _Operador; }
        }

        public static void AlterarOperador(Operador operador)
        {
            _Operador = operador;
        }

        public static void VoltarAOperadorPorDefeito()
        {
            _Operador = null;
        }

        /// <summary>
        /// Whether the current operator holds the permission for this action.
        /// </summary>
        public static Result CheckSecurity(ActionType action, string actionName)
        {
            throw new NotImplementedException();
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
