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
            get { return Obter<Produto>(Database, refProduto); }
        }

        public string ProdutoNome
        {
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
            throw new NotImplementedException();
        }

        public static ProdutoQuantidadeList GetProdutosByIDS(string[] ids)
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A product and how many of it an order asks for.
    /// </summary>
    public class ProdutoQuantidade
    {
        private Produto _Produto;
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

        public static PosSessionResult Encomendar(ProdutoQuantidadeList agenda, ProdutoQuantidadeList bebidas, ProdutoQuantidadeList acompanhamentos, Utilizador utilizador, DateTime hora, long refeitorioID, long periodoID, bool startTrans, DateTime dia)
        {
            throw new NotImplementedException();
        }
    }
}
