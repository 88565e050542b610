/*
 * Turns account postings (PlanoCC) into Movimento objects for display, newest first, and returns
 * one page of them. Postings come either from a third party's account or from a user's account of
 * a given type. Convert inverts the signs of amounts and balances and labels each posting with its
 * document type, or "Lançamento" when it has no document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Sige.pt.Business.DataObjects;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Planos;

namespace WebData.SIGE.PT
{
    public class MovimentoController : Controller
    {

        public static List<Sige.pt.Business.DataObjects.Movimento> GetByTerceiroID(long terceiroID, int linePerPage, int page)
        {
            List<Sige.pt.Business.DataObjects.Movimento> lista = new List<Sige.pt.Business.DataObjects.Movimento>();
            QuabeLor.Business.Terceiros.Terceiro t = QuabeLor.Business.Terceiros.Terceiro.GetByID(Sige3AppBase.Database,terceiroID);
            if (t == null) return lista;
            if (t.Conta == null) return lista;

            PlanoCCList mlist = new PlanoCCList(Sige3AppBase.Database);
            mlist.SelectByPlano(t.Conta);
            // Sorting by id ascending and then reading backwards puts the highest id first.
            mlist.SortById();

            for (int i = mlist.Count - 1; i >= 0; i--)
            {
                lista.Add(Convert(mlist[i]));
            }


            return GetPage<Sige.pt.Business.DataObjects.Movimento>(lista, linePerPage, page);
        }


        public static List<Sige.pt.Business.DataObjects.Movimento> GetUtilizadorTipoConta(long UtilizadorID, ContaTipos tipo, int linesPerPage, int page)
        {
            List<Sige.pt.Business.DataObjects.Movimento> lista = new List<Sige.pt.Business.DataObjects.Movimento>();
            Utilizador utilizador = new Utilizador(Sige3AppBase.Database);
            if (!utilizador.Select(UtilizadorID)) return lista;
            PlanoCCList mlist;
            // TerceiroParceiro accounts are found through the user's account object; other types
            // are found by user id and the numeric type.
            if (tipo == ContaTipos.TerceiroParceiro)
                mlist = PlanoCCList.SelectByUtilizadorConta(Sige3AppBase.Database, utilizador.GetConta(tipo));
            else
                mlist = PlanoCCList.SelectByUtilizadorTipoConta(Sige3AppBase.Database, UtilizadorID, (int)tipo);

            // Postings are ordered by date before CalcularSaldos, so balances follow date order;
            // the loop below then lists them newest first.
            mlist.Sort((d1, d2) => System.Collections.Comparer.Default.Compare(d1.Data, d2.Data));

            mlist.CalcularSaldos();


            for (int i = mlist.Count - 1; i >= 0; i--)
            {
                lista.Add(Convert(mlist[i]));
            }
            


            return GetPage<Sige.pt.Business.DataObjects.Movimento>(lista, linesPerPage, page);
        }

        public static Sige.pt.Business.DataObjects.Movimento Convert(PlanoCC pcc)
        {
            Sige.pt.Business.DataObjects.Movimento m = new Sige.pt.Business.DataObjects.Movimento();
            m.ID = pcc.ID;
            m.Data = pcc.Data;
            m.Descricao = pcc.Descricao;
            // Signs are flipped for display, so a posting stored with Valor -50 is shown as 50.
            m.Saldo = -pcc.Saldo ;
            m.Valor = -pcc.Valor;
            m.DocumentoID = pcc.refDocumento;
            // refDocumento 0 marks a posting with no document. A set reference whose document is
            // missing gives an empty label.
            if (pcc.refDocumento == 0)
                m.Operacao = "Lançamento";
            else
            {
                if (pcc.Documento == null)
                    m.Operacao = "";
                else
                    m.Operacao = pcc.Documento.TipoDocumentoNome;
            }

            return m;
        }
    }
}
