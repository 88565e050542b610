/*
 * Holds helpers shared by the controllers: zero-based paging of an in-memory list, and a standard
 * error result for an ID that does not exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core;

namespace WebData.SIGE.PT
{
    public class Controller
    {
        public static List<T> GetPage<T>(List<T> lista, Int32 linePerPage, Int32 page)
        {
            List<T> NewList = new List<T>();
            for (int i = 0; i < linePerPage; i++)
            {
                // With linePerPage 10 and page 2, indexes 20 to 29 are taken. A page past the end
                // returns an empty list.
                int realIndex = i + (page * linePerPage);
                if (realIndex >= lista.Count)
                    return NewList;

                NewList.Add(lista[realIndex]);
            }

            return NewList;
        }


        public static QuabeLor.Core.Result ErrorIDNaoExiste(Int64 ID)
        {
            return QuabeLor.Core.Result.Error("O ID " + ID + " não existe.");
        }

    }
}
