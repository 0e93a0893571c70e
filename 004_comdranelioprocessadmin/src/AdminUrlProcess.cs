/*
 * Turns absolute, relative and canonical URLs into ESUriInfo objects through ESUriFactory, and
 * fills in the public and canonical URL forms of an existing one. Every parse path wraps the
 * parsed ESUri, then sets each context item's localized name through GetLocalizedContext before
 * returning. Domain-relative parsing looks up the partner's domain in the Charon cache for the
 * production environment. Each public method logs its arguments and time taken, and logs then
 * rethrows any failure.
 */
using com.dranelio.business.admin;
using System;
using System.Linq;
using System.Diagnostics;
using com.dranelio.logging;
using com.dranelio.url.v6;
using com.dranelio.charon;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
    public class AdminUrlProcess
    {
        #region Public methods

        /// <summary>
        /// Parses an absolute URL and sets a canonical URL of the requested kind; a null or empty
        /// URL returns null, and the finally block still logs the timing line.
        /// </summary>
        public ESUriInfo GetESUriFromUrl(string absoluteUrl, UriKind canonicalUriKind)
        {
            Log.Info("AdminUrlProcess.GetESUriFromUrl(string absoluteUrl {0}, canonicalUriKind {1})", absoluteUrl, canonicalUriKind);
            ESUriInfo esUri = null;
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                if (String.IsNullOrEmpty(absoluteUrl))
                    return null;

                ESUri url = ESUriFactory.CreateESUriFromUrl(absoluteUrl);
                esUri = new ESUriInfo(url);
                GetLocalizedContext(esUri);
                string canonicalUrl = ESUriFactory.CreateCanonicalUrl(url, canonicalUriKind);
                esUri.CanonicalUrl = canonicalUrl;
            }
            catch (Exception ex)
            {
                Log.Error("AdminUrlProcess.GetESUriFromUrl", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminUrlProcess.GetESUriFromUrl - TimeTaken {0}", stopWatch.Elapsed);
            }
            return esUri;
        }

        /// <summary>
        /// Resolves a URL path against a partner's production domain. A null domain falls back to
        /// the absolute overload with the given string as is, and an empty path becomes "/" so the
        /// domain root is parsed.
        /// </summary>
        public ESUriInfo GetESUriFromUrl(string relativeUrl,  DnsDomain domain, UriKind canonicalUriKind)
        {
            Log.Info("AdminUrlProcess.GetESUriFromUrl(string relativeUrl {0}, DnsDomain domain {1}, canonicalUriKind {2})", relativeUrl, domain, canonicalUriKind);
            ESUriInfo esUri = null;
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                if (domain == null)
                    return GetESUriFromUrl(relativeUrl,canonicalUriKind);
                
                if (String.IsNullOrEmpty(relativeUrl))
                    relativeUrl = "/";

                // The production environment is used whatever environment the code runs in.
                Domain charonDomain = StyxCacheManager.Cache.GetDomain(domain.PartnerCode, domain.Language, com.dranelio.enums.Environment.Production);
                ESUri url = ESUriFactory.CreateESUriFromUrl(relativeUrl, charonDomain);
                esUri = new ESUriInfo(url);
                GetLocalizedContext(esUri);
                string canonicalUrl = ESUriFactory.CreateCanonicalUrl(url, canonicalUriKind);
                esUri.CanonicalUrl = canonicalUrl;
            }
            catch (Exception ex)
            {
                Log.Error("AdminUrlProcess.GetESUriFromUrl", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminUrlProcess.GetESUriFromUrl - TimeTaken {0}", stopWatch.Elapsed);
            }
            return esUri;
        }

        /// <summary>
        /// Parses a canonical URL without a domain and fills localized names only; unlike the other
        /// parse paths it sets neither the canonical nor the public URL.
        /// </summary>
        public ESUriInfo GetESUriFromCanonicalUrl(string canonicalUrl)
        {
            Log.Info("AdminUrlProcess.GetESUriFromCanonicalUrl(string canonicalUrl {0})", canonicalUrl);
            ESUriInfo esUri = null;
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                if (String.IsNullOrEmpty(canonicalUrl))
                    return null;

                ESUri url = ESUriFactory.CreateESUriFromCanonicalUrl(canonicalUrl);
                esUri = new ESUriInfo(url);
                GetLocalizedContext(esUri);
            }
            catch (Exception ex)
            {
                Log.Error("AdminUrlProcess.GetESUriFromCanonicalUrl", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminUrlProcess.GetESUriFromCanonicalUrl - TimeTaken {0}", stopWatch.Elapsed);
            }
            return esUri;
        }

        public ESUriInfo GetESUriFromCanonicalUrl(string canonicalUrl, AdminLanguage language, string partnercode)
        {
            Log.Info("AdminUrlProcess.GetESUriFromCanonicalUrl(canonicalUrl {0}, Language {1}, partnercode {2})", canonicalUrl, language, partnercode);
            ESUriInfo esUri = null;
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                if (String.IsNullOrEmpty(canonicalUrl))
                    return null;

                // The domain is looked up before the branch, so it is fetched even when the URL
                // carries its own site parameter; the language enum is cast to the Charon enum by
                // its underlying value.
                Domain charonDomain = StyxCacheManager.Cache.GetDomain(partnercode, (com.dranelio.enums.Language)language, com.dranelio.enums.Environment.Production);
                ESUri url;
                // A canonical URL containing "site=" is parsed on its own; any other is resolved
                // against the partner's domain.
                if (canonicalUrl.Contains("site="))
                {
                     url= ESUriFactory.CreateESUriFromCanonicalUrl(canonicalUrl);
                }
                else
                {
                    url = ESUriFactory.CreateESUriFromCanonicalUrl(canonicalUrl, charonDomain);
                }
                
                esUri = new ESUriInfo(url);
                GetLocalizedContext(esUri);
                // The public URL is always absolute here.
                esUri.PublicUrl = ESUriFactory.CreatePublicUrl(url,UriKind.Absolute);
            }
            catch (Exception ex)
            {
                Log.Error("AdminUrlProcess.GetESUriFromCanonicalUrl", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminUrlProcess.GetESUriFromCanonicalUrl - TimeTaken {0}", stopWatch.Elapsed);
            }
            return esUri;
        }

        /// <summary>
        /// Rebuilds an ESUri from the info and writes both URL forms onto the same instance, which
        /// is also returned; a null input is returned as null. The public URL is always absolute,
        /// while uriKind applies only to the canonical one.
        /// </summary>
        public ESUriInfo FillPublicAndCanonicalUrl(ESUriInfo eSUriInfo, UriKind uriKind)
        {
            Log.Info("AdminUrlProcess.FillPublicAndCanonicalUrl(ESUriInfo {0}, UriKind {1})", eSUriInfo, uriKind);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                if (eSUriInfo != null)
                {
                    ESUri eSUri = eSUriInfo.ToESuri();
                    eSUriInfo.PublicUrl = ESUriFactory.CreatePublicUrl(eSUri, UriKind.Absolute);
                    eSUriInfo.CanonicalUrl = ESUriFactory.CreateCanonicalUrl(eSUri, uriKind);
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminUrlProcess.FillPublicAndCanonicalUrl", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminUrlProcess.FillPublicAndCanonicalUrl - TimeTaken {0}", stopWatch.Elapsed);
            }
            return eSUriInfo;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Changes each context item in place: alias URLs take their name from ESUriFactory, other
        /// types from the entity lookup, and an item whose lookup returns null keeps its current
        /// name.
        /// </summary>
        private void GetLocalizedContext(ESUriInfo uri)
        {
            foreach (IAdminLocalized localized in uri.Context)
            {
                if (localized.DataType == AdminDataType.AliasUrl)
                {
                    localized.LocalizedName = ESUriFactory.GetAliasUrlName(localized.NetsportId);
                }
                else
                {
                    IAdminLocalized adminLocalized = AdminProcessHelper.AdminEntityP.GetAdminEntityLocalized(localized.DataType, localized.NetsportId, localized.Language);
                    if (adminLocalized != null)
                    {
                        localized.LocalizedName = adminLocalized.LocalizedName;
                    }
                }
            }
        }
        #endregion
    }
}
