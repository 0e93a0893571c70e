/*
 * Static helpers that decide whether an origin may use CORS and write the matching headers into a
 * response header collection. IsCorsOriginAuthorized accepts localhost, chrome-extension origins,
 * or domains whose cached record has CORS enabled for http. AddCorsHeaders reads Origin and the
 * preflight request headers, and adds method and header permissions only when the origin headers
 * were written.
 */
namespace com.dranelio.url.v6.cors
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ServiceModel.Dispatcher;
    using System.Xml.Schema;

    using com.dranelio.charon;
    using com.dranelio.enums;
    using com.dranelio.toolkit;

    public static class CorsUtils
    {
        #region Methods
        public static bool IsCorsOriginAuthorized(string origin)
        {
            if (IsLocalhost(origin))
                return true;

            Uri uri;
            if (Uri.TryCreate(origin, UriKind.Absolute, out uri))
            {
                if (uri.Scheme == "chrome-extension")
                    return true;

                if (IsLocalhost(uri))
                    return true;

                // Any other absolute origin is accepted only if the domain cache returns a record
                // with CORS enabled; the check always asks about Protocol.http, even for https
                // origins.
                Domain currentDomain = StyxCacheManager.Cache.GetDomain(uri);
                return currentDomain != null && currentDomain.HasCorsEnabled(Protocol.http);
            }
            
            // A non-absolute string that is not localhost is refused.
            return false;
        }

        public static bool IsLocalhost(Uri uri)
        {
            return IsLocalhost(uri.Host);
        }

        public static bool IsLocalhost(string host)
        {
            // The comparison ignores case, and the "localhost:" prefix accepts any port suffix.
            return host != null
                && (host.Equals("localhost", StringComparison.InvariantCultureIgnoreCase)
                    || host.StartsWith("localhost:", StringComparison.InvariantCultureIgnoreCase));
        }

        public static string GetVaryHeaderValue()
        {
            // Produces "Origin,Access-Control-Request-Headers,Access-Control-Request-Method".
            return string.Join(",", new String[]{ "Origin", "Access-Control-Request-Headers", "Access-Control-Request-Method" });
        }

        public static bool AddCorsOriginHeaders(NameValueCollection globalResponseHeaders, string origin)
        {
            bool addCorsHeaders = false;

            if (origin != null && IsCorsOriginAuthorized(origin))
            {
                // The request's own origin is echoed rather than "*", which CORS forbids together
                // with Allow-Credentials "true"; Max-Age 3600 lets browsers cache the preflight
                // for one hour.
                globalResponseHeaders.Add("Access-Control-Allow-Origin", origin);
                globalResponseHeaders.Add("Access-Control-Allow-Credentials", "true");
                globalResponseHeaders.Add("Access-Control-Max-Age", "3600");
                addCorsHeaders = true;
            }

            return addCorsHeaders;
        }

        public static void AddCorsHeaders(
            NameValueCollection globalRequestHeaders,
            NameValueCollection globalResponseHeaders,
            List<string> allowedHttpMethods,
            List<string> exposedHeaders = null)
        {
            var origin = globalRequestHeaders["Origin"];
            var requestMethod = globalRequestHeaders["Access-Control-Request-Method"];
            var requestHeaders = globalRequestHeaders["Access-Control-Request-Headers"];

            var addCorsHeaders = AddCorsOriginHeaders(globalResponseHeaders, origin);

            if (addCorsHeaders == true)
            {
                if (exposedHeaders != null)
                    globalResponseHeaders.Add("Access-Control-Expose-Headers", string.Join(",", exposedHeaders));

                // Allowed methods are written only when the requested method is in the list.
                // OPTIONS is appended to a copy, so the caller's list is unchanged; for example,
                // [GET, POST] with a POST request gives "GET,POST,OPTIONS".
                if (requestMethod != null && allowedHttpMethods.Contains(requestMethod))
                {
                    List<String> httpMethods = new List<string>(allowedHttpMethods);
                    httpMethods.Add("OPTIONS");

                    var allowedMethds = string.Join(",", httpMethods);
                    globalResponseHeaders.Add("Access-Control-Allow-Methods", allowedMethds);
                    globalResponseHeaders.Add("Public", allowedMethds);
                    globalResponseHeaders.Add("Allow", allowedMethds);
                }

                // Whatever headers the browser asked for are echoed back unchanged as allowed.
                if (requestHeaders != null)
                    globalResponseHeaders.Add("Access-Control-Allow-Headers", requestHeaders);
            }
        }
        #endregion
    }
}
