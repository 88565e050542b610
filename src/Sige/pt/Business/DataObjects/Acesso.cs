/*
 * Carries one Acesso record as plain get/set properties over private fields, with no validation or
 * logic. It holds an ID required by IEntity, a Sentido of type AcessoSentido, text for Resultado,
 * Local and PontoAcesso, a DateTime and an Autorizado flag. Values are read back exactly as
 * whatever builds the record assigned them.
 */
using System;
using System.Web;
using QuabeLor.Core.Acessos;
using QuabeLor.Core.Interfaces;

namespace Sige.pt.Business.DataObjects
{
    public class Acesso : IEntity
    {
        private long _ID;
        private AcessoSentido _Sentido;
        private String _Resultado;
        private String _Local;
        private String _PontoAcesso;
        private DateTime _Data;
        /// <summary>
        /// Independent of the Resultado text; nothing here keeps the two consistent.
        /// </summary>
        private bool _Autorizado;

        /// <summary>
        /// Satisfies IEntity; a new instance holds 0 until assigned.
        /// </summary>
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

        public AcessoSentido Sentido
        {
            get
            {
                return _Sentido;
            }

            set
            {
                _Sentido = value;
            }
        }

        public string Resultado
        {
            get
            {
                return _Resultado;
            }

            set
            {
                _Resultado = value;
            }
        }

        public string Local
        {
            get
            {
                return _Local;
            }

            set
            {
                _Local = value;
            }
        }

        public string PontoAcesso
        {
            get
            {
                return _PontoAcesso;
            }

            set
            {
                _PontoAcesso = value;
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

        public bool Autorizado
        {
            get
            {
                return _Autorizado;
            }

            set
            {
                _Autorizado = value;
            }
        }
    }
}
