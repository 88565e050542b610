using System.Drawing;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Disciplinas
{
    /// <summary>
    /// A discipline, with the colours (ARGB) that timetables show it in.
    /// </summary>
    public class Disciplina : tblDisciplina
    {
        public Disciplina()
        {
        }

        public Disciplina(Database db)
            : base(db)
        {
        }

        public Color ColorBack
        {
            get { return Color.FromArgb(CorFundo); }
        }

        public Color ColorText
        {
            get { return Color.FromArgb(CorTexto); }
        }
    }
}
