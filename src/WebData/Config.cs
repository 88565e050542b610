/*
 * Builds a diagnostic text about the current database connection: the current entity's ID and
 * connection string, the AppDomain's friendly name and the global connection string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using QuabeLor.Sige3.Business;
using WebData.Bases;

namespace WebData
{
    /// <summary>
    /// Descrição resumida de Config
    /// </summary>
    public class Config : WebBase
    {
        public string GetConnectionString()
        {
            // Each part after the first starts with a line feed followed by a carriage return.
            return "EID:" + Sige3AppBase.Database.EntidadeActual.ID +
                   "\n\rEACS:" + Sige3AppBase.Database.EntidadeActual.GetConnectionString() +
                   "\n\rAppDomainID =" + AppDomain.CurrentDomain.FriendlyName +
                   "\n\rConnection:" + Sige3AppBase.Database.ConnectionString;
        }
    }
}
