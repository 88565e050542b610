// Stand-in for the door controller (a device) that the SIGE3 access web service drives. It
// cannot be reached from here: opening a door is recorded in the doors.log file of the log folder
// and answered as done, for every access point that the database holds.
using QuabeLor.Applications;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Data;
using QuabeLor.Sige3.Business;

namespace SIGE3WebService
{
    public class WSAcessoPonto
    {
        private readonly AcessoPonto _Ponto;

        private WSAcessoPonto(AcessoPonto ponto)
        {
            _Ponto = ponto;
        }

        /// <summary>
        /// The controller of an access point, null when there is no such point.
        /// </summary>
        public static WSAcessoPonto GetByID(long pontoID)
        {
            AcessoPonto ponto = DataObject.Obter<AcessoPonto>(Sige3AppBase.Database, pontoID);
            return ponto == null ? null : new WSAcessoPonto(ponto);
        }

        public bool OpenDoor(string motivo)
        {
            MioApplicationBase.LogCustomInFile("doors", "OpenDoor; " + _Ponto.ID + "; " + _Ponto.Nome + "; " + _Ponto.Endereco + "; " + motivo);
            return true;
        }
    }
}
