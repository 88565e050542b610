/*
 * Builds lists of recipients a user may address. The three Select*ByDestinatarioID methods share
 * one path: load the user, fetch the send rules that apply to them, keep the rules of one
 * recipient kind, keep those whose rule allows the requested message type, then wrap the rule
 * targets through MyFill. SelectUtilizadoresByPermissoes instead reads the first
 * MensagemPermissaoAluno or MensagemPermissaoEncarregado record and adds fixed contacts. Every
 * method appends to the current contents, and an unknown user ID adds nothing.
 */
using System.Collections.Generic;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Utilizadores;

namespace WebData
{
    public class WebMensagemDestinatarioList : WebListBase<WebMensagemDestinatario>
    {
        /// <summary>
        /// Example: with TipoMensagem equal to (int)MensagemTipos.Pergunta, only rules with a
        /// non-zero refGrupo and RegraEnvio.Pergunta true reach MyFill.
        /// </summary>
        public void SelectGruposByDestinatarioID(long DestinatarioID, int TipoMensagem)
        {
            Utilizador DestinatarioEscola = Utilizador.GetByID(Sige3AppBase.Database, DestinatarioID);
            if (DestinatarioEscola == null)
                return;
            var lst = MensagemRegraEnvioDestinatarioList.GetDestinatarios(Sige3AppBase.Database, DestinatarioEscola);
            lst = FilterUtilizadorTipo(lst, TipoDestinatario.Grupo);
            lst = FilterMensagemTipo(lst, TipoMensagem);
            MyFill(lst);
        }

        /// <summary>
        /// Same pipeline as the group version, keeping rules with a non-zero refTurma.
        /// </summary>
        public void SelectTurmasByDestinatarioID(long DestinatarioID, int TipoMensagem)
        {
            Utilizador DestinatarioEscola = Utilizador.GetByID(Sige3AppBase.Database, DestinatarioID);
            if (DestinatarioEscola == null)
                return;
            var lst = MensagemRegraEnvioDestinatarioList.GetDestinatarios(Sige3AppBase.Database, DestinatarioEscola);
            lst = FilterUtilizadorTipo(lst, TipoDestinatario.Turma);
            lst = FilterMensagemTipo(lst, TipoMensagem);
            MyFill(lst);
        }

        /// <summary>
        /// Same pipeline, keeping rules with a non-zero refUtente.
        /// </summary>
        public void SelectUtilizadoresByDestinatarioID(long DestinatarioID, int TipoMensagem)
        {
            Utilizador DestinatarioEscola = Utilizador.GetByID(Sige3AppBase.Database, DestinatarioID);
            if (DestinatarioEscola == null)
                return;
            var lst = MensagemRegraEnvioDestinatarioList.GetDestinatarios(Sige3AppBase.Database, DestinatarioEscola);
            lst = FilterUtilizadorTipo(lst, TipoDestinatario.Utilizador);
            lst = FilterMensagemTipo(lst, TipoMensagem);
            MyFill(lst);
        }


        /// <summary>
        /// The aluno flag chooses which permission table is read; only its first record counts, and
        /// without any record nothing is added.
        /// </summary>
        public void SelectUtilizadoresByPermissoes(long DestinatarioID, bool aluno)
        {
            Utilizador DestinatarioEscola = Utilizador.GetByID(Sige3AppBase.Database, DestinatarioID);
            if (DestinatarioEscola == null)
                return;

            if (aluno)
            {
                var Lista = new MensagemPermissaoAlunoList(Sige3AppBase.Database);
                Lista.SelectAll();
                var item = Lista.FirstOrDefault();

                if (item == null)
                    return;

                // Each of the three flags adds at most one recipient, so up to three are added;
                // DirectorTurma and GestorConta lookups that return null are skipped.
                if (item.Escola)
                    this.Add(this.GetItemInstance(item.Destinatario));

                if (item.DirectorTurma)
                {
                    var Utilizador = DestinatarioEscola.GetDirectorTurma();
                    if (Utilizador != null)
                        this.Add(this.GetItemInstance(Utilizador));
                }
                if (item.GestorConta)
                { 
                    var Utilizador = DestinatarioEscola.GetGestorConta();
                    if (Utilizador != null)
                        this.Add(this.GetItemInstance(Utilizador));
                }

            }
            else
            {
                var Lista = new MensagemPermissaoEncarregadoList(Sige3AppBase.Database);
                Lista.SelectAll();
                var item = Lista.FirstOrDefault();

                if (item == null)
                    return;

                // This branch adds item.Utilizador where the aluno branch adds item.Destinatario;
                // the rest mirrors that branch.
                if (item.Escola)
                    this.Add(this.GetItemInstance(item.Utilizador));

                if (item.DirectorTurma)
                {
                    var Utilizador = DestinatarioEscola.GetDirectorTurma();
                    if (Utilizador != null)
                        this.Add(this.GetItemInstance(Utilizador));
                }
                if (item.GestorConta)
                {
                    var Utilizador = DestinatarioEscola.GetGestorConta();
                    if (Utilizador != null)
                        this.Add(this.GetItemInstance(Utilizador));
                }

            }

        }

        /// <summary>
        /// Returns a new list holding only the requested page, carrying over NumerodePaginas from
        /// this list.
        /// </summary>
        public override object GetPage(int PageNumber)
        {
            WebMensagemDestinatarioList lista = new WebMensagemDestinatarioList();
            lista.NumerodePaginas = NumerodePaginas;
            lista.AddRange(GetPage(this, PageNumber));
            return lista;
        }

        /// <summary>
        /// Checks every reference on each rule, not only the one the caller filtered on, so a rule
        /// with both refGrupo and refTurma set adds two recipients; duplicates across rules are not
        /// removed.
        /// </summary>
        private void MyFill(List<MensagemRegraEnvioDestinatario> lst)
        {
            foreach (MensagemRegraEnvioDestinatario rd in lst)
            {
                if (rd.refUtente != 0)
                    this.Add(this.GetItemInstance(rd.Utilizador));
                if (rd.refTurma != 0)
                    this.Add(this.GetItemInstance(rd.Turma));
                if (rd.refGrupo != 0)
                    this.Add(this.GetItemInstance(rd.Grupo));
                if (rd.Ano != null)
                    this.Add(this.GetItemInstance(rd.Ano));
            }

        }

        /// <summary>
        /// Rules without a RegraEnvio are dropped, and a Tipo outside the four handled
        /// MensagemTipos values drops every rule.
        /// </summary>
        private List<MensagemRegraEnvioDestinatario> FilterMensagemTipo(List<MensagemRegraEnvioDestinatario> lista, int Tipo)
        {
            return lista.FindAll(delegate(MensagemRegraEnvioDestinatario item)
            {
                if (item.RegraEnvio == null)
                    return false;
                switch (Tipo)
                {
                    case (int)MensagemTipos.Informativa:
                        return item.RegraEnvio.Informativa;
                    case (int)MensagemTipos.Mensagem:
                        return item.RegraEnvio.Mensagem;
                    case (int)MensagemTipos.Pergunta:
                        return item.RegraEnvio.Pergunta;
                    case (int)MensagemTipos.Comunicado:
                        return item.RegraEnvio.Comunicado;
                    default:
                        return false;
                }
            });
        }

        /// <summary>
        /// Keeps rules whose reference for the given kind is set: a non-zero ID for Grupo, Turma
        /// and Utilizador, a non-null Ano for Ano; any other kind yields an empty list.
        /// </summary>
        private List<MensagemRegraEnvioDestinatario> FilterUtilizadorTipo(List<MensagemRegraEnvioDestinatario> lista, TipoDestinatario Tipo)
        {
            return lista.FindAll(delegate(MensagemRegraEnvioDestinatario item)
            {
                switch (Tipo)
                {
                    case TipoDestinatario.Grupo:
                        return item.refGrupo != 0;
                    case TipoDestinatario.Turma:
                        return item.refTurma != 0;
                    case TipoDestinatario.Utilizador:
                        return item.refUtente != 0;
                    case TipoDestinatario.Ano:
                        return item.Ano != null;
                    default:
                        return false;

                }

            });
        }

    }
}
