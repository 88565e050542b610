/*
 * Builds a user's meal agenda over a date range, with one entry per agenda meal and canteen, each
 * carrying the user's booked, cancelled and eaten counts. GetFromUtilizador restricts canteens to
 * those the user may use and hands that test to Get. Get reads the agenda rows between the dates
 * and calls New for each accepted canteen. New copies the meal's keys and menu, then sums the
 * user's matching meal records. The filter methods remove entries from an already built list in
 * place.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Sige3.Business;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Refeicoes;

namespace QuabeLor.Business.Agenda
{
    using Refeicao = QuabeLor.Business.Produtos.Refeicoes.Refeicao;

    /// <summary>
    /// One meal of the agenda for one user, with the rows it refers to once they are filled in.
    /// </summary>
    public class AgendaRefeicao : corAgendaRefeicao
    {
        private Produto _Produto;
        private ProdPeriodo _Periodo;
        private Refeitorio _Refeitorio;
        private RefeicaoRegra _RefeicaoRegra;
        private RefeicaoAgenda _RefeicaoAgenda;

        public Produto Produto
        {
            get { return _Produto; }
            set { _Produto = value; }
        }

        public ProdPeriodo Periodo
        {
            get { return _Periodo; }
            set { _Periodo = value; }
        }

        public Refeitorio Refeitorio
        {
            get { return _Refeitorio; }
            set { _Refeitorio = value; }
        }

        public RefeicaoRegra RefeicaoRegra
        {
            get { return _RefeicaoRegra; }
            set { _RefeicaoRegra = value; }
        }

        public RefeicaoAgenda RefeicaoAgenda
        {
            get { return _RefeicaoAgenda; }
            set { _RefeicaoAgenda = value; }
        }

        /// <summary>
        /// The name properties read only the cached reference rows, which New never sets, so for
        /// entries built there they give empty strings.
        /// </summary>
        public string ProdutoNome
        {
            get { return _Produto == null ? "" : _Produto.Nome; }
        }

        public string PeriodoNome
        {
            get { return _Periodo == null ? "" : _Periodo.Nome; }
        }

        public string RefeitorioNome
        {
            get { return _Refeitorio == null ? "" : _Refeitorio.Nome; }
        }

        /// <summary>
        /// Units booked and not cancelled.
        /// </summary>
        public int GetMarcadasSaldo()
        {
            // Example: 3 booked and 1 cancelled give 2; eaten units are not subtracted.
            return Marcadas - Anuladas;
        }
    }

    public class AgendaRefeicaoList : List<AgendaRefeicao>
    {
        /// <summary>
        /// The meals of the agenda between the two days, one for each canteen that serves it and
        /// that the user may eat at, with the user's booked, cancelled and eaten counts.
        /// </summary>
        public static AgendaRefeicaoList GetFromUtilizador(long utilizadorID, DateTime inicio, DateTime fim)
        {
            Utilizador ut = Utilizador.GetByID(utilizadorID);
            // An unknown user gets an empty canteen list, so every canteen is rejected and the
            // result is empty.
            RefeitorioList meus = ut == null ? new RefeitorioList() : ut.GetRefeitorios();
            // The lambda calls RefeitorioList.Contains(long), matching canteens by ID.
            return Get(utilizadorID, inicio, fim, r => meus.Contains(r));
        }

        /// <summary>
        /// The same, at one canteen only.
        /// </summary>
        public static AgendaRefeicaoList GetFromUtilizadorRefeitorio(long utilizadorID, DateTime inicio, DateTime fim, long refeitorioID)
        {
            AgendaRefeicaoList lst = GetFromUtilizador(utilizadorID, inicio, fim);
            // Filtering happens after the whole list is built, so bookings at the other canteens
            // are still queried.
            lst.RemoveAll(a => a.refRefeitorio != refeitorioID);
            return lst;
        }

        private static AgendaRefeicaoList Get(long utilizadorID, DateTime inicio, DateTime fim, Predicate<long> refeitorioValido)
        {
            AgendaRefeicaoList lst = new AgendaRefeicaoList();
            RefeicaoAgendaList agenda = new RefeicaoAgendaList(Sige3AppBase.Database);
            agenda.SelectByDatas(inicio, fim);
            // An agenda meal served at two allowed canteens yields two entries, each with its own
            // booking totals.
            foreach (RefeicaoAgenda ra in agenda)
                foreach (Refeitorio r in ra.Refeitorios)
                    if (refeitorioValido(r.ID)) lst.Add(New(ra, r.ID, utilizadorID));
            return lst;
        }

        private static AgendaRefeicao New(RefeicaoAgenda ra, long refRefeitorio, long utilizadorID)
        {
            AgendaRefeicao a = new AgendaRefeicao
            {
                RefeicaoAgenda = ra, AgendaID = ra.ID, Dia = ra.Data, refProduto = ra.refProduto, refPeriodo = ra.refPeriodo, refRefeitorio = refRefeitorio,
                refRefeicaoRegra = ra.refRefeicaoRegra, EmentaPrato1 = ra.EmentaPrato1, EmentaPrato2 = ra.EmentaPrato2,
                EmentaSopa = ra.EmentaSopa, EmentaSobremesa = ra.EmentaSobremesa
            };
            RefeicaoList marcacoes = new RefeicaoList(Sige3AppBase.Database);
            // Bookings match on user, day, period, canteen and product, and several records add
            // up; quantities 2 and 1 give Marcadas 3.
            marcacoes.SelectByUtilizadorDiaPeriodoRefeitorioProduto(utilizadorID, ra.Data, ra.refPeriodo, refRefeitorio, ra.refProduto);
            foreach (Refeicao m in marcacoes)
            {
                a.Marcadas += m.Quantidade;
                a.Anuladas += m.Anuladas;
                a.Consumidas += m.Consumidas;
            }
            return a;
        }

        /// <summary>
        /// Leaves out the meals that none of the user's accounts may pay for.
        /// </summary>
        public void FilterByRestricao(Utilizador utilizador)
        {
            UtilizadorContaList contas = utilizador.ContaList;
            // A user with no accounts keeps every meal.
            if (contas.Count == 0) return;
            RemoveAll(a =>
            {
                // The cached product is used when set, otherwise it is loaded by ID; a meal whose
                // product cannot be found is kept.
                Produto p = a.Produto ?? Produto.GetByID(a.refProduto);
                // A meal is removed only when its product exists and no account type has an active
                // plan for it.
                return p != null && !contas.Exists(c => p.GetPlanoAtivo(c.Tipo));
            });
        }

        public void FilterByRefeitorio(RefeitorioList refeitorios)
        {
            // Compares the entry's canteen ID with the IDs in the given list.
            RemoveAll(a => !refeitorios.Contains(a.refRefeitorio));
        }
    }
}
