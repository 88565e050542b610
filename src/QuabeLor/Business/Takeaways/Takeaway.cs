/*
 * Models takeaway ordering: the counters, the products offered per counter, period and day, the
 * drinks and side dishes, and the stored orders with their lines. Callers turn arrays of row IDs
 * from the three offer kinds into product-and-count lists through GetProdutosByIDS. They then pass
 * those lists to Encomendar, which writes one order row and its lines inside one transaction.
 * Product names are looked up again on each read, so nothing is cached on the rows.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Takeaways
{
    /// <summary>
    /// A takeaway counter: the point of sale (refPosto) that prepares the orders.
    /// </summary>
    public class TakeawayPostos : tblTakeawayPostos
    {
        public TakeawayPostos()
        {
        }

        public TakeawayPostos(Database db)
            : base(db)
        {
        }

        public static TakeawayPostos GetByID(long id)
        {
            return Obter<TakeawayPostos>(Sige3AppBase.Database, id);
        }
    }

    public class TakeawayPostosList : DataList<TakeawayPostos>
    {
        public TakeawayPostosList()
        {
        }

        public TakeawayPostosList(Database db)
            : base(db)
        {
        }
    }

    /// <summary>
    /// A product offered for takeaway at a point of sale, period and day.
    /// </summary>
    public class TakeawayAgenda : tblTakeawayAgenda
    {
        public TakeawayAgenda()
        {
        }

        public TakeawayAgenda(Database db)
            : base(db)
        {
        }

        public Produto Produto
        {
            // Looked up on every read, using the database this row was loaded with.
            get { return Obter<Produto>(Database, refProduto); }
        }

        public string ProdutoNome
        {
            // Produto is read twice here, so a product that exists costs two lookups; a missing
            // one gives an empty name.
            get { return Produto == null ? "" : Produto.Nome; }
        }
    }

    public class TakeawayAgendaList : DataList<TakeawayAgenda>
    {
        public TakeawayAgendaList()
        {
        }

        public TakeawayAgendaList(Database db)
            : base(db)
        {
        }

        public void SelectByDataPostoPeriodo(DateTime dia, long postoID, long periodoID)
        {
            // The day is a half-open range from midnight to the next midnight, so a row stamped at
            // any time that day matches: for 5 March 14:30 it runs from 5 March 00:00 inclusive to
            // 6 March 00:00 exclusive.
            Select("Data >= @p0 AND Data < @p1 AND refPosto = @p2 AND refPeriodo = @p3 ORDER BY ID", dia.Date, dia.Date.AddDays(1), postoID, periodoID);
        }

        public static ProdutoQuantidadeList GetProdutosByIDS(string[] ids)
        {
            // The selector takes the product from each agenda row, so the IDs given are agenda row
            // IDs, not product IDs.
            return ProdutoQuantidadeList.GetProdutosByIDS<TakeawayAgenda>(ids, a => a.refProduto);
        }
    }

    public class TakeawayBebidas : tblTakeawayBebidas
    {
        public TakeawayBebidas()
        {
        }

        public TakeawayBebidas(Database db)
            : base(db)
        {
        }

        public Produto Produto
        {
            get { return Obter<Produto>(Database, refProduto); }
        }

        public string ProdutoNome
        {
            get { return Produto == null ? "" : Produto.Nome; }
        }
    }

    public class TakeawayBebidasList : DataList<TakeawayBebidas>
    {
        public TakeawayBebidasList()
        {
        }

        public TakeawayBebidasList(Database db)
            : base(db)
        {
        }

        public static ProdutoQuantidadeList GetProdutosByIDS(string[] ids)
        {
            // Same as the agenda version, with drink row IDs.
            return ProdutoQuantidadeList.GetProdutosByIDS<TakeawayBebidas>(ids, b => b.refProduto);
        }
    }

    public class TakeawayAcompanhamento : tblTakeawayAcompanhamento
    {
        public TakeawayAcompanhamento()
        {
        }

        public TakeawayAcompanhamento(Database db)
            : base(db)
        {
        }

        public Produto Produto
        {
            get { return Obter<Produto>(Database, refProduto); }
        }

        public string ProdutoNome
        {
            get { return Produto == null ? "" : Produto.Nome; }
        }
    }

    public class TakeawayAcompanhamentoList : DataList<TakeawayAcompanhamento>
    {
        public TakeawayAcompanhamentoList()
        {
        }

        public TakeawayAcompanhamentoList(Database db)
            : base(db)
        {
        }

        public static ProdutoQuantidadeList GetProdutosByIDS(string[] ids)
        {
            return ProdutoQuantidadeList.GetProdutosByIDS<TakeawayAcompanhamento>(ids, a => a.refProduto);
        }
    }

    public class TakeawayEncomendaLinhaList : DataList<tblTakeawayEncomendaLinha>
    {
        public TakeawayEncomendaLinhaList(Database db)
            : base(db)
        {
        }

        public void SelectByEncomenda(long encomendaID)
        {
            // Ordering by ID returns the lines in the order Encomendar inserted them.
            Select("refTakeawayEncomendas = @p0 ORDER BY ID", encomendaID);
        }
    }

    /// <summary>
    /// A product and how many of it an order asks for.
    /// </summary>
    public class ProdutoQuantidade
    {
        private Produto _Produto;
        /// <summary>
        /// GetProdutosByIDS sets this to 1 and adds 1 per repeat, so there it holds whole counts.
        /// </summary>
        private double _Quantidade;

        public Produto Produto
        {
            get { return _Produto; }
            set { _Produto = value; }
        }

        public double Quantidade
        {
            get { return _Quantidade; }
            set { _Quantidade = value; }
        }
    }

    public class ProdutoQuantidadeList : List<ProdutoQuantidade>
    {
        /// <summary>
        /// The products of the rows named by the IDs, each as many times as its ID is given; IDs
        /// of no row are left out.
        /// </summary>
        internal static ProdutoQuantidadeList GetProdutosByIDS<T>(string[] ids, Func<T, long> produto) where T : DataObject
        {
            // The IDs are walked in order, so products appear in the order each was first met.
            ProdutoQuantidadeList lst = new ProdutoQuantidadeList();
            foreach (string id in ids)
            {
                long n;
                // An ID that does not parse as a long is handled like one with no row and is
                // skipped below.
                T linha = long.TryParse(id, out n) ? DataObject.Obter<T>(Sige3AppBase.Database, n) : null;
                Produto p = linha == null ? null : Produto.GetByID(produto(linha));
                if (p == null) continue;
                // Repeats are merged by product ID, not by row ID, so two rows offering the same
                // product add up. For example, ids {"7","7","9"}, where rows 7 and 9 both point at
                // product 3, give one entry for product 3 with Quantidade 3.
                ProdutoQuantidade pq = lst.Find(x => x.Produto.ID == p.ID);
                if (pq == null) lst.Add(new ProdutoQuantidade { Produto = p, Quantidade = 1 });
                else pq.Quantidade++;
            }
            return lst;
        }
    }

    /// <summary>
    /// A takeaway order and its lines.
    /// </summary>
    public class TakeawayEncomendas : tblTakeawayEncomendas
    {
        public TakeawayEncomendas()
        {
        }

        public TakeawayEncomendas(Database db)
            : base(db)
        {
        }

        public static TakeawayEncomendas GetByID(long id)
        {
            return Obter<TakeawayEncomendas>(Sige3AppBase.Database, id);
        }

        public TakeawayEncomendaLinhaList Linhas
        {
            get
            {
                // Queried on each read with the order's own database, so lines inserted since are
                // included.
                TakeawayEncomendaLinhaList lst = new TakeawayEncomendaLinhaList(Database);
                lst.SelectByEncomenda(ID);
                return lst;
            }
        }

        /// <summary>
        /// Stores the user's order for that day, hour, canteen and period with a line for each
        /// product; the result carries the order's ID.
        /// </summary>
        public static PosSessionResult Encomendar(ProdutoQuantidadeList agenda, ProdutoQuantidadeList bebidas, ProdutoQuantidadeList acompanhamentos, Utilizador utilizador, DateTime hora, long refeitorioID, long periodoID, bool startTrans, DateTime dia)
        {
            // The order row and every line use the user's database, so one transaction covers them
            // all.
            Database db = utilizador.Database;
            // Commit and rollback below are passed the same flag, so they pair with this call.
            db.StartTransactionIfStartedByMe(startTrans);
            try
            {
                // Only the date part of dia is kept; the time of the order is stored from hora.
                TakeawayEncomendas e = new TakeawayEncomendas(db) { refUtilizador = utilizador.ID, refRefeitorio = refeitorioID, refPeriodo = periodoID, DataEncomenda = dia.Date, HoraEncomenda = hora };
                // A failed insert becomes an exception so the catch below rolls back and reports
                // its message.
                if (e.Insert() <= 0) throw new InvalidOperationException(e.ErrorMsg());
                // A null list among the three is treated as empty, so any of them may be omitted.
                foreach (ProdutoQuantidadeList lista in new[] { agenda, bebidas, acompanhamentos })
                    foreach (ProdutoQuantidade pq in lista ?? new ProdutoQuantidadeList())
                    {
                        // A product present in two of the lists gives two separate lines.
                        tblTakeawayEncomendaLinha l = new tblTakeawayEncomendaLinha(db) { refTakeawayEncomendas = e.ID, refProduto = pq.Produto.ID, Quant = pq.Quantidade };
                        if (l.Insert() <= 0) throw new InvalidOperationException(l.ErrorMsg());
                    }
                db.CommitIfStartedByMe(startTrans);
                return new PosSessionResult { ID = e.ID };
            }
            catch (Exception ex)
            {
                db.RollbackIfStartedByMe(startTrans);
                // Failures come back as the error message of the result, not as an exception.
                return new PosSessionResult { ErrorMsg = ex.Message };
            }
        }
    }
}
