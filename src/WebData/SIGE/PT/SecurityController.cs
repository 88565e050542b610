/*
 * Hands out random request tokens in a shared static list and checks them. Each token expires 15
 * minutes after its last use. Every lookup method finds a user or a third party and then calls
 * GetRequestTokenByID; that method adds a fresh token and starts, once, a timer that prunes old
 * tokens every 30 seconds. ValidateRequestToken accepts a listed token and renews its time. All
 * reads and writes of the list happen under a lock on the list itself.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QuabeLor.Business.Utilizadores;
using WebData.SIGE.PT.DataObjects;

namespace WebData.SIGE.PT
{
    /// <summary>
    /// A token and the time it was last issued or validated.
    /// </summary>
    public class RequestToken
    {
        string _Token;

        DateTime _LastRequest;

        public string Token { get => _Token; set => _Token = value; }
        public DateTime LastRequest { get => _LastRequest; set => _LastRequest = value; }




        public bool IsOld()
        {
            // The age is measured against the local clock; a token last used 16 minutes ago is
            // old, while one used exactly 15 minutes ago is not.
            return (DateTime.Now - LastRequest).TotalMinutes > 15;
        }

        public RequestTokenResponse GetResponse()
        {
            RequestTokenResponse r = new RequestTokenResponse();
            r.Token = Token;
            return r;
        }
    }

    public class SecurityController
    {
        /// <summary>
        /// This object guards only the lazy creation of the cleanup timer.
        /// </summary>
        static object Key = new object();

        /// <summary>
        /// The list of live tokens, shared by all threads; every access locks the list itself.
        /// </summary>
        static List<RequestToken> Tokens = new List<RequestToken>();

        static System.Timers.Timer _CleanUpTime;


        /// <summary>
        /// Creates and starts the timer on the first call only; later calls find it set and do
        /// nothing.
        /// </summary>
        static void EnsureTimer()
        {
            lock (Key)
            {
                if (_CleanUpTime == null)
                {

                    _CleanUpTime = new System.Timers.Timer();
                    // The timer runs every 30 seconds, so a token can stay valid for up to about
                    // half a minute past its 15 minutes before it is removed.
                    _CleanUpTime.Interval = 30000;
                    _CleanUpTime.Elapsed += _CleanUpTime_Elapsed;

                    _CleanUpTime.Start();
                }
            }
        }

        private static void _CleanUpTime_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (Tokens)
            {
                Tokens.RemoveAll(p => p.IsOld());
            }
        }

        /// <summary>
        /// An unknown external ID gives an empty response with no token, rather than null; the
        /// other lookups do the same.
        /// </summary>
        public static RequestTokenResponse GetRequestTokenExternalID(string ExternalID)
        {
            Utilizador ut = Utilizador.GetByExternalID(ExternalID);
            if (ut == null)
                return new RequestTokenResponse();
            return GetRequestTokenByID(ut.ID, ut.Pin);
        }

        public static RequestTokenResponse GetRequestToken(Int64 UtilizadorID)
        {
            Utilizador ut = Utilizador.GetByID(UtilizadorID);
            if (ut == null)
                return new RequestTokenResponse();
            return GetRequestTokenByID(ut.ID, ut.Pin);
        }

        static public RequestTokenResponse GetRequestTokenProcesso(Int64 Processo)
        {
            // The user is looked up by processo number with type 0.
            Utilizador ut = Utilizador.GetByProcessoTipo(Processo, 0);
            if (ut == null)
                return new RequestTokenResponse();
            return GetRequestTokenByID(ut.ID, ut.Pin);
        }

        public static RequestTokenResponse GetRequestTokenTerceiro(Int64 TerceiroID)
        {
            QuabeLor.Business.Terceiros.Terceiro t = QuabeLor.Business.Terceiros.Terceiro.GetByID(TerceiroID);
            if (t == null)
                return new RequestTokenResponse();
            return GetRequestTokenByID(t.ID, t.Pin);
        }


        public static RequestTokenResponse GetRequestTokenByID(Int64 ID, string pin)
        {
            lock (Tokens)
            {
                RequestToken t = new RequestToken();
                t.LastRequest = DateTime.Now;
                using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                {
                    byte[] bytes = new byte[16];
                    rng.GetBytes(bytes);
                    // Sixteen random bytes become 32 lowercase hex characters.
                    t.Token = ToHexString(bytes);
                }
                Tokens.Add(t);
                // Called after the add so the first token ever issued also starts the cleanup
                // timer.
                EnsureTimer();
                return t.GetResponse();
            }
        }

        public static string ToHexString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

        public static bool ValidateRequestToken(string token)
        {
            lock (Tokens)
            {
                // Matching is exact and case-sensitive; a token already pruned by the timer is no
                // longer found and gives false.
                RequestToken rt = Tokens.Find(p => p.Token == token);
                if (rt != null)
                {
                    // A successful check renews the 15 minutes, so a token in steady use never
                    // expires.
                    rt.LastRequest = DateTime.Now;
                    return true;
                }
                return false;
            }
        }
    }
}
