using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;

using QuabeLor.Business;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Grupos;
using WebData.Refeicoes;


namespace WebData
{
    /// <summary>
    /// Web list of users backed by the business UtilizadorList; each Select method replaces the
    /// contents through Fill with the rows found.
    /// </summary>
    public class WebUtilizadorList : WebListBase<WebUtilizador>
    {
        /// <summary>
        /// Mètodo que faz uma selecção a todos os utilizadores da escola.
        /// </summary>
        public override void SelectAll()
        {
            QuabeLor.Business.Utilizadores.UtilizadorList Utilizadores = new QuabeLor.Business.Utilizadores.UtilizadorList(Sige3AppBase.Database);
            Utilizadores.SelectAll();
            Fill(Utilizadores);
        }

        /// <summary>
        /// Retorna a página que se encontra descrita no parametro PageNumber
        /// </summary>
        /// <param name="PageNumber">Número da página</param>
        public override object GetPage(int PageNumber)
        {
            // The page is returned as a new list, so the caller gets a WebUtilizadorList that
            // still carries the total page count alongside only the requested page's items.
            WebUtilizadorList Items = new WebUtilizadorList();
            Items.NumerodePaginas = NumerodePaginas;
            Items.AddRange(GetPage(this, PageNumber));
            return Items;
        }

        /// <summary>
        /// Método que faz uma pesquisa por ID do Grupo, é preciso especificar o ID
        /// </summary>
        /// <param name="GrupoID">ID do Grupo</param>
        public void SelectByGrupoID(long GrupoID)
        {
            QuabeLor.Business.Utilizadores.UtilizadorList Utilizadores = new QuabeLor.Business.Utilizadores.UtilizadorList(Sige3AppBase.Database);
            // The group is first loaded by ID and that object, not the raw ID, is passed to
            // SelectByGrupo, so the result depends on what UtilizadorGrupo.Select returns for an
            // unknown ID.
            Utilizadores.SelectByGrupo(QuabeLor.Business.Utilizadores.Grupos.UtilizadorGrupo.Select(Sige3AppBase.Database, GrupoID));
            Fill(Utilizadores);
        }

        /// <summary>
        /// Método que faz uma pesquisa por ID da Turma, é preciso especificar o ID
        /// </summary>
        /// <param name="TurmaID">ID da turma</param>
        public void SelectTurmaID(long TurmaID)
        {
            QuabeLor.Business.Utilizadores.UtilizadorList Utilizadores = new QuabeLor.Business.Utilizadores.UtilizadorList(Sige3AppBase.Database);
            // The class is resolved by ID before selecting its users; the result for an unknown ID
            // depends on what Turma.GetByID returns.
            Utilizadores.SelectByTurma(Turma.GetByID(Sige3AppBase.Database, TurmaID));
            Fill(Utilizadores);
        }

        /// <summary>
        /// Mètodo que faz uma pesquisa por ID de TerceiroID, é preciso especificar o ID de Terceiro
        /// </summary>
        /// <param name="TerceiroID">ID do Terceiro</param>
        public void SelectByTerceiroID(long TerceiroID)
        {
            QuabeLor.Business.Utilizadores.UtilizadorList Utilizadores = new QuabeLor.Business.Utilizadores.UtilizadorList(Sige3AppBase.Database);
            // Unlike the group and class lookups, the third party ID is passed straight to the
            // business list without loading an object first.
            Utilizadores.SelectRowByTerceiro(TerceiroID);
            Fill(Utilizadores);
        }
    }
}
