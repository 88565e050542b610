/*
 * Wraps an AcessoPonto as a web item, exposing its ID and Nome through the base Internal object,
 * and opens a door by ID through WSAcessoPonto.
 */
using System.Xml.Serialization;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Data.Sige3;
using SIGE3WebService;
using WebData;

namespace WebData
{
    public class WebPorta : WebBase
    {
        [XmlIgnore]
        public AcessoPonto Internal { get { return (AcessoPonto)base.Internal; } set { base.Internal = value; } }

        /// <summary>
        /// Reading ID or Nome before Internal is set throws NullReferenceException; assigned values
        /// are ignored.
        /// </summary>
        public long ID { get { return Internal.AcessoPontoID; } set { } }
        
        public string Nome { get { return Internal.Nome; } set { } }


        public bool OpenDoor(long pontoid)
        {
            // Looks the door up by the pontoid argument, not this instance's ID; an unknown ID
            // returns false.
            WSAcessoPonto porta = WSAcessoPonto.GetByID(pontoid);
            if(porta == null) return false;
            return porta.OpenDoor("");
        }
    }
}
