/*
 * Wraps portal information rows and loads the ones for one location key, ordered by ID.
 */
using System;
using QuabeLor.Data;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.PortalInformacao
{
    /// <summary>
    /// A text shown on the portal at a place (refChaveLocalizacao).
    /// </summary>
    public class PortalInformacao : tblPortalInformacao
    {
        public PortalInformacao()
        {
        }

        public PortalInformacao(Database db)
            : base(db)
        {
        }
    }

    public class PortalInformacaoList : DataList<PortalInformacao>
    {
        public PortalInformacaoList()
        {
        }

        public PortalInformacaoList(Database db)
            : base(db)
        {
        }

        public void SelectByChaveLocalizacao(long chaveLocalizacaoID)
        {
            // The ORDER BY after the filter fixes the order, so repeated loads return the texts in
            // the same ID sequence.
            Select("refChaveLocalizacao = @p0 ORDER BY ID", chaveLocalizacaoID);
        }
    }
}
