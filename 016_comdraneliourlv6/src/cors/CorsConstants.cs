/*
 * Holds the HTTP header names used for cross-origin resource sharing: the Origin request header,
 * the Allow and Public header names, and the Access-Control request and response headers. It also
 * holds a suffix string for preflight handling.
 */
namespace com.dranelio.url.v6.cors
{
    internal class CorsConstants
    {
        internal const string Origin = "Origin";
        internal const string Allow = "Allow";
        internal const string Public = "Public";
        internal const string AccessControlAllowOrigin = "Access-Control-Allow-Origin";
        internal const string AccessControlRequestMethod = "Access-Control-Request-Method";
        internal const string AccessControlRequestHeaders = "Access-Control-Request-Headers";
        internal const string AccessControlAllowMethods = "Access-Control-Allow-Methods";
        internal const string AccessControlAllowHeaders = "Access-Control-Allow-Headers";
        internal const string AccessControlExposeHeaders = "Access-Control-Expose-Headers";
        internal const string AccessControlMaxAge = "Access-Control-Max-Age";
        internal const string AccessControlAllowCredentials = "Access-Control-Allow-Credentials";
        /// <summary>
        /// Not a header name; this is a suffix string tied to preflight requests.
        /// </summary>
        internal const string PreflightSuffix = "_preflight_";
    }
}
