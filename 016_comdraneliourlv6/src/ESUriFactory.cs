using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Text;
using com.dranelio.enums;
using com.dranelio.charon;
using com.dranelio.logging;
using com.dranelio.toolkit;
using Environment = com.dranelio.enums.Environment;

namespace com.dranelio.url.v6
{
    /// <summary>
    /// Url decoder
    /// (Return a series of Fragments)
    /// </summary>
    public static class ESUriFactory
    {
        private const string PATH_SEPARATOR = "/";

        #region CreateESUriFromUrl

        /// <summary>
        /// Creates an ESUri object from a public url (absolute)
        /// </summary>
        /// <param name="publicUrl">The absolute url to decode</param>
        /// <param name="useHomeDefaultFragment">Whether default HomePage alias must be used or not. If false, SportPage alias will be used instead</param>
        /// <returns>A new ESUri object</returns>
        /// <exception cref="ArgumentException">publicUrl is not absolute, nor a well formatted public URI.</exception>
        public static ESUri CreateESUriFromUrl(string publicUrl, bool useHomeDefaultFragment = false)
        {
            ESUri esUri = null;
            Domain domain = null;
            Uri uri;
            if (Uri.TryCreate(publicUrl, UriKind.Absolute, out uri))
            {
                domain = StyxCacheManager.Cache.GetDomain(uri);
                if (domain == null)
                {
                    // Hosts with no known domain are not parsed. The URL is kept verbatim as an
                    // external link.
                    esUri = new ESUri { UrlType = UrlType.External, PublicUrl = publicUrl };
                }
                else
                {
                    // PathAndQuery keeps the query, so the relative overload can split it off.
                    esUri = CreateESUriFromUrl(uri.PathAndQuery, domain, useHomeDefaultFragment);
                }
            }
            else
            {
                throw new ArgumentException("Unable to define language from a misformed/non absolute url.");
            }

            return esUri;
        }

        /// <summary>
        /// Creates an ESUri object from a public relative url and a targetted domain
        /// </summary>
        /// <param name="publicRelativeUrl">The relative url to decode</param>
        /// <param name="domain">The targeted domain</param>
        /// <param name="useHomeDefaultFragment">Whether default HomePage alias must be used or not. If false, SportPage alias will be used instead</param>
        /// <returns>A new ESUri object</returns> 
        /// <exception cref="ArgumentException">
        ///     If given url is null or empty, or if given is not relative.
        ///     If given url is relative but is not a well formatted public URI.
        /// </exception>
        /// <exception cref="ArgumentNullException">If given domain is null.</exception>
        ///  <exception cref="ArgumentOutOfRangeException">If given domain partnerCode or language are not found in centralized list</exception>
        public static ESUri CreateESUriFromUrl(string publicRelativeUrl, Domain domain, bool useHomeDefaultFragment = false)
        {
            if (domain == null)
            {
                throw new ArgumentNullException("domain", "Unable to create EsUri, given a relative url and no domain");
            }

            ESUri esUri = new ESUri { UrlType = UrlType.Internal, Domain = domain };
            // PublicUrl is set before any validation, so an empty relative URL returns an internal
            // ESUri with only the host URL and no page data.
            esUri.PublicUrl = string.Format("{0}://{1}{2}", esUri.Domain.GetProtocol(Protocol.none), esUri.Domain.GetHostName(Protocol.none), publicRelativeUrl);

            // The empty string returns early because the EndsWith and LastIndexOf checks below
            // would reject it as misformed.
            if (string.IsNullOrEmpty(publicRelativeUrl))
                return esUri;

            // trim and fill queryString
            BuildEsUriHelpers.FillQueryStringData(esUri, ref publicRelativeUrl);

            // Create fragments according to the relative or absolute uri
            bool urlEndsWithSlash = publicRelativeUrl.EndsWith(PATH_SEPARATOR, StringComparison.OrdinalIgnoreCase);
            // The last dot must come after the last slash, so "/a.b/c/" counts as slash-terminated
            // and not as having an extension. With no dot at all both indexes compare -1 against a
            // slash index of at least -1, so the test is false.
            bool urlEndsWithExtension = publicRelativeUrl.LastIndexOf('.') > publicRelativeUrl.LastIndexOf('/');
            // Relative URLs must end with either a slash or a page extension. Anything else is
            // rejected before fragment parsing, so "/foot" throws while "/foot/" and "/foot.shtml"
            // go through.
            if (!urlEndsWithSlash && !urlEndsWithExtension)
            {
                throw new ArgumentException("Unable to create EsUri, given a misformed url. Url must have either a trailing slash or an extension", "publicRelativeUrl");
            }

            // The domain was checked for null above, so this always splits as relative, on
            // slashes, with empty segments dropped. "/foot/ligue_cmp12/" gives ["foot",
            // "ligue_cmp12"].
            esUri.UnknownFragments = BuildEsUriHelpers.BuildFragments(publicRelativeUrl, domain != null ? UriKind.Relative : UriKind.Absolute);


            // Extract page infos
            var success = BuildEsUriHelpers.FillPageNameInfo(esUri, urlEndsWithSlash);

            // decode Fragments
            Grammar.Instance.Decode(esUri);

            // Add content fragments to context
            BuildEsUriHelpers.FillUriContextWithContentFragments(esUri);

            // Update ESUri with page name fragments
            if (success)
            {
                // No need for the default page name if the sever gives us a page name
                BuildEsUriHelpers.UpdateContextWithPageNameFragments(esUri);
            }
            else
            {
                // we are at the root of a site, let's find out what's the default page name
                string defaultPageName = GetDefaultPageName(esUri.Domain, publicRelativeUrl, UriKind.Relative, useHomeDefaultFragment);
                // Only reached when the URL ends with a slash or has no dotted last fragment. The
                // default depends on how many slashes the path has.
                BuildEsUriHelpers.SetDefaultPageName(esUri, defaultPageName);
            }

            return esUri;
        }

        /// <summary>
        /// Creates an ESUri object from a canonical url (absolute)
        /// </summary>
        /// <param name="canonicalUrl">The absolute canonial url to decode</param>
        /// <returns>A new ESUri object</returns>
        /// <exception cref="ArgumentException">publicUrl is not absolute, nor a well formatted public URI.</exception>
        public static ESUri CreateESUriFromCanonicalUrl(string canonicalUrl)
        {
            return CreateESUriFromCanonicalUrl(canonicalUrl, null);
        }

        /// <summary>
        /// Creates an ESUri object from a canonical url and a domain
        /// </summary>
        /// <param name="canonicalUrl">The canonical url to decode</param>
        /// <param name="domain">The domain</param>
        /// <returns>A new ESUri object</returns>
        /// <exception cref="ArgumentException">publicUrl is not absolute, nor a well formatted public URI.</exception>
        public static ESUri CreateESUriFromCanonicalUrl(string canonicalUrl, Domain domain)
        {
            ESUri esUri = new ESUri();

            // Only the first '?' splits the path from the query. Anything after a second '?' is
            // dropped because only elements 0 and 1 are read.
            string[] canonicalElements = canonicalUrl.Split(new char[] { '?' });

            int extensionSeparatorIndex = canonicalElements[0].LastIndexOf('.');

            // The index must be above 0, so a leading dot such as ".htaccess" is treated as a page
            // name with no extension.
            if (extensionSeparatorIndex > 0)
            {
                esUri.PageName = canonicalElements[0].Substring(0, extensionSeparatorIndex);
                esUri.Extension = canonicalElements[0].Substring(extensionSeparatorIndex);

                // handle old aspx
                if (esUri.Extension == ".aspx")
                {
                    esUri.Extension = ".shtml";
                }
            }
            else
            {
                esUri.PageName = canonicalElements[0];
                esUri.Extension = string.Empty;
            }

            if (domain != null)
                esUri.Domain = domain;

            if (canonicalElements.Length > 1)
            {
                QueryStringCollection collection = new QueryStringCollection(canonicalElements[1]);

                // The language from the query is only a fallback. A resolved domain with a
                // language overrides it below.
                Language language = GetLanguageId(collection);

                // Domain resolution order is: explicit domain, then dropletid, then site plus
                // langueid. The later lookups run only when the earlier ones find nothing.
                if (esUri.Domain == null)
                {
                    esUri.Domain = GetDomainFromDropletId(collection);

                    if (esUri.Domain == null)
                    {
                        string partnerCode = GetPartnerCode(collection);

                        esUri.Domain = StyxCacheManager.Cache.GetDomain(partnerCode, language, Environment.NotSet);

                        if (esUri.Domain == null)
                            Log.Warn("Domain not found partnerCode={0}, languageId={1}", partnerCode, language);
                    }

                }

                if (esUri.Domain != null)
                {
                    if (esUri.Domain.Language.HasValue)
                    {
                        language = esUri.Domain.Language.Value;
                    }
                }

                // These routing keys are removed so they do not end up as context references or in
                // the leftover query string.
                collection.Remove("site");
                collection.Remove("langueid");
                collection.Remove("dropletid");

                foreach (string key in collection.Keys)
                {
                    StringLan stringLan = StringLan.Create(key, language);
                    EntitySymbol symbol = null;
                    if (EntitySymbolFactory.QueryKeys.TryGetValue(stringLan, out symbol))
                    {
                        // int.Parse throws on a non-numeric value for a known entity key. Unknown
                        // keys go to QueryString unchanged.
                        esUri.Context.Add(new EntityContextReference(symbol.DataType, int.Parse(collection.Get(key))));
                    }
                    else
                    // query elements that does not fit in es_uri links model
                    {
                        esUri.QueryString.Add(key, collection.Get(key));
                    }
                }
            }

            return esUri;
        }

        /// <summary>
        /// Gets the language id from the given query string.
        /// Variations on "langueid" key are not case sensitive.
        /// </summary>
        /// <param name="querystring">The provided query string.</param>
        /// <returns>An Dranelio Language. Returns Language.NotSet if no key is found</returns>
        private static Language GetLanguageId(QueryStringCollection querystring)
        {
            Language result = Language.NotSet;
            string id = querystring["langueid"];
            if (id != null)
            {
                int langId = 0;
                // A non-numeric langueid leaves the result at Language.NotSet. A numeric one is
                // cast without a range check.
                if (Int32.TryParse(id, out langId))
                {
                    result = (Language)langId;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets a domain from the given query string.
        /// Variations on "dropletid" key are not case sensitive.
        /// </summary>
        /// <param name="querystring">The provided query string.</param>
        /// <returns>An dranelio domain. Returns null if no key is found</returns>
        private static Domain GetDomainFromDropletId(QueryStringCollection querystring)
        {
            Domain domain = null;
            String globalDomainId = querystring["dropletid"];
            if (globalDomainId != null)
            {
                int dropletId = -1;
                // A dropletid that does not parse as an int leaves the domain null, so the caller
                // falls back to the partner code.
                if (Int32.TryParse(globalDomainId, out dropletId))
                {
                    domain = StyxCacheManager.Cache.GetDomain(dropletId);
                    if (domain == null)
                        Log.Warn("Domain not found dropletid={0}", dropletId);
                }
            }
            return domain;
        }

        /// <summary>
        /// Gets the partner code from the given query string.
        /// Variations on "site" key are not case sensitive.
        /// </summary>
        /// <param name="querystring">The provided query string.</param>
        /// <returns>The partner code. Returns String.Empty if no key is found</returns>
        private static string GetPartnerCode(QueryStringCollection querystring)
        {
            String partnerCode = querystring["site"];
            if (partnerCode == null)
            {
                // A missing site key gives an empty partner code, which is then used for the cache
                // lookup.
                partnerCode = String.Empty;
            }
            return partnerCode;
        }
        #endregion

        #region CreateESUri

        /// <summary>
        /// This method create a ESUri instance from a DataRow.
        /// </summary>
        /// <param name="row">DataRow that contain all link informations.</param>
        /// <returns>An instance of ESUri representing the row.</returns>
        public static ESUri CreateESUri(DataRow row)
        {
            return CreateESUri(row, null);
        }

        /// <summary>
        /// This method create a ESUri instance from a DataRow.
        /// </summary>
        /// <param name="row">DataRow that contain all link informations.</param>
        /// <param name="dnsDomain">Current DnsMap instance if known</param>
        /// <returns>An instance of ESUri representing the row.</returns>
        public static ESUri CreateESUri(DataRow row, Domain dnsDomain)
        {
            string LNK_TYPE_CH;
            string LNK_URL_CH = string.Empty;
            try
            {
                LNK_TYPE_CH = (string)row["LNK_TYPE_CH"];

                if (row["LNK_URL_CH"] != DBNull.Value)
                {
                    LNK_URL_CH = (string)row["LNK_URL_CH"];
                }

                // If the current link is not internal
                // AND if the content doesn't come from the current website
                if (dnsDomain == null && String.IsNullOrEmpty(LNK_URL_CH))
                {
                    return null;
                }

            }
            catch (Exception)
            {
                Log.Error("DataRow must contains LNK_TYPE_CH and LNK_URL_CH columns");
                // The error is logged and then rethrown, so a missing column or a wrong cell type
                // still reaches the caller.
                throw;
            }

            return CreateESUri(LNK_TYPE_CH, LNK_URL_CH, dnsDomain);
        }
        
        /// <summary>
        /// This method create a ESUri instance from a string.
        /// </summary>
        /// <param name="urlType">Link type.</param>
        /// <param name="url">Link url.</param>
        /// <param name="dnsDomain">Current DnsMap instance if known</param>
        /// <returns>An instance of ESUri representing the link.</returns>
        public static ESUri CreateESUri(string urlType, string url, Domain dnsDomain = null)
        {
            ESUri result = null;

            // If the current link is not internal
            // AND if the content doesn't come from the current website
            if (dnsDomain == null && String.IsNullOrEmpty(url))
                return null;

            // External links are parsed as absolute public URLs. Both other branches treat the
            // string as a canonical URL.
            if (urlType.Equals("external", StringComparison.OrdinalIgnoreCase))
            {
                result = CreateESUriFromUrl(url);
            }
            else if (url.Contains("site=") && url.Contains("langueid="))
            {
                //canonical
                result = CreateESUriFromCanonicalUrl(url);
            }
            else
            {
                result = CreateESUriFromCanonicalUrl(url, dnsDomain);
                // With no current domain, any domain resolved from the query is discarded, so the
                // link stays unbound.
                if (dnsDomain == null) result.Domain = null;
            }

            return result;
        }

        /// <summary>
        /// This method create a ESUri instance.
        /// </summary>
        /// <param name="pageFragment">Public url fragment.</param>
        /// <param name="context">Public url context.</param>
        /// <param name="partnerCode">Partner code.</param>
        /// <param name="language">Language.</param>
        /// <returns>An instance of ESUri representing the row.</returns>
        public static ESUri CreateESUri(string pageFragment, Context context, string partnerCode, Language language, string query)
        {
            return CreateESUri(pageFragment, context, partnerCode, language, query, Environment.NotSet);
        }

        /// <summary>
        /// This method create a ESUri instance.
        /// </summary>
        /// <param name="pageFragment">Public url fragment.</param>
        /// <param name="context">Public url context.</param>
        /// <param name="partnerCode">Partner code.</param>
        /// <param name="language">Language.</param>
        /// <param name="env">Targeted environment.</param>
        /// <returns>An instance of ESUri representing the row.</returns>
        public static ESUri CreateESUri(string pageFragment, Context context, string partnerCode, Language language, string query, Environment env)
        {
            var domain = StyxCacheManager.Cache.GetDomain(partnerCode, language, env);
            if (domain == null)
                Log.Warn("Unable to find a domain for parcode=" + partnerCode + ", language=" + language + ", env=" + env);
            return CreateESUri(pageFragment, context, domain, query);
        }

        /// <summary>
        /// This method create a ESUri instance.
        /// </summary>
        /// <param name="pageFragment">Public url fragment.</param>
        /// <param name="context">Public url context.</param>
        /// <param name="dropletId">Droplet Id.</param>
        /// <returns>An instance of ESUri representing the row.</returns>
        public static ESUri CreateESUri(string pageFragment, Context context, int dropletId, string query)
        {
            Domain domain = StyxCacheManager.Cache.GetDomain(dropletId);
            if (domain == null)
                Log.Warn("Unable to find a domain for dropletId=" + dropletId);
            return CreateESUri(pageFragment, context, domain, query);
        }

        /// <summary>
        /// This method create a ESUri instance.
        /// </summary>
        /// <param name="pageFragment">Public url fragment.</param>
        /// <param name="context">Public url context.</param>
        /// <param name="domain">Domain.</param>
        /// <returns>An instance of ESUri representing the row.</returns>
        public static ESUri CreateESUri(string pageFragment, Context context, Domain domain, string query)
        {
            ESUri result = new ESUri();

            result.Domain = domain;

            if (!String.IsNullOrEmpty(pageFragment))
            {
                int extensionSeparatorIndex = pageFragment.LastIndexOf('.');
                if (extensionSeparatorIndex > 0)
                {
                    result.PageName = pageFragment.Substring(0, extensionSeparatorIndex);
                    result.Extension = pageFragment.Substring(extensionSeparatorIndex);
                }
                else
                {
                    result.PageName = pageFragment;
                    result.Extension = String.Empty;
                }
            }

            // The query is added even when it is null or empty. Its handling is left to
            // QueryStringCollection.Add.
            result.QueryString.Add(query);

            if (context != null)
            {
                foreach (var contextReference in context)
                {
                    result.Context.Add(contextReference);
                }
            }

            return result;
        }
        #endregion


        #region To{Public|Canonical}Url

        /// <summary>
        /// Creates an absolute uri from an ESUri object.
        /// </summary>
        /// <param name="eSUri">The ESUri object</param>
        /// <param name="uriKind">After EngineV6, only Absolute is accepted.</param>
        /// <returns>An absolute URI. String.Empty if eSUri is marked UrlType.External</returns>
        /// <exception cref="ArgumentException">eSUri is marked as internal but domain property is invalid.</exception>
        public static string CreatePublicUrl(ESUri eSUri, UriKind uriKind)
        {
            return CreatePublicUrl(eSUri, uriKind, false, false);
        } 

        /// <summary>
        /// Creates an absolute uri from an ESUri object.
        /// </summary>
        /// <param name="eSUri">The ESUri object</param>
        /// <param name="uriKind">After EngineV6, only Absolute is accepted.</param>
        /// <param name="forceReCompute">If true, the uri will be recomputed even if it already exists.</param>
        /// <returns>An absolute URI. String.Empty if eSUri is marked UrlType.External</returns>
        /// <exception cref="ArgumentException">eSUri is marked as internal but domain property is invalid.</exception>
        public static string CreatePublicUrl(ESUri eSUri, UriKind uriKind, bool forceReCompute, bool useHomeDefaultFragment = false)
        {
            string result = String.Empty;

            // External urls do not need to be re-computed
            if (eSUri.UrlType == UrlType.External)
            {
                result = eSUri.PublicUrl;
            }
            else
            {                                
                // A cached PublicUrl is reused unless a recompute is forced. The relative form is
                // derived from the cached absolute URL.
                if (!string.IsNullOrEmpty(eSUri.PublicUrl) && !forceReCompute)
                {
                    switch (uriKind)
                    {
                        case UriKind.Absolute:
                            result = eSUri.PublicUrl;
                            break;
                        case UriKind.Relative:
                            var absoluteUri = new Uri(eSUri.PublicUrl, UriKind.Absolute);
                            result = absoluteUri.PathAndQuery;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("uriKind", uriKind, "The UriKind provided must be either Relative or Absolute but not RelativeOrAbsolute");
                    }
                }
                else
                {
                    if (eSUri.Domain == null)
                    {
                        throw new ArgumentException("The EsUri provided is marked internal and its domain is invalid");
                    }

                    StringBuilder url = new StringBuilder();
                    Context context = new Context();
                    if (eSUri.Context != null)
                    {
                        foreach (IContextReference contextReference in eSUri.Context)
                        {
                            // We add by deep copy
                            context.Add(new EntityContextReference(contextReference));
                        }

                        // Convert contentFragments
                        foreach (var fragment in EsUriTranslatorHelper.UriToContentFragments(eSUri))
                        {
                            url.Append(fragment.TheOneAndOnlyFragment);
                            if (fragment.AdditionalInfos != null)
                            {
                                // To rebuild context
                                context.AdditionnalInfos.AddRange(fragment.AdditionalInfos);
                            }
                        }
                    }

                    // change host according to context
                    string host = ManageHostName(eSUri, context);
                    // A context redirection to another host forces an absolute URL, since a
                    // relative one would resolve against the wrong host.
                    if (!string.Equals(host, eSUri.Domain.GetHostName(Protocol.none)))
                    {
                        uriKind = UriKind.Absolute;
                    }

                    // prepare protocol and host if needed
                    string protocolAndHost = string.Format("{0}://{1}", eSUri.Domain.GetProtocol(Protocol.none), host);
                    if (uriKind == UriKind.Absolute)
                    {
                        url.Insert(0, protocolAndHost);
                    }

                    // Add traling slash before page name
                    url.Append(PATH_SEPARATOR);

                    // Manage Default Page Alias
                    string defaultPageName = GetDefaultPageName(eSUri.Domain, url.ToString(), uriKind, useHomeDefaultFragment);
                    string givenPageName = (eSUri.PageName == null ? string.Empty : eSUri.PageName) + (eSUri.Extension == null ? string.Empty : eSUri.Extension);
                    bool appendPageName = true;
                    // A missing page name, or one equal to the default, is left out of the URL
                    // unless context references still need a page name to attach to.
                    if (string.IsNullOrEmpty(eSUri.PageName) || givenPageName.Length == 0 || string.Equals(givenPageName, defaultPageName, StringComparison.OrdinalIgnoreCase))
                    {
                        // No need to add default page name if there is no context
                        if (eSUri.Context != null && eSUri.Context.Count > 0)
                        {
                            // This assumes the default page name contains a dot. LastIndexOf would
                            // return -1 and Substring would throw otherwise.
                            eSUri.PageName = defaultPageName.Substring(0, defaultPageName.LastIndexOf('.'));
                            eSUri.Extension = defaultPageName.Substring(defaultPageName.LastIndexOf('.'));
                        }
                        else
                        {
                            appendPageName = false;
                        }
                    }

                    if (appendPageName)
                    {
                        // Add PageName
                        string pageName = eSUri.PageName;
                        url.Append(pageName);

                        // Add Context
                        foreach (IContextReference reference in eSUri.Context)
                        {
                            // The context here is what remains after content fragments were
                            // removed, so only page-key references are encoded into the page name.
                            // Domain.Language must have a value.
                            EntitySymbol symbol = EntitySymbolFactory.PageKeys[new TypeLan(reference.Type, eSUri.Domain.Language.Value)];
                            if (symbol != null)
                                url.Append(symbol.FragmentPattern.Replace(PatternHelper.ID_PATTERN, reference.Id.ToString()));
                        }

                        if (eSUri.Extension != null)
                        {
                            url.Append(eSUri.Extension);
                        }
                    }

                    // Add query string
                    if (eSUri.QueryString != null)
                    {
                        url.Append(eSUri.QueryString);
                    }

                    // save context
                    eSUri.Context = context;

                    // assign result
                    result = url.ToString();
                    if (uriKind == UriKind.Absolute)
                    {
                        eSUri.PublicUrl = result;
                    }
                    else
                    {
                        // PublicUrl is always stored as absolute, even when a relative result is
                        // returned.
                        eSUri.PublicUrl = protocolAndHost + result;
                    }
                }
            }

            return result; 
        }
      
        /// <summary>
        /// Creates an absolute or relative canonical URI from an ESUri instance supposedly initialized.
        /// If uriKind is set to UriKind.Relative, Language and Country are used to fill Domain property. So Language and Country MUST be initialized properly.
        /// </summary>
        /// <param name="eSUri">The ESUri object initialized</param>
        /// <param name="uriKind">An Relative or Absolute URI</param>
        /// <returns>The canonical URI</returns>
        public static string CreateCanonicalUrl(ESUri eSUri, UriKind uriKind)
        {
            System.Text.StringBuilder url = new System.Text.StringBuilder(eSUri.PageName);
            // ".shtml" is written back as ".aspx" for legacy canonical form, the inverse of the
            // reading side.
            if (eSUri.Extension == ".shtml")
            {
                // Handle retro compatibility with aspx
                url.Append(".aspx");
            }
            else
            {
                url.Append(eSUri.Extension);
            }

            string separator = "?";

            // Add remaining Query String
            if (eSUri.QueryString != null && eSUri.QueryString.Count > 0)
            {
                url.Append(eSUri.QueryString);
                separator = "&";
            }

            // RelativeOrAbsolute is rejected only after the page name and query were built. No URL
            // is returned for it.
            if (uriKind == UriKind.RelativeOrAbsolute)
            {
                throw new ArgumentException("UriKind.RelativeOrAbsolute value is not allowed.");
            }
            else
            {
                if (uriKind == UriKind.Absolute && eSUri.Domain != null)
                {
                    // The site and langueid keys are written only for absolute URLs with a domain,
                    // so relative canonical URLs rely on the reader supplying a domain.
                    url.AppendFormat("{0}site={1}", separator, eSUri.Domain.Partner.Code);
                    separator = "&";
                    url.AppendFormat("{0}langueid={1}", separator, ((int)(eSUri.Domain.Language.Value)).ToString());
                }
            }

            // Add Content
            if (eSUri.Context != null)
            {
                foreach (IContextReference reference in eSUri.Context)
                {
                    // Canonical query names are looked up language-neutrally so canonical URLs are
                    // the same across sites.
                    EntitySymbol symbol = EntitySymbolFactory.PageKeys[new TypeLan(reference.Type, Language.NotSet)];
                    url.AppendFormat("{0}{1}={2}", separator, symbol.QueryName, reference.Id);
                    separator = "&";
                }
            }

            return url.ToString();
        }

        #endregion

        #region ClearPageInfoIfDefaultPageName (removes default_alias from current url)

        /// <summary>
        /// Clear the given ESUri object if its pageName corresponds to the default page name, depending on the given public url.
        /// </summary>
        /// <param name="absoluteUrl">The public absolute url, to validate the pageName from the esUri against</param>
        /// <param name="decodedESUri">The ESUri object to clean</param>
        /// <param name="useHomeDefaultFragment">Whether default HomePage alias must be used or not. If false, SportPage alias will be used instead</param>
        public static void ClearPageInfoIfDefaultPageName(string absoluteUrl, ESUri decodedESUri, bool useHomeDefaultFragment = false)
        {
            string defaultPageName = GetDefaultPageName(decodedESUri.Domain, absoluteUrl, UriKind.Absolute, useHomeDefaultFragment);
            string currentPageName = decodedESUri.PageName + decodedESUri.Extension;
            if (string.Equals(defaultPageName, currentPageName, StringComparison.OrdinalIgnoreCase))
            {
                decodedESUri.PageName = string.Empty;
                decodedESUri.Extension = string.Empty;
            }
        }

        /// <summary>
        /// Removes the default pageName from the given url, depending on the given domain
        /// </summary>
        /// <param name="absoluteUrl">The given public absolute url</param>
        /// <param name="domain">The reference domain, in order to determine the default pageName</param>
        /// <returns>A public absolute url, without the default page name</returns>
        public static string ClearPageInfoIfDefaultPageName(string absoluteUrl, Domain domain, bool useHomeDefaultFragment = false)
        {
            string result = absoluteUrl;
            string defaultPageName = GetDefaultPageName(domain, absoluteUrl, UriKind.Absolute, useHomeDefaultFragment);
            // Replace removes every occurrence of the default name, not just the one after the
            // slash that was matched.
            if (absoluteUrl.Contains(PATH_SEPARATOR + defaultPageName))
            {
                result = absoluteUrl.Replace(defaultPageName, string.Empty); ;
            }
            return result;
        }

        /// <summary>
        /// Gets the default page name for the given domain
        /// </summary>
        /// <param name="domain">the given Domain. Sets default page to HomePage alias by default</param>
        /// <param name="url">The url, to match the number of fragments</param>
        /// <param name="urikind">The urikind, to decrease 2 to relative dept if needed</param>
        /// <returns>the default page name</returns>
        public static string GetDefaultPageName(Domain domain, string url, UriKind urikind, bool useHomeDefaultFragment = false)
        {
            // The fallback is "sport.shtml" when no domain is given and no home default is asked
            // for.
            var defaultPageName = "sport.shtml";
            if (useHomeDefaultFragment)
            {
                defaultPageName = "home.shtml";
            }
            else if (domain != null)
            {
                int dept = 0;
                if (urikind == UriKind.Absolute)
                {
                    dept = -2;
                }

                for (int i = 0; i < url.Length; i++)
                {
                    if (url[i] == PATH_SEPARATOR[0])
                        dept++;
                }

                defaultPageName = domain.GetFragmentName(dept - 1, Protocol.none);
            }
            else
            {
                // This branch only runs when the domain is null, so the logged host name is always
                // empty.
                Log.Error("Domain is empty or not found in config file. Domain : {0}", domain == null ? string.Empty : domain.GetHostName(Protocol.none));
            }
            return defaultPageName;
        }

        #endregion

        #region Url Redirection

        private static string ManageHostName(ESUri eSUri, Context context)
        {
            if (eSUri != null)
            {
                // The domain is dereferenced without a check. Callers ensure it is non-null first.
                string result = eSUri.Domain.GetHostName(Protocol.none);

                // manage redirection on host name
                if (eSUri.Domain.GetContextRedirections(Protocol.none).Count > 0)
                {
                    // The match runs against the rebuilt full context, not against eSUri.Context,
                    // which has been reduced by translation at this point.
                    ContextRedirection redirection = eSUri.Match(context);
                    if (redirection != null)
                    {
                        // if we found a correct context redirection
                        result = redirection.Host.HostName;
                    }
                }
                return result;
            }

            return null;
        }

        #endregion

        #region GetEntityName
        public static string GetEntityName(Language language, TypeNu type, int id)
        {
            Fragment fragment = FragmentFactory.Get(language, type, id);

            if (fragment == null)
                return string.Empty;

            return fragment.Name;
        }
        #endregion

        #region GetAliasUrlName
        public static string GetAliasUrlName(int id)
        {
            return GetEntityName(Language.NotSet, TypeNu.AliasUrl, id);
        }
        #endregion

        /// <summary>
        /// This matches a fragment that ends with one or more "_key123" pairs, for example
        /// "psg_tea45_cmp12".
        /// </summary>
        internal static readonly Regex isValidFragmentRegex =
            new Regex(
                    @"
				                ^					# Must be the beginning of the fragment
				                .*					# Everything
				                (?:					# Non-capturing group
					                _               # An underscore
					                [a-zA-Z]+		# Letters : key of the fragment
					                [\d]+			# Numbers : id of the fragment
				                )					# End of the non-capturing group
				                +					# we can have several pair key/id
				                $					# Must be the end of the fragment
				                ", RegexOptions.Compiled
                            | RegexOptions.Singleline
                            | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// This captures each "_key" plus its numeric id. "_tea45" gives fragkey "tea" and id "45".
        /// </summary>
        internal static readonly Regex pageFragmentRegex =
            new Regex(
                @"
				_                   # Un underscore
				(?<fragkey>         # Début de la récupération de la clé de fragment
				[a-zA-Z]+           # Des lettres : la clé de fragment
				)                   # fin de la récupération de la clé de fragment
				(?<id>              # Début de la récupération de l'id
				[\d]+               # l'identifiant : une suite non nulle de chiffres
				)                   # fin de la récupération de l'id
				", RegexOptions.Compiled
                            | RegexOptions.Singleline
                            | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// fragments de content avec des _content qui contiennent des datatype string.
        /// </summary>
        internal static readonly Regex stringContextRegex =
            new Regex(
                @"
				_(?<fragkey>(brd|ocv|ifc|val))(?<id>.+)
				", RegexOptions.Compiled
                            | RegexOptions.Singleline
                            | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// types de contexts qui sont des strings.
        /// </summary>
        internal static readonly List<TypeNu> stringContextTypes = new List<TypeNu>() { TypeNu.SeasonPeriod, TypeNu.ValueSortBy, TypeNu.IdentifierChannel, TypeNu.BroadcastChannel };

        /// <summary>
        /// This internal static class is used to hide internal helpers used while building an ESUri object 
        /// </summary>
        private static class BuildEsUriHelpers
        {
            private static bool DecodeContextFragment(ESUri uri, string contentFragment, bool isStringType)
            {
                // The string regex accepts any id text, so it must run only where string keys are
                // expected. Numeric parsing uses the stricter pattern.
                Match match = (isStringType ? stringContextRegex : pageFragmentRegex).Match(contentFragment);
                if (match.Success)
                {
                    StringLan stringLan = StringLan.Create(match.Groups["fragkey"].Value, uri.Domain.Language.Value);
                    EntitySymbol entitySymbol = null;
                    if (EntitySymbolFactory.ContentKeys.TryGetValue(stringLan, out entitySymbol))
                    {
                        int id = 0;

                        // Numeric ids that overflow an int fail TryParse, so the fragment is left
                        // undecoded.
                        if (!isStringType)
                            if (!Int32.TryParse(match.Groups["id"].Value, out id))
                            {
                                return false;
                            }

                        string idstring = isStringType ? match.Groups["id"].Value : string.Empty;

                        uri.Context.Add(new EntityContextReference
                        {
                            Type = entitySymbol.DataType,
                            Id = id,
                            IdString = idstring
                        });

                        return true;
                    }
                }
                return false;
            }

            internal static void FillUriContextWithContentFragments(ESUri uri)
            {
                if (uri.UnknownFragments == null || uri.UnknownFragments.Length <= 0)
                    return;

                for (int i = 0; i < uri.UnknownFragments.Length; i++)
                {
                    string contentFragment = uri.UnknownFragments[i];
                    if (string.IsNullOrEmpty(contentFragment) || !contentFragment.Contains("_"))
                        continue;


                    // The string-type pass runs over all fragments first. Fragments it decodes are
                    // nulled so the numeric pass skips them.
                    if (DecodeContextFragment(uri, contentFragment, true))
                    {
                        uri.UnknownFragments[i] = null;
                    }
                }


                for (int i = 0; i < uri.UnknownFragments.Length; i++)
                {
                    string contentFragment = uri.UnknownFragments[i];
                    if (string.IsNullOrEmpty(contentFragment))
                        continue;

                    // The numeric pass stops at the first non-empty fragment that is not key/id
                    // shaped. Content fragments after that one are never decoded.
                    if (!contentFragment.Contains("_") || !isValidFragmentRegex.IsMatch(contentFragment))
                        break;

                    if (DecodeContextFragment(uri, contentFragment, false))
                    {
                        uri.UnknownFragments[i] = null;
                    }
                }
            }

            internal static void UpdateContextWithPageNameFragments(ESUri esUri)
            {
                // Only page names made of key/id pairs are parsed. For example, "news_cmp12" adds
                // context 12 and leaves "news".
                if (!esUri.PageName.Contains("_") || !isValidFragmentRegex.IsMatch(esUri.PageName))
                    return;

                foreach (Match match in pageFragmentRegex.Matches(esUri.PageName))
                {
                    if (match.Success)
                    {
                        string key = match.Groups["fragkey"].Value;
                        int id = 0;
                        EntitySymbol entitySymbol = null;
                        StringLan stringLan = StringLan.Create(key, esUri.Domain.Language.Value);
                        if (EntitySymbolFactory.PageKeysByNGram.TryGetValue(stringLan, out entitySymbol))
                        {
                            if (Int32.TryParse(match.Groups["id"].Value, out id))
                            {
                                IContextReference ctxRef = new EntityContextReference(entitySymbol.DataType, id);
                                esUri.Context.Add(ctxRef);
                                // The matched "_key123" text is removed from the page name.
                                // Unknown keys stay in the name.
                                esUri.PageName = esUri.PageName.Replace(match.Value, string.Empty);
                            }
                        }
                    }
                }
            }

            internal static void FillQueryStringData(ESUri esUri, ref string url)
            {
                // Get query string if exists
                string[] queryElements = url.Split(new char[] { '?' });
                if (queryElements.Length > 1)
                {
                    // Only the text between the first and second '?' becomes the query. The path
                    // keeps only the part before the first '?'.
                    esUri.QueryString = new QueryStringCollection(queryElements[1]);
                    url = queryElements[0];
                }
            }

            internal static string[] BuildFragments(string url, UriKind uriKind)
            {
                string[] result = null;
                if (uriKind == UriKind.Relative)
                {
                    result = url.Split(PATH_SEPARATOR.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    Uri uri = new Uri(url, UriKind.Absolute);
                    var segments = uri.Segments;
                    List<string> builtsegments = new List<string>(segments.Length);
                    for (int i = 0; i < segments.Length; i++)
                    {
                        string itemValue = segments[i];
                        if (itemValue.EndsWith(PATH_SEPARATOR, StringComparison.OrdinalIgnoreCase))
                        {
                            itemValue = itemValue.Remove(itemValue.Length - 1);
                        }
                        if (itemValue.Length > 0)
                            builtsegments.Add(itemValue);
                    }
                    result = builtsegments.ToArray();
                }

                return result;
            }

            // Returns whether a pageName has been found
            internal static bool FillPageNameInfo(ESUri esUri, bool urlEndsWithSlash)
            {
                bool result = false;
                if (esUri.UnknownFragments != null && esUri.UnknownFragments.Length > 0
                    && !urlEndsWithSlash)
                {
                    // Only the last path fragment can be a page. A dot in an earlier segment is
                    // not treated as a page name.
                    string pageInfo = esUri.UnknownFragments[esUri.UnknownFragments.Length - 1];
                    if (!string.IsNullOrEmpty(pageInfo) && pageInfo.Contains("."))
                    {
                        int extensionSeparatorIndex = pageInfo.LastIndexOf('.');
                        esUri.PageName = pageInfo.Substring(0, extensionSeparatorIndex);
                        esUri.Extension = pageInfo.Substring(extensionSeparatorIndex);

                        // Remove this last fragment from the rest
                        esUri.UnknownFragments[esUri.UnknownFragments.Length - 1] = null;

                        result = true;
                    }
                }
                return result;
            }

            internal static void SetDefaultPageName(ESUri esUri, string defaultPagename)
            {
                if (!string.IsNullOrEmpty(defaultPagename) && defaultPagename.Contains("."))
                {
                    int extensionSeparatorIndex = defaultPagename.LastIndexOf('.');
                    esUri.PageName = defaultPagename.Substring(0, extensionSeparatorIndex);
                    esUri.Extension = defaultPagename.Substring(extensionSeparatorIndex);
                }
                else
                {
                    // alias de root nows "sport"
                    esUri.PageName = "sport";
                    esUri.Extension = ".shtml";
                }
            }
        }

        /// <summary>
        /// This internal static class is used to hide internal helpers used while re-building an absolute url from a ESUri object 
        /// </summary>
        private static class EsUriTranslatorHelper
        {
            internal static List<Fragment> UriToContentFragments(ESUri esUri)
            {
                List<Fragment> fragments = Grammar.Instance.Translate(esUri);
                // The translator output is reversed before content fragments are appended, so the
                // grammar fragments lead the URL.
                fragments.Reverse();

                FillContentFragments(esUri, fragments);

                return fragments;
            }

            // This function replaces content context fragments by the corresponding lan_value_ch from database
            private static void FillContentFragments(ESUri esUri, List<Fragment> fragments)
            {
                if (esUri.Context.Count == 0)
                    return;

                TypeLan typeLan = new TypeLan() { Language = esUri.Domain.Language.Value };
                EntitySymbol symbol = null;


                // Removal is deferred and done from the end, so indexes stay valid during the
                // loop.
                bool[] mustBeRemoved = new bool[esUri.Context.Count];

                for (int i = 0; i < esUri.Context.Count; i++)
                {
                    IContextReference reference = esUri.Context[i];
                    typeLan.DataType = reference.Type;

                    symbol = EntitySymbolFactory.PageKeys[typeLan];

                    if (ESUriFactory.stringContextTypes.Contains(reference.Type))
                    {
                        // String-typed contexts become fragments directly from IdString, with no
                        // lookup.
                        fragments.Add(new Fragment(symbol, reference.Type, reference.IdString, esUri.Domain.Language.Value));
                        mustBeRemoved[i] = true;

                        continue;
                    }
                    else
                    {
                        // Get name of Id type entity
                        if (symbol.FragmentType == KeyType.ContentKey)
                        {
                            Fragment fragment = FragmentFactory.Get(esUri.Domain.Language.Value, reference.Type, reference.Id);
                            if (fragment == null)
                            {
                                Log.Error("Unable to get Fragment from database for Type {0} and Id {1}", reference.Type, reference.Id);
                                // Entities with no name stay in the context and are then encoded
                                // into the page name instead.
                                continue;
                            }
                            fragments.Add(fragment);
                            mustBeRemoved[i] = true;
                        }
                    }                    
                }

                for (int i = mustBeRemoved.Length - 1; i >= 0; i--)
                {
                    if (mustBeRemoved[i])
                    {
                        esUri.Context.RemoveAt(i);
                    }
                }
            }
        }
    }
}
