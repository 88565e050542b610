using System;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Core.Acessos;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>
    /// One pass of a user through an access point.
    /// </summary>
    public class UtilizadorAcesso : tblUtilizadorAcesso
    {
        public UtilizadorAcesso()
        {
        }

        public UtilizadorAcesso(Database db)
            : base(db)
        {
        }

        public AcessoPonto PontoAcesso
        {
            get { return Obter<AcessoPonto>(Database, refAcessoPonto); }
        }

        public string PontoAcessoNome
        {
            get { return PontoAcesso == null ? "" : PontoAcesso.Nome; }
        }

        public string LocalNome
        {
            get
            {
                tblLocal local = PontoAcesso == null ? null : Obter<tblLocal>(Database, PontoAcesso.refLocal);
                return local == null ? "" : local.Nome;
            }
        }
    }

    public class UtilizadorAcessoList : DataList<UtilizadorAcesso>
    {
        public UtilizadorAcessoList()
        {
        }

        public UtilizadorAcessoList(Database db)
            : base(db)
        {
        }

        /// <summary>
        /// The user's passes, newest first.
        /// </summary>
        public void SelectRowByUtilizador(long utilizadorID)
        {
            Select("refUtilizador = @p0 ORDER BY Data DESC, ID DESC", utilizadorID);
        }

        /// <summary>
        /// True when the user's last pass today was an entry.
        /// </summary>
        public bool IsIn()
        {
            UtilizadorAcesso ultimo = Find(a => a.Data.Date == Database.GetNow().Date);
            return ultimo != null && ultimo.InOut == AcessoSentido.Entrada;
        }
    }

    /// <summary>
    /// A pass as the access log shows it, with the names of its point and place.
    /// </summary>
    public class UtilizadorAcessoBus : tblUtilizadorAcessoBus
    {
        public UtilizadorAcessoBus()
        {
        }

        public UtilizadorAcessoBus(Database db)
            : base(db)
        {
        }
    }

    public class UtilizadorAcessoBusList : DataList<UtilizadorAcessoBus>
    {
        public UtilizadorAcessoBusList()
        {
        }

        public UtilizadorAcessoBusList(Database db)
            : base(db)
        {
        }

        public void SelectByUtilizadorDatas(long utilizadorID, DateTime inicio, DateTime fim)
        {
            Select("refUtilizador = @p0 AND Data >= @p1 AND Data <= @p2 ORDER BY Data DESC, ID DESC", utilizadorID, inicio, fim);
        }

        /// <summary>
        /// The last passes through one access point, at most quantos of them.
        /// </summary>
        public void SelectByPontoAcesso(long pontoID, int quantos)
        {
            Select("refAcessoPonto = @p0 ORDER BY Data DESC, ID DESC LIMIT @p1", pontoID, quantos);
        }
    }
}
