/*
 * Models timetables: lessons, the rooms each lesson uses and the teachers in each room. Its lists
 * load these by user, by classes, by lesson or by room. Each navigation property (discipline,
 * class name, rooms, teachers) runs a new query every time it is read. A lesson list can also be
 * re-sorted in memory by any property name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QuabeLor.Business.Disciplinas;
using QuabeLor.Business.Turmas;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores.Horarios
{
    /// <summary>
    /// One lesson of a timetable: a discipline on a weekday, for a user or a class.
    /// </summary>
    public class Horario : tblHorario
    {
        public Horario()
        {
        }

        public Horario(Database db)
            : base(db)
        {
        }

        public int DiaDaSemanaAsInt
        {
            get { return (int)DiaDaSemana; }
        }

        public Disciplina Disciplina
        {
            // A missing discipline gives a new empty Disciplina, so the four properties below read
            // from it without a null check; each of them does its own lookup.
            get { return Obter<Disciplina>(Database, refDisciplina) ?? new Disciplina(Database); }
        }

        public string DisciplinaNome
        {
            get { return Disciplina.Nome; }
        }

        public string DisciplinaSigla
        {
            get { return Disciplina.Sigla; }
        }

        public Color DisciplinaBackColor
        {
            get { return Disciplina.ColorBack; }
        }

        public Color DisciplinaTextColor
        {
            get { return Disciplina.ColorText; }
        }

        public string TurmaNome
        {
            get
            {
                Turma t = Obter<Turma>(Database, refTurma);
                return t == null ? "" : t.Nome;
            }
        }

        public HorarioSalaList Salas
        {
            get
            {
                HorarioSalaList lst = new HorarioSalaList(Database);
                lst.SelectByHorario(ID);
                return lst;
            }
        }
    }

    public class HorarioList : DataList<Horario>
    {
        public HorarioList()
        {
        }

        public HorarioList(Database db)
            : base(db)
        {
        }

        public void SelectByUtilizador(Utilizador utilizador)
        {
            Select("refUtilizador = @p0 ORDER BY DiaDaSemana, Inicio", utilizador.ID);
        }

        public void SelectByTurmas(TurmaList turmas)
        {
            // IDs are written with the invariant culture so the JSON array of numbers is valid
            // whatever the current culture.
            string[] ids = turmas.ConvertAll(t => t.ID.ToString(System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            // All IDs go in as one parameter, a JSON array such as [12,15], which json_each
            // expands into rows. An empty class list gives [] and so no lessons.
            Select("refTurma IN (SELECT value FROM json_each(@p0)) ORDER BY DiaDaSemana, Inicio", "[" + string.Join(",", ids) + "]");
        }

        /// <summary>
        /// Sorts by the named property, ascending; items equal by it keep their order.
        /// </summary>
        public void Sort(string propriedade)
        {
            // Enumerable.OrderBy is stable, which is what keeps equal items in order. ToList runs
            // the query before Clear, since OrderBy reads this same list lazily.
            List<Horario> ordenados = this.OrderBy(h => h, new QuabeLor.Forms.Data.DynamicComparer<Horario>(propriedade, typeof(Horario))).ToList();
            Clear();
            AddRange(ordenados);
        }
    }

    public class HorarioSala : tblHorarioSala
    {
        public HorarioSala()
        {
        }

        public HorarioSala(Database db)
            : base(db)
        {
        }

        public HorarioSalaProfessorList Professores
        {
            get
            {
                HorarioSalaProfessorList lst = new HorarioSalaProfessorList(Database);
                lst.SelectByHorarioSala(ID);
                return lst;
            }
        }
    }

    public class HorarioSalaList : DataList<HorarioSala>
    {
        public HorarioSalaList()
        {
        }

        public HorarioSalaList(Database db)
            : base(db)
        {
        }

        public void SelectByHorario(long horarioID)
        {
            // No ORDER BY, so rooms come in whatever order the database returns.
            Select("refHorario = @p0", horarioID);
        }
    }

    public class HorarioSalaProfessor : tblHorarioSalaProfessor
    {
        public HorarioSalaProfessor()
        {
        }

        public HorarioSalaProfessor(Database db)
            : base(db)
        {
        }

        public string ProfessorNome
        {
            get
            {
                // refProfessor is looked up as a Utilizador; an unknown ID gives an empty name.
                Utilizador u = Obter<Utilizador>(Database, refProfessor);
                return u == null ? "" : u.Nome;
            }
        }
    }

    public class HorarioSalaProfessorList : DataList<HorarioSalaProfessor>
    {
        public HorarioSalaProfessorList()
        {
        }

        public HorarioSalaProfessorList(Database db)
            : base(db)
        {
        }

        public void SelectByHorarioSala(long horarioSalaID)
        {
            Select("refHorarioSala = @p0", horarioSalaID);
        }
    }
}
