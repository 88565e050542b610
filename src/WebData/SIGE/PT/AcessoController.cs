using System;
using System.Collections.Generic;
using QuabeLor.Core;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace WebData.SIGE.PT
{  
    public class AcessoController : Controller
    {

        public static List<Sige.pt.Business.DataObjects.Acesso> GetByUtilizador(Int64 utilizadorid, Int32 linesPerPage, Int32 page)
        {
            UtilizadorAcessoList UtilizadorAcessos = new UtilizadorAcessoList(Sige3AppBase.Database);
            UtilizadorAcessos.SelectRowByUtilizador(utilizadorid);

            return Controller.GetPage(UtilizadorAcessos.ConvertAll(Convert), linesPerPage, page);
        }

        public static Sige.pt.Business.DataObjects.Acesso Convert(UtilizadorAcesso ua)
        {
            var aceesso = new Sige.pt.Business.DataObjects.Acesso();

            aceesso.Data = ua.Data;
            aceesso.PontoAcesso = ua.PontoAcessoNome;
            aceesso.ID = ua.ID;
            aceesso.Local = ua.LocalNome;
            aceesso.Sentido = ua.InOut;
            aceesso.Resultado = ua.Motivo;
            aceesso.Autorizado = ua.TipoAcesso == QuabeLor.Types.Enums2.AccessValidation.Validate;

            return aceesso;
        }
    }
}
