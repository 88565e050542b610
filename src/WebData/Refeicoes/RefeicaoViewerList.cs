/*
 * Wraps each AgendaRefeicao in a RefeicaoViewer for one user, with every viewer sharing one load
 * of saved RefeicaoEmenta records.
 */
using System.Collections.Generic;
using QuabeLor.Business.Agenda;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Refeicoes;

namespace WebData.Refeicoes
{

    public class RefeicaoViewerList : List<RefeicaoViewer>
    {
        public RefeicaoViewerList()
        {
        }

        public RefeicaoViewerList(AgendaRefeicaoList arl, Utilizador ut)
        {
            // This is loaded once before the loop and passed to every entry, rather than fetched
            // again for each AgendaRefeicao.
            RefeicaoEmentaList saved = RefeicaoEmentaList.GetAll();
            foreach (AgendaRefeicao ar in arl)
                Add(new RefeicaoViewer(ar, ut, saved));
        }
    }
}
