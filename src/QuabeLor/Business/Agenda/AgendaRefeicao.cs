using System;
using System.Collections.Generic;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Refeicoes;

namespace QuabeLor.Business.Agenda
{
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
            return Marcadas - Anuladas;
        }
    }

    public class AgendaRefeicaoList : List<AgendaRefeicao>
    {
        public static AgendaRefeicaoList GetFromUtilizador(long utilizadorID, DateTime inicio, DateTime fim)
        {
            throw new NotImplementedException();
        }

        public static AgendaRefeicaoList GetFromUtilizadorRefeitorio(long utilizadorID, DateTime inicio, DateTime fim, long refeitorioID)
        {
            throw new NotImplementedException();
        }

        public void FilterByRestricao(Utilizador utilizador)
        {
            throw new NotImplementedException();
        }

        public void FilterByRefeitorio(RefeitorioList refeitorios)
        {
            throw new NotImplementedException();
        }
    }
}
