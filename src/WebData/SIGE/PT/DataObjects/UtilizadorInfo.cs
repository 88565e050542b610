/*
 * Plain data object describing a user's current state: an entry flag, a class-time flag, and the
 * next class, subject and room as text.
 */
namespace WebData.SIGE.PT.DataObjects
{
    public class UtilizadorInfo
    {
        /// <summary>
        /// Both flags default to false on a new instance, and the three strings default to null. No
        /// property validates or derives anything.
        /// </summary>
        private bool _DeuEntrada;
        public bool DeuEntrada
        {
            get
            {
                return _DeuEntrada;
            }
            set
            {
                _DeuEntrada = value;
            }
        }

        private bool _EmHorarioDeAulas;
        public bool EmHorarioDeAulas
        {
            get
            {
                return _EmHorarioDeAulas;
            }
            set
            {
                _EmHorarioDeAulas = value;
            }
        }

        /// <summary>
        /// ProximaAula is stored as text rather than as a time value, so no format is enforced
        /// here.
        /// </summary>
        private string _ProximaAula;
        public string ProximaAula
        {
            get
            {
                return _ProximaAula;
            }
            set
            {
                _ProximaAula = value;
            }
        }

        private string _ProximaDisciplina;
        public string ProximaDisciplina
        {
            get
            {
                return _ProximaDisciplina;
            }
            set
            {
                _ProximaDisciplina = value;
            }
        }

        private string _ProximaSala;
        public string ProximaSala
        {
            get
            {
                return _ProximaSala;
            }
            set
            {
                _ProximaSala = value;
            }
        }
    }
}
