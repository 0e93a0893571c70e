/*
 * Builds the application's StyxCache and serves it through the AsyncCacheManager base, which
 * receives the builder plus a lifetime and grace period from settings. BuildCache fills one cache
 * object in a fixed order: lookup resources first, then partners, URL redirections, fragments,
 * hosts, context redirections, droplets, domains and servers. Each factory is handed the partly
 * built cache. Any failure during building is logged and rethrown, so no partial cache is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.dranelio.caching;
using com.dranelio.enums;
using com.dranelio.logging;
using com.dranelio.toolkit;

namespace com.dranelio.charon
{
    public class StyxCacheManager : AsyncCacheManager<StyxCache>
    {
        #region properties

        public static StyxCache Cache {
            // Reads through the SingletonHelper instance of this manager instead of constructing a
            // new one.
            get { return SingletonHelper<StyxCacheManager>.Instance.GetObject(false); }
        }

        public static com.dranelio.enums.Environment Environment {
            // Comes straight from application settings, not from the Environments table loaded
            // into the cache.
            get  { return Properties.Settings.Default.Environment  ; }
        }

        #endregion

        /// <summary>
        /// Passes the builder as a delegate, so the base decides when to build. A setting of 30
        /// minutes gives a 30-minute lifetime, while the grace time is read in seconds.
        /// </summary>
        public StyxCacheManager()
            : base(   BuildCache,
                        TimeSpan.FromMinutes(Properties.Settings.Default.CachedTimeInMinutes),
                        TimeSpan.FromSeconds(Properties.Settings.Default.GraceTimeInSeconds)
                        ) {
        }

        #region static building cache methods

        private static StyxCache BuildCache(){
            try {
                var cache = new StyxCache();

                // Runs before every other factory, so the lookup tables and the Resources map
                // already exist on the cache those factories receive.
                BuildCacheResources(cache);

                var partnerFactory = new PartnerFactory();
                cache.Partners = partnerFactory.Get(cache);

                var urlRedirectionFactory = new UrlRedirectionFactory();
                cache.UrlRedirections = urlRedirectionFactory.Get(cache);

                var fragmentFactory = new FragmentFactory();
                cache.Fragments = fragmentFactory.Get(cache);

                var hostFactory = new HostFactory();
                var hosts = hostFactory.Get(cache);
                foreach (var host in hosts.Values)
                {
                    cache.AddHost(host);
                }
                
                var contextRedirectionFactory = new ContextRedirectionFactory();
                // The return value is discarded, so only changes this factory makes through the
                // cache argument take effect before sorting.
                contextRedirectionFactory.Get(cache);
                cache.SortContextRedirections();

                var dropletFactory = new DropletFactory();
                var droplets = dropletFactory.Get(cache);
                foreach (var droplet in droplets.Values)
                {
                    cache.AddDroplet(droplet);
                }

                var domainFactory = new DomainFactory();
                var domains = domainFactory.Get(cache);
                foreach (var domain in domains.Values)
                {
                    cache.AddDomain(domain);
                }
                // Sorting happens once, after every domain has been added.
                cache.SortDomains();

                var serverFactory = new ServerFactory();
                var servers = serverFactory.Get(cache);
                foreach (var server in servers.Values)
                {
                    cache.AddServer(server);
                }

                return cache;
            }
            catch (Exception ex) { 
                Log.Error("Unable to build StyxCache", ex);
                // A bare rethrow keeps the original stack trace for the caller after logging.
                throw; 
            }
        }

        private static void BuildCacheResources(StyxCache cache){

            var dropletTypeFactory = new DropletTypeFactory();
            var contentTypeFactory = new ContentTypeFactory();
            var   contentSubtypeFactory = new ContentSubtypeFactory();
            var   brandFactory = new BrandFactory();
            var  languageFamilyFactory = new LanguageFamilyFactory();
            var languageFactory = new LanguageFactory();
            var environmentFactory = new EnvironmentFactory();
            var serviceFactory = new ServiceFactory();

            cache.DropletTypes = dropletTypeFactory.Get(cache);
            cache.ContentTypes = contentTypeFactory.Get(cache);
            cache.ContentSubtypes = contentSubtypeFactory.Get(cache);
            cache.Brands = brandFactory.Get(cache);
            cache.LanguageFamilies = languageFamilyFactory.Get(cache);
            cache.Languages = languageFactory.Get(cache);
            cache.Environments = environmentFactory.Get(cache);
            cache.Services = serviceFactory.Get(cache);

            // Maps each category key to a name-to-id table, for example "Brand" to a dictionary of
            // brand names and their ids. ToDictionary throws if two entries in one category share
            // a Name, and BuildCache then fails as a whole.
            Dictionary<string, Dictionary<string, int>> resources = new Dictionary<string, Dictionary<string, int>>();
            resources.Add("DropletType", cache.DropletTypes.ToDictionary(x => x.Value.Name, x => x.Value.Id));
            resources.Add("ContentType", cache.ContentTypes.ToDictionary(x => x.Value.Name, x => x.Value.Id));
            resources.Add("ContentSubtype", cache.ContentSubtypes.ToDictionary(x => x.Value.Name, x => x.Value.Id));
            resources.Add("Brand", cache.Brands.ToDictionary(x => x.Value.Name, x => x.Value.Id));
            resources.Add("LanguageFamily", cache.LanguageFamilies.ToDictionary(x => x.Value.Name, x => x.Value.Id));
            resources.Add("Language", cache.Languages.ToDictionary(x => x.Value.Name, x => x.Value.Id));
            resources.Add("Environment", cache.Environments.ToDictionary(x => x.Value.Name, x => x.Value.Id));
            resources.Add("Services", cache.Services.ToDictionary(x => x.Value.Name, x => x.Value.Id));
            cache.Resources = resources;
        }

        #endregion
    }
}
