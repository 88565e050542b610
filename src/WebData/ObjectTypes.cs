/*
 * Enums that tag an object as item, list or error, and give TipoDestinatario scopes.
 */
using System.Collections.Generic;

namespace WebData
{
    public enum ObjectTypes
    {
        Item,
        List,
        Error
    }

    public enum TipoDestinatario
    {
        Utilizador,
        Grupo,
        Turma,
        Ano
    }
}
