using QuabeLor.Business.Config.RedeSIGE.Refeitorios;

namespace QuabeLor.Business.Refeicoes
{
    public static class RefeitorioLista
    {
        /// <summary>
        /// The canteen alone as a list; empty when there is no canteen.
        /// </summary>
        public static ItblRefeitorioList GetAsList(this Refeitorio refeitorio)
        {
            RefeitorioList lst = new RefeitorioList();
            if (refeitorio != null) lst.Add(refeitorio);
            return lst;
        }
    }
}
