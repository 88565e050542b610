using System;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Sige3.Refeicoes
{
    /// <summary>
    /// A meal on the agenda: a product served in a period on a day, at its canteen and at the
    /// other canteens listed for it, with its dishes.
    /// </summary>
    public class RefeicaoAgenda : tblRefeicaoAgenda
    {
        public RefeicaoAgenda()
        {
        }

        public RefeicaoAgenda(Database db)
            : base(db)
        {
        }

        public static RefeicaoAgenda GetByID(Database db, long id)
        {
            return Obter<RefeicaoAgenda>(db, id);
        }

        public Produto Produto
        {
            get { return Obter<Produto>(Database, refProduto); }
        }

        public string ProdutoNome
        {
            get { return Produto == null ? "" : Produto.Nome; }
        }

        public ProdPeriodo Periodo
        {
            get { return Obter<ProdPeriodo>(Database, refPeriodo); }
        }

        public string PeriodoNome
        {
            get { return Periodo == null ? "" : Periodo.Nome; }
        }

        public Refeitorio Refeitorio
        {
            get { return Obter<Refeitorio>(Database, refRefeitorio); }
        }

        /// <summary>
        /// The other canteens that serve this meal.
        /// </summary>
        public RefeitorioList GetRefeitorios()
        {
            RefeitorioList lst = new RefeitorioList(Database);
            lst.AddRange(RefeitorioList.Query(Database, "ID IN (SELECT refRefeitorio FROM RefeicaoAgendaRefeitorio WHERE deleted = 0 AND refRefeicaoAgenda = @p0)", ID));
            return lst;
        }

        /// <summary>
        /// Every canteen that serves this meal, its own first.
        /// </summary>
        public RefeitorioList Refeitorios
        {
            get
            {
                RefeitorioList lst = GetRefeitorios();
                if (Refeitorio != null && !lst.Contains(Refeitorio.ID)) lst.Insert(0, Refeitorio);
                return lst;
            }
        }

        public RefeicaoRegra GetRegraDefault()
        {
            return Obter<RefeicaoRegra>(Database, refRefeicaoRegra);
        }
    }

    public class RefeicaoAgendaList : DataList<RefeicaoAgenda>
    {
        public RefeicaoAgendaList()
        {
        }

        public RefeicaoAgendaList(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// The meals from the first day to the last, by day, period and product.
        /// </summary>
        public void SelectByDatas(DateTime inicio, DateTime fim)
        {
            Select("Data >= @p0 AND Data < @p1 ORDER BY Data, refPeriodo, refProduto, ID", inicio.Date, fim.Date.AddDays(1));
        }

        /// <summary>
        /// The meals of that day served at the canteen, by period and product.
        /// </summary>
        public void SelectRowByDataRefeitorio(DateTime data, long refeitorioID)
        {
            Select("Data >= @p0 AND Data < @p1 AND (refRefeitorio = @p2 OR ID IN (SELECT refRefeicaoAgenda FROM RefeicaoAgendaRefeitorio WHERE deleted = 0 AND refRefeitorio = @p2)) ORDER BY refPeriodo, refProduto, ID",
                data.Date, data.Date.AddDays(1), refeitorioID);
        }
    }

    /// <summary>
    /// A dish of the menu book, with its allergens as text.
    /// </summary>
    public class RefeicaoEmenta : tblRefeicaoEmenta
    {
        public RefeicaoEmenta()
        {
        }

        public RefeicaoEmenta(Database db)
            : base(db)
        {
        }
    }

    public class RefeicaoEmentaList : DataList<RefeicaoEmenta>
    {
        public RefeicaoEmentaList()
        {
        }

        public RefeicaoEmentaList(Database db)
            : base(db)
        {
        }

        public static RefeicaoEmentaList GetAll()
        {
            RefeicaoEmentaList lst = new RefeicaoEmentaList(Sige3AppBase.Database);
            lst.SelectAll();
            return lst;
        }
    }
}
