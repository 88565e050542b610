/*
 * Two helpers, each bound to one Utilizador, that read its group memberships and its canteens on
 * demand. Nothing is cached: every property read runs a fresh query, so later reads see rows
 * inserted in between, such as a membership added by AddGrupo.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>
    /// The groups a user belongs to.
    /// </summary>
    public class UtilizadorGrupos
    {
        private readonly Utilizador _Utilizador;

        public UtilizadorGrupos(Utilizador utilizador)
        {
            _Utilizador = utilizador;
        }

        public List<UtilizadorGrupo> Lista
        {
            get
            {
                // Built anew on every access, so Count, IndexOfTipo and AddGrupo each run their
                // own query.
                UtilizadorGrupoList lst = new UtilizadorGrupoList(_Utilizador.Database);
                lst.SelectByUtilizador(_Utilizador.ID);
                return lst;
            }
        }

        public int Count
        {
            get { return Lista.Count; }
        }

        public int IndexOfTipo(UtilizadorGrupoTipos tipo)
        {
            return Lista.FindIndex(g => g.Tipo == tipo);
        }

        /// <summary>
        /// Puts the user in the group, once.
        /// </summary>
        public void AddGrupo(UtilizadorGrupo grupo)
        {
            // Comparing by group ID stops a second membership row from being written; a group the
            // user already holds makes the call do nothing.
            if (Lista.Exists(g => g.ID == grupo.ID)) return;
            tblUtilizadorGrupoUtilizador membro = new tblUtilizadorGrupoUtilizador(_Utilizador.Database) { refUtilizador = _Utilizador.ID, refUtilizadorGrupo = grupo.ID };
            // Insert returns -1 on failure and keeps the exception message in ErrorMsg, which is
            // raised here as an exception instead.
            if (membro.Insert() <= 0) throw new InvalidOperationException(membro.ErrorMsg());
        }
    }

    /// <summary>
    /// The canteens a user may eat at.
    /// </summary>
    public class UtilizadorRefeitorios
    {
        private readonly Utilizador _Utilizador;

        public UtilizadorRefeitorios(Utilizador utilizador)
        {
            _Utilizador = utilizador;
        }

        /// <summary>
        /// The user's own canteen first, then the others the user is given, by name.
        /// </summary>
        public QuabeLor.Business.Config.RedeSIGE.Refeitorios.RefeitorioList Refeitorios
        {
            get
            {
                QuabeLor.Business.Config.RedeSIGE.Refeitorios.RefeitorioList lst = new QuabeLor.Business.Config.RedeSIGE.Refeitorios.RefeitorioList(_Utilizador.Database);
                lst.SelectByUtilizador(_Utilizador.ID, _Utilizador.refRefeitorio);
                return lst;
            }
        }

        public bool IsValid(QuabeLor.Business.Config.RedeSIGE.Refeitorios.Refeitorio refeitorio)
        {
            // A null canteen is never valid. Otherwise its ID is checked against a freshly loaded
            // list.
            return refeitorio != null && Refeitorios.Contains(refeitorio.ID);
        }
    }
}
