/*
 * Presents one timetable entry (Horario) as read-only values for web output. Colours become hex
 * text, the start time becomes HH:mm, and the room and teacher collections become plain string
 * lists. Every property reads Internal on each access, so Internal must be assigned first; the
 * setters are empty and discard values.
 */
using System.Collections.Generic;
using QuabeLor.Business.Utilizadores.Horarios;

namespace WebData.Horarios
{
    public class WebHorario : WebBase
    {
        public WebHorario()
        {
        }

        [System.Xml.Serialization.XmlIgnore]
        public new Horario Internal
        {
            get { return (Horario)base.Internal; }
            set { base.Internal = value; }
        }

        public int DiaDaSemana
        {
            get
            {
                return Internal.DiaDaSemanaAsInt;
            }
            set{}
        }

        public string Disciplina
        {
            get { return Internal.DisciplinaNome; }
            set{}
        }

        public string Sigla
        {
            get { return Internal.DisciplinaSigla; }
            set { }
        }

        public string BackColor
        {
            // ToArgb packs alpha, red, green and blue into an int, and "X" prints it as hex
            // without zero padding. Opaque red gives FFFF0000, but a colour with alpha 0 such as
            // 0x0000FF00 gives just FF00.
            get { return Internal.DisciplinaBackColor.ToArgb().ToString("X"); }
            set { }
        }

        public string ForeColor
        {
            get { return Internal.DisciplinaTextColor.ToArgb().ToString("X"); }
            set { }
        }

        public System.DateTime Inicio
        {
            get { return Internal.Inicio; }
            set { }
        }

        public string HoraInicio
        {
            // Uses the 24-hour clock; for example, 2:05 pm becomes "14:05".
            get { return Internal.Inicio.ToString("HH:mm"); }
            set { }
        }


        public System.DateTime Fim
        {
            get { return Internal.Fim; }
            set { }
        }

        public string Turma
        {
            get { return Internal.TurmaNome; }
            set { }
        }

        public List<string> Salas
        {
            get 
            {
                List<string> res = new List<string>();
                // Builds a new list on every read, so changes to the returned list do not reach
                // Internal.
                Internal.Salas.ForEach(sala => res.Add(sala.SalaNome));
                return res;                 
            }
            set{}
        }

        public List<string> Professores
        {
            get { return GetListaProfessores(); }
            set { }
        }

        private List<string> GetListaProfessores()
        {            
            List<string> Profs = new List<string>();            

            // Flattens the teachers of all rooms in room order; a teacher listed under two rooms
            // appears twice.
            for (int i = 0; i < Internal.Salas.Count; i++)
            {
                HorarioSalaProfessorList hspl = Internal.Salas[i].Professores;
                hspl.ForEach(prof => Profs.Add(prof.ProfessorNome));
            }

            return Profs;
        }
    }
}
