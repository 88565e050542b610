using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Licences
{
    public static class Licenca
    {
        /// <summary>
        /// The licensed system's ID: only ever what the settings table holds.
        /// </summary>
        public static string SYSID
        {
            get { return Sige3AppBase.Database.GetParametro<string>("Licenca.SYSID"); }
        }
    }
}
