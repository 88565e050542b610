/*
 * Describes one Aula slot as a property bag implementing IEntity: room, discipline and Sigla text,
 * start and end times, the weekday, and two colour strings. No member checks or converts its
 * value, so an instance holds exactly what its builder assigned.
 */
using System;
using System.Web;
using QuabeLor.Core.Interfaces;

namespace Sige.pt.Business.DataObjects
{
    public class Aula : IEntity
    {
        private long _ID;
        private string _Sala;
        private string _Disciplina;
        /// <summary>
        /// Times are kept as strings, not TimeSpan or DateTime, so nothing is parsed and HoraFim is
        /// never compared with HoraInicio.
        /// </summary>
        private string _HoraInicio;
        private string _HoraFim;
        /// <summary>
        /// DayOfWeek defaults to Sunday, the enum's zero value, when never assigned.
        /// </summary>
        private DayOfWeek _Dia;
        /// <summary>
        /// CorBack and CorTexto are free text; no colour format is enforced here.
        /// </summary>
        private string _CorBack;
        private string _CorTexto;
        private string _Sigla;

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

        public string Sala
        {
            get
            {
                return _Sala;
            }

            set
            {
                _Sala = value;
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

        public string HoraInicio
        {
            get
            {
                return _HoraInicio;
            }

            set
            {
                _HoraInicio = value;
            }
        }

        public string HoraFim
        {
            get
            {
                return _HoraFim;
            }

            set
            {
                _HoraFim = value;
            }
        }

        public DayOfWeek Dia
        {
            get
            {
                return _Dia;
            }

            set
            {
                _Dia = value;
            }
        }

        public string CorBack
        {
            get
            {
                return _CorBack;
            }

            set
            {
                _CorBack = value;
            }
        }

        public string CorTexto
        {
            get
            {
                return _CorTexto;
            }

            set
            {
                _CorTexto = value;
            }
        }

        public string Sigla
        {
            get { return _Sigla; }
            set { _Sigla = value; }
        }
    }
}
