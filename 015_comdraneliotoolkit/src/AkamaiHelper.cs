/*
 * Helpers for requests served through Akamai. They set, test and expire a flag cookie whose value
 * is the text of a boolean, and work out the client address. All cookie methods read the incoming
 * request's cookies and write the result to the current response, so they need a live HttpContext.
 * The public SetDynCookie overloads turn their arguments into an optional expiry date and call the
 * private core.
 */
using System;
using System.Web;
using System.Web.Caching;
using com.dranelio.logging;

namespace com.dranelio.toolkit
{
    /// <summary>
    /// Class containing helpers about Akamai
    /// </summary>
    public static class AkamaiHelper
    {
        //Real Ip HttpHeader
        private const string HTTP_XFF_HEADER_VALUE_SEPARATOR = @", ";

        /// <summary>
        /// Only a request whose source address equals this value may supply the client address
        /// through the "ip" query string parameter in GetRealIp.
        /// </summary>
        internal const string DRANELIO_IP = "203.0.113.251";

        #region Cookies

        /// <summary>
        /// When the request has no such cookie, a new one with value "True" is added; with no
        /// expiry date it stays a session cookie. When the cookie exists, it is updated in place: a
        /// null expiry becomes DateTime.MinValue on the update path.
        /// </summary>
        private static void SetDynCookie(string cookiename, String domain, DateTime? expirationDate)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies.Get(cookiename);
            // Not found - create it, else update it
            if(cookie == null)
            {
                // Create
                cookie = new HttpCookie(cookiename, true.ToString());
                if(expirationDate.HasValue)
                    cookie.Expires = expirationDate.Value;
                
                if(!string.IsNullOrEmpty(domain))
                    cookie.Domain = domain;
                HttpContext.Current.Response.Cookies.Add(cookie);
            }
            else
            {
                // Update
                cookie.Expires = expirationDate ?? DateTime.MinValue; 
                if(!string.IsNullOrEmpty(domain))
                    cookie.Domain = domain;
                cookie.Value = true.ToString();
                // Set replaces any response cookie of the same name, so calling this twice in one
                // request writes a single cookie.
                HttpContext.Current.Response.Cookies.Set(cookie);
            }
        }

        public static bool CheckDynCookie(string cookiename)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies.Get(cookiename);
            // Passes only for the value "True" that SetDynCookie writes; the "False" that
            // DeleteDynCookie writes fails the check.
            return cookie != null && cookie.Value.Equals(true.ToString());			
        }

        public static void DeleteDynCookie(string cookiename, string domain)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies.Get(cookiename);
            // Only a cookie the browser sent is expired; an absent cookie is left untouched.
            if(cookie != null)
            {
                // An expiry a year in the past makes the browser drop the cookie, and the "False"
                // value keeps CheckDynCookie negative until it does.
                cookie.Expires = DateTime.Now.AddYears(-1);
                cookie.Value = false.ToString();
                if(!string.IsNullOrEmpty(domain))
                    cookie.Domain = domain;

                HttpContext.Current.Response.Cookies.Set(cookie);
            }
        }

        public static void DeleteDynCookie(string cookiename)
        {
            DeleteDynCookie(cookiename, null);
        }

        //Retrieves the real ip from the header
        public static string GetRealIp()
        {
            // Sources are tried in order: the trusted query string value, then True-Client-IP,
            // then X-Forwarded-For. The result is an empty string when none is present.
            string returnIp = string.Empty;
            var headers = HttpContext.Current.Request.Headers;
            QueryStringCollection qs = new QueryStringCollection(HttpContext.Current.Request.Url.Query);

            if (!string.IsNullOrEmpty(qs["ip"]) && HttpContext.Current.Request.UserHostAddress == DRANELIO_IP)
            {
                returnIp = qs["ip"];
                Log.Debug("Received Real Ip from querystring: {0}", returnIp);

            }else if (!string.IsNullOrEmpty(headers["True-Client-IP"]))
            {
                returnIp = headers["True-Client-IP"].Replace(HTTP_XFF_HEADER_VALUE_SEPARATOR, ",").Split(',')[0];
                Log.Debug("True-Client-IP: {0} Real Ip: {1}",headers["True-Client-IP"],returnIp);
                
            }else if (!string.IsNullOrEmpty(headers["X-Forwarded-For"]))
            {
                returnIp = headers["X-Forwarded-For"].Replace(HTTP_XFF_HEADER_VALUE_SEPARATOR, ",").Split(',')[0];
                Log.Debug("X-Forwarded-For: " + headers["X-Forwarded-For"] + " Real Ip: " + returnIp);
            }

            return returnIp;
        }

        public static void SetDynCookie(string cookiename)
        {
            SetDynCookie(cookiename, null, null);
        }

        public static void SetDynCookie(string cookiename, string domain)
        {
            SetDynCookie(cookiename, domain, null);
        }

        public static void SetDynCookie(string cookiename, string domain, TimeSpan duration)
        {
            // The duration is added to the local current time, so a negative span gives an expiry
            // in the past.
            SetDynCookie(cookiename, domain, DateTime.Now.Add(duration));
        }

        public static void SetDynCookie(string cookiename, string domain, DateTime expirationDate)
        {
            DateTime? expiration = null;
            // DateTime.MinValue means "no expiry", so it is passed on as null and the core writes
            // a session cookie.
            if(expirationDate > DateTime.MinValue)
                expiration = expirationDate;

            SetDynCookie(cookiename, domain, expiration);
        }

        #endregion
    }
}
