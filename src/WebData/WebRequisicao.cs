/*
 * Presents a requestable item to web clients with a price worked out for a particular user, and
 * lets a user place a request for an item by ID. Utilizador has to be set before Preco is read,
 * because the price depends on it. WebRequisicaoList sets it on each item after filling.
 */
using System.Web.Services;
using System.Xml.Serialization;
using QuabeLor;
using QuabeLor.Business.Requisicoes;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Strings;
using WebData.Bases;
using QuabeLor.Sige3.Business;


namespace WebData
{
    public class WebRequisicao : WebBase
    {
        /// <summary>
        /// This field is not serialized and serves only to price the item in Preco.
        /// </summary>
        private Utilizador _Utilizador;

        public WebRequisicao()
        {
        }

        [XmlIgnore]
        public new Requisicao Internal
        {
            get { return (Requisicao)base.Internal; }
            set { base.Internal = value; }
        }

        [XmlIgnore]
        public Utilizador Utilizador
        {
            get { return _Utilizador; }
            set { _Utilizador = value; }
        }

        public new long ID
        {
            get { return Internal.ID; }
            set { }
        }

        public string Nome
        {
            get { return Internal.Nome; }
            set { }
        }

        public string Preco
        {
            // The price comes from GetPreco for the current Utilizador and is formatted by
            // MioConv.MoneyToStr. If no user was set, GetPreco receives null.
            get { return MioConv.MoneyToStr(Internal.GetPreco(Utilizador)); }
            set { }
        }

        public int DiasParaPreparacao
        {
            get { return Internal.DiasDePreparacao; }
            set { }
        }

        /// <summary>
        /// This method works from the two IDs alone and never touches the wrapped Internal, so any
        /// instance can run it.
        /// </summary>
        public WebResult<long> Requerer(long ID, long uid)
        {
            Requisicao req = Requisicao.GetByID(ID);
            Utilizador ut = Utilizador.GetByID(uid);

            // Both lookups run before either check, and the item is checked first, so when both
            // are missing the reply names the ID.
            if (req == null)
                return WebResult<long>.NewErro("ID não encontrado.");

            if (ut == null)
                return WebResult<long>.NewErro("uid não encontrado.");

            Result res = req.Requerer(ut);
            // The new RequisicaoUtilizador comes back in res.Dados, and its ID is returned on
            // success.
            RequisicaoUtilizador ru = res.Dados as RequisicaoUtilizador;
            if (res.Ok)
                return WebResult<long>.NewOkWithMessage(ru.ID, "Requisição efectuada.");

            return WebResult<long>.NewErro(res.Message);
        }
    }
}
