using System;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Requisicoes
{
    /// <summary>
    /// Something a user can request (a certificate, a document), with the days it takes.
    /// </summary>
    public class Requisicao : tblRequisicao
    {
        public Requisicao()
        {
        }

        public Requisicao(Database db)
            : base(db)
        {
        }

        public static Requisicao GetByID(long id)
        {
            return Obter<Requisicao>(Sige3AppBase.Database, id);
        }

        public decimal GetPreco(Utilizador utilizador)
        {
            throw new NotImplementedException();
        }

        public Result Requerer(Utilizador utilizador)
        {
            throw new NotImplementedException();
        }
    }

    public class RequisicaoList : DataList<Requisicao>
    {
        public RequisicaoList()
        {
        }

        public RequisicaoList(Database db)
            : base(db)
        {
        }

        public static RequisicaoList GetByUtilizador(Utilizador utilizador)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A user's request and its state.
    /// </summary>
    public class RequisicaoUtilizador : tblRequisicaoUtilizador
    {
        public RequisicaoUtilizador()
        {
        }

        public RequisicaoUtilizador(Database db)
            : base(db)
        {
        }

        public static RequisicaoUtilizador GetByID(long id)
        {
            return Obter<RequisicaoUtilizador>(Sige3AppBase.Database, id);
        }

        public string Nome
        {
            get { throw new NotImplementedException(); }
        }

        public long ProcessoUtilizador
        {
            get { throw new NotImplementedException(); }
        }

        public string NomeUtilizador
        {
            get { throw new NotImplementedException(); }
        }

        public string PrecoLista
        {
            get { throw new NotImplementedException(); }
        }
    }

    public class RequisicaoUtilizadorList : DataList<RequisicaoUtilizador>
    {
        public RequisicaoUtilizadorList()
        {
        }

        public RequisicaoUtilizadorList(Database db)
            : base(db)
        {
        }

        public static RequisicaoUtilizadorList SelectByUtilizador(Utilizador utilizador)
        {
            throw new NotImplementedException();
        }
    }
}
