using System;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores.Grupos
{
    public enum UtilizadorGrupoTipos
    {
        No = 0,
        Piscina = 1
    }

    public class UtilizadorGrupo : tblUtilizadorGrupo, IMessageReceiver
    {
        public UtilizadorGrupo()
        {
        }

        public UtilizadorGrupo(Database db)
            : base(db)
        {
        }

        public static UtilizadorGrupo GetByID(Database db, long id)
        {
            return Obter<UtilizadorGrupo>(db, id);
        }

        public static UtilizadorGrupo Select(Database db, long id)
        {
            return Obter<UtilizadorGrupo>(db, id);
        }

        /// <summary>
        /// Gives the message to every member of the group.
        /// </summary>
        public bool Enviar(MensagemOrigem mensagem)
        {
            UtilizadorList membros = new UtilizadorList(Database);
            membros.SelectByGrupo(this);
            return mensagem.Entregar(membros.ConvertAll(u => u.ID));
        }
    }

    public class UtilizadorGrupoList : DataList<UtilizadorGrupo>
    {
        public UtilizadorGrupoList()
        {
        }

        public UtilizadorGrupoList(Database db)
            : base(db)
        {
        }

        public void SelectByTipo(UtilizadorGrupoTipos tipo)
        {
            Select("Tipo = @p0", tipo);
        }

        public void SelectByUtilizador(long utilizadorID)
        {
            Select("ID IN (SELECT refUtilizadorGrupo FROM UtilizadorGrupoUtilizador WHERE deleted = 0 AND refUtilizador = @p0)", utilizadorID);
        }

        /// <summary>
        /// The position of the group with this name, -1 when there is none.
        /// </summary>
        public int IndexOf(string nome)
        {
            return FindIndex(g => g.Nome == nome);
        }

        /// <summary>
        /// Inserts the group and returns it; null when it could not be saved.
        /// </summary>
        public static UtilizadorGrupo AddNewGroup(Database db, UtilizadorGrupo grupo)
        {
            grupo.Database = db;
            return grupo.Insert() > 0 ? grupo : null;
        }
    }
}
