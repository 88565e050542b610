/*
 * Decides whether a login attempt should be refused, based on counts of recent failed attempts per
 * card number and per IP address kept by the database's PropertiesProvider. Both methods return a
 * new WebRegistaLogin carrying OK, the attempts left in Tentativas and, when set, a block end time
 * in Datelimite. Blocked checks and failed logins are recorded through
 * AcessoPortalInvalido.Registar.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Web;
using WebData.Bases;

namespace WebData
{
    public class WebRegistaLogin : WebBase

    {
        private bool _OK;

        public bool OK
        {
            get { return _OK; }
            set { _OK = value; }
        }


        private DateTime _Datelimite;

        public DateTime Datelimite
        {
            get { return _Datelimite; }
            set { _Datelimite = value; }
        }   

        
        private int _Tentativas;

        public int Tentativas
        {
            get { return _Tentativas; }
            set { _Tentativas = value; }
        }

        
        
        public WebRegistaLogin()
        {
        }

        public WebRegistaLogin CheckLoginBloqueado(string ip,string cardnumber,string Pass)
        {
           int res=0;
           
               WebRegistaLogin r=new WebRegistaLogin();
           
            //ver se cartao tem 3 ou mais tentativas nos ultimos 15 minutos
            object Result = Sige3AppBase.Database.PropertiesProvider.GetIPCardBloqueado15(cardnumber) ;
            // The provider result is unboxed as int, so it must be a boxed int or null. With fewer
            // than 3 card failures, res becomes the attempts left; for example, 1 failure gives 2,
            // and a null count leaves res at 0.
            if(Result==null || (int)Result<3 )
            {
            if (Result!=null)  res = 3-(int)Result;
            
            //ver se este ip tem 25 ou mais tentativas nos ultimos 60 minutos
            Result = Sige3AppBase.Database.PropertiesProvider.GetIPCardBloqueado60(ip);
                // Under both limits the method returns early without registering anything.
                if (Result == null || (int)Result < 25)
                    return new WebRegistaLogin { Tentativas = res, OK = true };
            
            r.OK = false;
            // The card is below its limit but the IP has 25 or more failures, so the block lasts 4
            // hours.
            r.Datelimite = Sige3AppBase.Now.AddHours(4);
                }
                else
                {
                //ver se este ip tem 25 ou mais tentativas nos ultimos 60 minutos
                Result = Sige3AppBase.Database.PropertiesProvider.GetIPCardBloqueado60(ip);
                // The card has 3 or more failures: the block lasts 15 minutes if the IP is under
                // 25, otherwise 4 hours.
                if (Result == null || (int)Result < 25)
                {
                    r.OK = false;
                    r.Datelimite = Sige3AppBase.Now.AddMinutes(15);
                }
                else
                {
                    r.OK = false;
                    r.Datelimite = Sige3AppBase.Now.AddHours(4);
                }
            }
               
                
            // Only blocked outcomes reach this call, which records the IP, the card and the block
            // end.
            AcessoPortalInvalido.Registar(ip, cardnumber, string.Empty,r.Datelimite);
                return r;
            
        }

        
        public WebRegistaLogin RegistarErroLogin(string ip, string cardnumber, string Pass)
        {
            int res = 0;
            
                WebRegistaLogin r = new WebRegistaLogin();
            
            //ver se cartao tem 3 ou mais tentativas nos ultimos 15 minutos
            object Result = Sige3AppBase.Database.PropertiesProvider.GetIPCardBloqueado15(cardnumber);
            if (Result == null || (int)Result < 3)
            {
                if (Result != null) res = 3 - (int)Result;
            }


            // res is 0 when the card count is null or already 3 or more. In that case the attempt
            // is registered with an end time 15 minutes ahead and Datelimite is set; otherwise it
            // is registered with the current time and Datelimite keeps its default.
            if (res == 0)
            {
                AcessoPortalInvalido.Registar(ip, cardnumber, string.Empty, Sige3AppBase.Now.AddMinutes(15));
                r.Datelimite=Sige3AppBase.Now.AddMinutes(15);
            }
            else 
                AcessoPortalInvalido.Registar(ip, cardnumber, string.Empty, Sige3AppBase.Now);

                r.Tentativas = res;            
                // OK is true whatever the counts, so this method reports attempts left rather than
                // a refusal.
                r.OK = true;
                return r;           


        }


    }


}
