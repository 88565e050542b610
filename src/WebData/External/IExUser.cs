/*
 * Contract for external user operations that return Utilizador records: create a user with
 * Processo, BI and card validity, look one up, or act on one by UtilizadorID.
 */
using System;
using QuabeLor.Business.Utilizadores;
using System.Collections.Generic;

namespace WebData.External
{
    interface IExUser
    {
        Utilizador CreateUser(string Nome, string Processo, string BI, DateTime ValidadeCartao);
        /// <summary>
        /// This is the only lookup that returns a list; the BI and Processo lookups return a single
        /// Utilizador.
        /// </summary>
        List<Utilizador> GetByName(string Name);
        Utilizador GetByBI(string Name);
        Utilizador GetByProcesso(string Name);
        Utilizador MakeCard(long UtilizadorID, DateTime Validade);
        Utilizador BlockUser(long UtilizadorID);
        Utilizador SetCardValidity(long UtilizadorID, DateTime Validade);
    }
}
