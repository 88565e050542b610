using System;
using System.Collections.Generic;
using QuabeLor.Business.Utilizadores.Grupos;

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

        public void AddGrupo(UtilizadorGrupo grupo)
        {
            throw new NotImplementedException();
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

        public QuabeLor.Business.Config.RedeSIGE.Refeitorios.RefeitorioList Refeitorios
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsValid(QuabeLor.Business.Config.RedeSIGE.Refeitorios.Refeitorio refeitorio)
        {
            throw new NotImplementedException();
        }
    }
}
