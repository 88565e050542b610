/*
 * Builds lists of account movements for web display by pairing ledger rows from a PlanoCCList with
 * the documents that produced them. Each Select method first loads ledger rows for a third party,
 * a user account or a user account type, then loads candidate documents. When multi-portal
 * documents are on, it also gathers documents from the other entities by switching the shared
 * current entity of Sige3AppBase.Database and switching back to the saved one afterwards. It then
 * walks the ledger rows from last to first and matches each row to a document through
 * GetCachedDocumentoByID. GetPage copies one page into a new list that keeps the page count.
 */
namespace WebData
{
    using System.Collections.Generic;
    using QuabeLor.Business;
    using QuabeLor.Business.Utilizadores.Contas;

    #region WebMovimentoList
    /// <summary>
    /// Web-facing list of WebMovimento items; each Select method appends to the list and never
    /// clears it first, so calling two of them adds both sets.
    /// </summary>
    public class WebMovimentoList : WebListBase<WebMovimento>
    {
        /// <summary>
        /// Loads every document in the current entity and hands the list to the base Fill, without
        /// going through the ledger rows or GetCachedDocumentoByID.
        /// </summary>
        public override void SelectAll()
        {
            QuabeLor.Business.Documentos.DocumentoList dll = new QuabeLor.Business.Documentos.DocumentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            dll.SelectAll();
            Fill(dll);
        }
        public void SelectByTerceiroID(long TerceiroID)
        {
            // serve para ir buscar por ex os documentos a dívida da conta do terceiro.
            QuabeLor.Business.Terceiros.Terceiro ter = QuabeLor.Business.Terceiros.Terceiro.GetByID(QuabeLor.Sige3.Business.Sige3AppBase.Database, TerceiroID);
            // An unknown third party leaves the list unchanged.
            if (ter == null)
                return;
            // Without an account there are no ledger rows to read, so the method stops here.
            if (ter.Conta == null)
                return;
            QuabeLor.Business.Planos.PlanoCCList pc = new QuabeLor.Business.Planos.PlanoCCList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            pc.SelectByPlano(ter.Conta);
            // Rows are sorted by id, and the loop further down reads them from the end, so the
            // output runs from the highest id down.
            pc.SortById();
            QuabeLor.Business.Documentos.DocumentoList dl = new QuabeLor.Business.Documentos.DocumentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            // Documents from the current entity come from the third party's plan row; the other
            // entities below are queried by the third party's id instead.
            dl.SelectRowByPlano(ter.refPlano);
            if (QuabeLor.Sige3.Business.Sige3AppBase.Entidades.Count > 0 && QuabeLor.Business.MioApplication.Params.DocumentosMultiportal)
            {
                // The entity active on entry is saved so it can be restored once the loop has
                // visited the other entities.
                QuabeLor.Business.Entidades.Entidade last = QuabeLor.Sige3.Business.Sige3AppBase.Database.EntidadeActual;
                foreach (QuabeLor.Business.Entidades.Entidade item in QuabeLor.Sige3.Business.Sige3AppBase.Entidades)
                {
                    // Se já não tirámos os documentos da linha da cima filtramos os documentos da
                    if (item.ID != last.ID)
                    {
                        // Switching the shared current entity makes the DocumentoList created next
                        // query that entity's data.
                        QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(item);
                        QuabeLor.Business.Documentos.DocumentoList items = new QuabeLor.Business.Documentos.DocumentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                        items.SelectByrefTerceiro(ter.TerceiroID);
                        // Each document is tagged with the id of the entity it came from, because
                        // documents from several entities end up merged in one list.
                        items.ForEach(p => { QuabeLor.Business.Documentos.DocumentoLinhaList x = p.Linhas; p.EntidadeID = item.ID; });
                        dl.AddRange(items);
                    }
                }
                // Restores the saved entity, because later callers that use the shared Database
                // would otherwise read from the last entity visited.
                QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(last);
            }

            for (int i = pc.Count - 1; i >= 0; i--)
            {
                WebMovimento mov = new WebMovimento();
                mov.Internal = GetCachedDocumentoByID(dl, pc[i].refDocumento, pc[i].Descricao);
                mov.DataHora = pc[i].Data;
                // Uses the matched document's description when that document has a nonzero id;
                // otherwise it uses the ledger row's own text.
                if (mov.Internal.DocumentoID != 0)
                    mov.Descricao = mov.Internal.Descricao;
                else
                    mov.Descricao = pc[i].Descricao;
                // This method keeps the sign of the balance as it is, while the user-based methods
                // negate it.
                mov.Saldo = QuabeLor.MioConv.ToStr(pc[i].Saldo);
                mov.Montante = pc[i].Valor;
                Add(mov);
            }
        }

        /// <summary>
        /// Lists the movements of one user account, but only if the user exists, the account exists
        /// and has a user, and that user owns the account; in any other case the list is left
        /// unchanged.
        /// </summary>
        public void SelectByUtilizadorIDContaID(long UtilizadorID, long ContaID)
        {
            QuabeLor.Business.Utilizadores.Utilizador ut = new QuabeLor.Business.Utilizadores.Utilizador(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            if (!ut.Select(UtilizadorID))
                return;
            QuabeLor.Business.Utilizadores.Contas.UtilizadorConta conta = new QuabeLor.Business.Utilizadores.Contas.UtilizadorConta(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            QuabeLor.Business.Planos.PlanoCCList item = new QuabeLor.Business.Planos.PlanoCCList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            QuabeLor.Business.Documentos.DocumentoList dll = new QuabeLor.Business.Documentos.DocumentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            if (QuabeLor.Sige3.Business.Sige3AppBase.Entidades.Count > 0 && QuabeLor.Business.MioApplication.Params.DocumentosMultiportal)
            {
                var last = QuabeLor.Sige3.Business.Sige3AppBase.Database.EntidadeActual;
                // The account and its ledger rows are read after switching to the main entity when
                // that switch is needed.
                QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidadeSeNecessarioPrincipal();
                // These same checks appear in both branches because in this one they must run
                // after the switch to the main company, and each return switches back.
                if (!conta.Select(ContaID) || conta.Utilizador == null)
                {
                    QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(last);
                    return;
                }
                if (conta.Utilizador.UtilizadorID != ut.UtilizadorID)
                {
                    QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(last);
                    return;
                }
                item = QuabeLor.Business.Planos.PlanoCCList.SelectByUtilizador(
                                            QuabeLor.Sige3.Business.Sige3AppBase.Database, conta);
                item.SortById();
                // Balances are computed after SortById, so the running balance follows id order.
                item.CalcularSaldos();
                dll.SelectByrefUtilizadorConta(conta.ID);
                
                // Gathers the user's documents from every entity except the one active on entry.
                foreach (QuabeLor.Business.Entidades.Entidade d in QuabeLor.Sige3.Business.Sige3AppBase.Entidades)
                {
                    // Se já não tirámos os documentos da linha da cima filtramos os documentos da
                    if (d.ID != last.ID)
                    {
                        QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(d);
                        QuabeLor.Business.Documentos.DocumentoList items = new QuabeLor.Business.Documentos.DocumentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                        items.SelectByrefUtilizador(conta.refUtilizador);
                        items.ForEach(p => { QuabeLor.Business.Documentos.DocumentoLinhaList x = p.Linhas; p.EntidadeID = d.ID; });
                        dll.AddRange(items);
                    }
                }
                // Switches back to the entity saved on entry, matching the early returns above.
                QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(last);
            }
            else
            {
                if (!conta.Select(ContaID) || conta.Utilizador == null)
                    return;
                if (conta.Utilizador.UtilizadorID != ut.UtilizadorID)
                    return;
                item = QuabeLor.Business.Planos.PlanoCCList.SelectByUtilizador(
                                            QuabeLor.Sige3.Business.Sige3AppBase.Database, conta);
                item.SortById();
                item.CalcularSaldos();
                // Without multi-portal, only documents linked to this account in the current
                // entity are candidates.
                dll.SelectByrefUtilizadorConta(conta.ID);
            }
            
            // Description always comes from the ledger row here, and the balance is negated. For
            // example, a row Saldo of 30 is shown as -30.
            for (int i = item.Count - 1; i >= 0; i--)
            {
                WebMovimento movimento = new WebMovimento();
                movimento.Internal = GetCachedDocumentoByID(dll, item[i].refDocumento, item[i].Descricao);
                movimento.DataHora = item[i].Data;
                movimento.Descricao = item[i].Descricao;
                movimento.Saldo = QuabeLor.MioConv.ToStr(-(item[i].Saldo));
                movimento.Montante = item[i].Valor;
                Add(movimento);
            }
        }

        /// <summary>
        /// In multi-portal mode, a description containing "Transf " is matched by text instead of
        /// by id: everything up to and including the first space is dropped. For example, "Transf
        /// ABC" becomes "ABC", and the first document whose Descricao equals "ABC" is returned.
        /// Otherwise a zero id yields null, and any other id is looked up by DocumentoID.
        /// </summary>
        QuabeLor.Business.Documentos.Documento GetCachedDocumentoByID(QuabeLor.Business.Documentos.DocumentoList dll, long docID,string descricao)
        {
            if (QuabeLor.Sige3.Business.Sige3AppBase.Entidades.Count > 0 && QuabeLor.Business.MioApplication.Params.DocumentosMultiportal && !string.IsNullOrEmpty(descricao) && descricao.IndexOf("Transf ") != -1)
            {
                int j = descricao.IndexOf(' ');

                if (j != -1)
                    descricao = descricao.Substring(j + 1);
                
                return dll.Find(doc=>doc.Descricao==descricao);
            }

            if (docID == 0)
                return null;
            return dll.Find(doc => doc.DocumentoID == docID);
        }

        /// <summary>
        /// Int-typed overload used by the public overload when sector is 0; it lists the movements
        /// for one account type of a user.
        /// </summary>
        void SelectByUtilizadorTipoConta(long UtilizadorID, int tipo)
        {
            QuabeLor.Applications.MioApplicationBase.Log("SelectByUtilizadorTipoConta 1");
            QuabeLor.Business.Utilizadores.Utilizador utl = new QuabeLor.Business.Utilizadores.Utilizador(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            // Stops when the user id does not match a user.
            if (!utl.Select(UtilizadorID))
                return;
            QuabeLor.Business.Planos.PlanoCCList pc;
            QuabeLor.Business.Documentos.DocumentoList dll = new QuabeLor.Business.Documentos.DocumentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
            if (QuabeLor.Sige3.Business.Sige3AppBase.Entidades.Count > 0 && QuabeLor.Business.MioApplication.Params.DocumentosMultiportal)
            {
                QuabeLor.Applications.MioApplicationBase.Log("SelectByUtilizadorTipoConta 1-1");
                var last = QuabeLor.Sige3.Business.Sige3AppBase.Database.EntidadeActual;
                QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidadeSeNecessarioPrincipal(); 
                // The current account is read through the user's own account of that type, and
                // other types are queried by user id and type.
                if ((QuabeLor.Business.Utilizadores.Contas.ContaTipos)(tipo) == ContaTipos.Corrente)
                    pc = QuabeLor.Business.Planos.PlanoCCList.SelectByUtilizadorConta(
                                                        QuabeLor.Sige3.Business.Sige3AppBase.Database, utl.GetConta((QuabeLor.Business.Utilizadores.Contas.ContaTipos)tipo));
                else
                    pc = QuabeLor.Business.Planos.PlanoCCList.SelectByUtilizadorTipoConta(
                                            QuabeLor.Sige3.Business.Sige3AppBase.Database, UtilizadorID, tipo);
                pc.CalcularSaldos();
                // Unlike the other multi-portal loops, this one also visits the entity that was
                // active on entry.
                foreach (QuabeLor.Business.Entidades.Entidade item in QuabeLor.Sige3.Business.Sige3AppBase.Entidades)
                {
                    QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(item);
                    QuabeLor.Business.Documentos.DocumentoList items = new QuabeLor.Business.Documentos.DocumentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                    items.SelectByrefUtilizador(utl.UtilizadorID);
                    items.ForEach(p => { QuabeLor.Business.Documentos.DocumentoLinhaList x = p.Linhas; p.EntidadeID = item.ID; });
                    dll.AddRange(items);
                }
                QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(last);
            }
            else
            {
                if ((QuabeLor.Business.Utilizadores.Contas.ContaTipos)(tipo) == ContaTipos.Corrente)
                    pc = QuabeLor.Business.Planos.PlanoCCList.SelectByUtilizadorConta(
                                                        QuabeLor.Sige3.Business.Sige3AppBase.Database, utl.GetConta((QuabeLor.Business.Utilizadores.Contas.ContaTipos)tipo));
                else
                    pc = QuabeLor.Business.Planos.PlanoCCList.SelectByUtilizadorTipoConta(
                                            QuabeLor.Sige3.Business.Sige3AppBase.Database, UtilizadorID, tipo);
                pc.CalcularSaldos();
                // Without multi-portal, candidate documents are selected from the user object in
                // the current entity.
                dll.SelectByUtilizador(utl);
            }
            for (int i = pc.Count - 1; i >= 0; i--)
            {
                WebMovimento mov = new WebMovimento();
                mov.Internal = GetCachedDocumentoByID(dll, pc[i].refDocumento,pc[i].Descricao);
                mov.DataHora = pc[i].Data;
                if (mov.Internal.DocumentoID != 0)
                    mov.Descricao = mov.Internal.Descricao;
                else
                    mov.Descricao = pc[i].Descricao;
                // Documents of type Financeiro or raw type -1 get an empty balance and are kept
                // only for one sign. A Financeiro row with Valor -50 is skipped, while one with
                // Valor 50 is added with Montante -50. A type -1 row is kept only when Valor is
                // zero or negative.
                if (mov.Internal != null && (mov.Internal.TipoDocumentoTipo == QuabeLor.Types.Enums2.TiposDocumento.Financeiro || (int)mov.Internal.TipoDocumentoTipo == -1))
                {
                    mov.Saldo = "";
                    if (mov.Internal.TipoDocumentoTipo == QuabeLor.Types.Enums2.TiposDocumento.Financeiro && pc[i].Valor < 0)
                        continue;
                    if ((int) mov.Internal.TipoDocumentoTipo == -1 && pc[i].Valor > 0)
                        continue;
                }
                else
                    mov.Saldo = QuabeLor.MioConv.ToStr(-(pc[i].Saldo));
                // The amount is shown with its sign flipped, as is the balance above.
                mov.Montante = -pc[i].Valor;
                Add(mov);
            }
        }

        /// <summary>
        /// Sector 0 delegates to the int overload. Any other sector reads the rows in the current
        /// entity without switching to the main entity, sorts them and computes balances, then adds
        /// documents from the other entities.
        /// </summary>
        public void SelectByUtilizadorTipoConta(long UtilizadorID, QuabeLor.Business.Utilizadores.Contas.ContaTipos tipo, long sector)
        {
            QuabeLor.Applications.MioApplicationBase.Log("SelectByUtilizadorTipoConta 2");
            if (sector == 0)
            {
                SelectByUtilizadorTipoConta(UtilizadorID, (int) tipo);
            }
            else
            {
                QuabeLor.Business.Utilizadores.Utilizador utl = new QuabeLor.Business.Utilizadores.Utilizador(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                if (!utl.Select(UtilizadorID))
                    return;
                QuabeLor.Business.Planos.PlanoCCList pc;
                if (tipo == QuabeLor.Business.Utilizadores.Contas.ContaTipos.Corrente)
                    pc = QuabeLor.Business.Planos.PlanoCCList.SelectByUtilizadorConta(
                        QuabeLor.Sige3.Business.Sige3AppBase.Database, utl.GetConta(tipo));
                else
                    pc = QuabeLor.Business.Planos.PlanoCCList.SelectByUtilizadorTipoConta(
                        QuabeLor.Sige3.Business.Sige3AppBase.Database, UtilizadorID, (int) tipo);
                pc.SortById();
                pc.CalcularSaldos();
                QuabeLor.Business.Documentos.DocumentoList dll = new QuabeLor.Business.Documentos.DocumentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                // Documents from the current entity are selected by user id first, and the loop
                // below adds the documents from the other entities.
                dll.SelectByrefUtilizador(UtilizadorID);

                if (QuabeLor.Sige3.Business.Sige3AppBase.Entidades.Count > 0 && QuabeLor.Business.MioApplication.Params.DocumentosMultiportal)
                {
                    QuabeLor.Applications.MioApplicationBase.Log("SelectByUtilizadorTipoConta 2-1");
                    var last = QuabeLor.Sige3.Business.Sige3AppBase.Database.EntidadeActual;
                    foreach (QuabeLor.Business.Entidades.Entidade item in QuabeLor.Sige3.Business.Sige3AppBase.Entidades)
                    {
                        // Se já não tirámos os documentos da linha da cima filtramos os documentos da
                        if (item.ID != last.ID)
                        {
                            QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(item);
                            QuabeLor.Business.Documentos.DocumentoList items = new QuabeLor.Business.Documentos.DocumentoList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                            items.SelectByrefUtilizador(UtilizadorID);
                            items.ForEach(p => { QuabeLor.Business.Documentos.DocumentoLinhaList x = p.Linhas; p.EntidadeID = item.ID; });
                            dll.AddRange(items);
                        }
                    }
                    QuabeLor.Sige3.Business.Sige3AppBase.MudarEntidade(last);
                }
                for (int i = pc.Count - 1; i >= 0; i--)
                {
                    WebMovimento mov = new WebMovimento();
                    mov.Internal = GetCachedDocumentoByID(dll, pc[i].refDocumento, pc[i].Descricao);
                    // The sign filter runs before DataHora and Descricao are set, so skipped rows
                    // never reach the list.
                    if (mov.Internal != null && (mov.Internal.TipoDocumentoTipo == QuabeLor.Types.Enums2.TiposDocumento.Financeiro || (int)mov.Internal.TipoDocumentoTipo == -1))
                    {
                        mov.Saldo = "";
                        if (mov.Internal.TipoDocumentoTipo == QuabeLor.Types.Enums2.TiposDocumento.Financeiro && pc[i].Valor < 0)
                            continue;
                        if ((int) mov.Internal.TipoDocumentoTipo == -1 && pc[i].Valor > 0)
                            continue;
                    }
                    else
                        mov.Saldo = QuabeLor.MioConv.ToStr(-(pc[i].Saldo));
                    mov.DataHora = pc[i].Data;
                    if (mov.Internal.DocumentoID != 0)
                        mov.Descricao = mov.Internal.Descricao;
                    else
                        mov.Descricao = pc[i].Descricao;
                    mov.Montante = -pc[i].Valor;
                    Add(mov);
                }
            }
        }
        /// <summary>
        /// Returns a new list with the same page count that holds only the items the base GetPage
        /// picks for PageNumber, leaving this list untouched.
        /// </summary>
        public override object GetPage(int PageNumber)
        {
            WebMovimentoList mvList = new WebMovimentoList();
            mvList.NumerodePaginas = this.NumerodePaginas;
            mvList.AddRange(GetPage(this, PageNumber));
            return mvList;
        }
    }
    #endregion
}
