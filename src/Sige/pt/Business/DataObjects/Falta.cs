/*
 * Holds, for one Disciplina, counts of justified and unjustified Faltas, a list of Nota entries
 * and a background colour string, and implements IEntity through its ID. The only logic is the
 * constructor creating the Notas list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using QuabeLor.Core.Interfaces;

namespace Sige.pt.Business.DataObjects
{
    public class Falta : IEntity
    {
        private long _ID;
        private string _Disciplina;
        /// <summary>
        /// Plain ints with no range check; negative values are accepted and no total is computed
        /// here.
        /// </summary>
        private int _FaltasJustificadas;
        private int _FaltasInjustificadas;
        private List<Nota> _Notas;
        private String _CorBack;

        /// <summary>
        /// Starting with an empty list lets callers add notes without a null check; assigning null
        /// through the Notas setter undoes that.
        /// </summary>
        public Falta()
        {
            _Notas = new List<Nota>();
        }
        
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

        public string Disciplina
        {
            get
            {
                return _Disciplina;
            }

            set
            {
                _Disciplina = value;
            }
        }

        public int FaltasJustificadas
        {
            get
            {
                return _FaltasJustificadas;
            }

            set
            {
                _FaltasJustificadas = value;
            }
        }

        public int FaltasInjustificadas
        {
            get
            {
                return _FaltasInjustificadas;
            }

            set
            {
                _FaltasInjustificadas = value;
            }
        }

        public List<Nota> Notas
        {
            get
            {
                return _Notas;
            }

            set
            {
                _Notas = value;
            }
        }

        public string CorBack
        {
            get { return _CorBack; }
            set { _CorBack = value; }
        }
    }
}
