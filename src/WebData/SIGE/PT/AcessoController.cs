/*
 * Loads a user's access records from the application database, maps each one to the web-facing
 * Acesso object, and returns one zero-based page of them through the shared Controller.GetPage
 * helper.
 */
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

            // Every record is converted before paging, so the whole list is mapped even when only
            // one page is returned.
            return Controller.GetPage(UtilizadorAcessos.ConvertAll(Convert), linesPerPage, page);
        }

        public static Sige.pt.Business.DataObjects.Acesso Convert(UtilizadorAcesso ua)
        {
            var acesso = new Sige.pt.Business.DataObjects.Acesso();

            acesso.Data = ua.Data;
            acesso.PontoAcesso = ua.PontoAcessoNome;
            acesso.ID = ua.ID;
            acesso.Local = ua.LocalNome;
            acesso.Sentido = ua.InOut;
            acesso.Resultado = ua.Motivo;
            // Autorizado is true only when TipoAcesso equals Validate, and false for every other
            // value.
            acesso.Autorizado = ua.TipoAcesso == QuabeLor.Types.Enums2.AccessValidation.Validate;

            return acesso;
        }
    }
}
