/*
 * Keeps an in-memory index of servers, hosts, droplets, domains, partners and lookup tables, and
 * resolves from it which domain or droplet serves a request. Loading code fills it through
 * AddServer, AddHost, AddDroplet and AddDomain, then calls SortDomains and
 * SortContextRedirections. Each Add call writes the same object into several dictionaries keyed by
 * id, by composite key or by host. The public getters only read these dictionaries.
 * GetAssociatedDomain falls back step by step: first the exact key, then English with the default
 * language family, then a key with no language or family. Every lookup that passes
 * Environment.NotSet uses the configured default environment instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.dranelio.enums;
using com.dranelio.logging;
using Environment = com.dranelio.enums.Environment;

namespace com.dranelio.charon
{
    /// <summary>
    /// Class holding Styx's informations : servers, hosts, websites and partners.
    /// </summary>
    public class StyxCache
    {
        #region Attributes
        /// <summary>
        /// Two-level map of string keys to integers; GetResources hands callers a rebuilt copy of
        /// both levels so the cached maps are not exposed.
        /// </summary>
        internal Dictionary<String, Dictionary<String, int>> Resources { get; set; }

        internal Dictionary<int, NamedDictionarizable> DropletTypes { get; set; }
        internal Dictionary<int, NamedDictionarizable> ContentTypes { get; set; }
        internal Dictionary<int, NamedDictionarizable> ContentSubtypes { get; set; }
        internal Dictionary<int, NamedDictionarizable> Brands { get; set; }
        internal Dictionary<int, NamedDictionarizable> LanguageFamilies { get; set; }
        internal Dictionary<int, NamedDictionarizable> Languages { get; set; }
        internal Dictionary<int, NamedDictionarizable> Environments { get; set; }
        internal Dictionary<int, Service> Services { get; set; }
        private Dictionary<int, Partner> _partners;
        /// <summary>
        /// Assigning Partners also rebuilds PartnersByCode, so code-based lookups in GetDroplet
        /// always match the current partner set; the setter needs a non-null dictionary.
        /// </summary>
        internal Dictionary<int, Partner> Partners
        {
            get { return _partners; }
            set
            {
                _partners = value;
                // Partner codes must be unique, because Dictionary.Add throws ArgumentException on
                // a repeated code and leaves the index partly built.
                PartnersByCode = new Dictionary<String, Partner>(_partners.Count);
                foreach (var partner in _partners.Values)
                {
                    PartnersByCode.Add(partner.Code, partner);
                }
            }
        }
        internal Dictionary<String, Partner> PartnersByCode { get; set; }
        internal Dictionary<int, UrlRedirection> UrlRedirections { get; set; }
        /// <summary>
        /// Fragments are strings that will replace placeholders in webserver directives (nginx : $1, $2, ..., apache : [domain/2], [domain/3] ...)
        /// </summary>
        internal Dictionary<int, Fragment> Fragments { get; set; }
        internal Dictionary<int, Server> Servers { get; set; }
        internal Dictionary<int, Host> Hosts { get; set; }
        internal Dictionary<int, Droplet> Droplets { get; set; }

        /// <summary>
        /// Keyed by protocol plus hostname; GetHost builds the same HostKey shape, so the key from
        /// Host.GetKey has to agree with it for lookups to hit.
        /// </summary>
        internal Dictionary<HostKey, Host> HostsPerKey { get; set; }
        /// <summary>
        /// Holds one entry per host of each website domain, so a domain reachable on several
        /// protocols or hostnames appears several times here.
        /// </summary>
        internal Dictionary<HostKey, Domain> WebsitesDomainsPerHost { get; set; }
        /// <summary>
        /// Only production website domains flagged for menus go here, and they are in insertion
        /// order until SortDomains runs.
        /// </summary>
        internal List<Domain> WebsitesDomainsForMenus { get; set; }
        /// <summary>
        /// Several droplets can share one key, which lets GetDroplet spread URLs across them by
        /// hash or pick the one marked Default.
        /// </summary>
        internal Dictionary<DropletKey, List<Droplet>> DropletsPerKey { get; set; }

        /// <summary>
        /// This will give the corresponding Domain for a specific combination of Partner, Language and Environment Properties
        /// </summary>
        internal Dictionary<PartnerKey, Droplet> DropletsPerPartnerKey { get; set; }

        /// <summary>
        /// Servers grouped by service id and environment, filled from each server's own Services
        /// list in AddServer.
        /// </summary>
        internal Dictionary<ServiceKey, List<Server>> ServersPerServiceKey { get; set; }
        #endregion

        /// <summary>
        /// Only the indexes filled by the Add methods are created here; the lookup tables such as
        /// Resources, Fragments, Partners and Services stay null until their setters are assigned,
        /// so their getters fail before then.
        /// </summary>
        internal StyxCache()
        {
            Hosts = new Dictionary<int, Host>();
            Droplets = new Dictionary<int, Droplet>();
            Servers = new Dictionary<int, Server>();
            HostsPerKey = new Dictionary<HostKey, Host>();
            WebsitesDomainsPerHost = new Dictionary<HostKey, Domain>();
            WebsitesDomainsForMenus = new List<Domain>();
            DropletsPerKey = new Dictionary<DropletKey, List<Droplet>>();
            DropletsPerPartnerKey = new Dictionary<PartnerKey, Droplet>();
            ServersPerServiceKey = new Dictionary<ServiceKey, List<Server>>();
        }

        #region Public methods

        #region Load from DB

        /// <summary>
        /// A repeated server id is logged and ignored, so the first server loaded with that id is
        /// the one that stays and gets indexed by service.
        /// </summary>
        internal void AddServer(Server server)
        {
            if (Servers.ContainsKey(server.Id))
            {
                Log.Error("Server id {0} has already been added in the Servers list : ", server.Id);
                return;
            }
            Servers.Add(server.Id, server);
            // The key pairs each service with the server's environment, so one server is listed
            // under every service it runs, and only for its own environment.
            server.Services.ForEach(service =>
            {
                ServiceKey serviceKey = new ServiceKey(service.Id, server.Environment);
                List<Server> servers;
                if (!ServersPerServiceKey.TryGetValue(serviceKey, out servers))
                {
                    servers = new List<Server>();
                    ServersPerServiceKey.Add(serviceKey, servers);
                }
                servers.Add(server);
            });
        }

        /// <summary>
        /// A repeated id is rejected before any indexing. A repeated HostKey is only logged after
        /// the host is already stored in Hosts, so that host stays reachable by id but not by
        /// GetHost.
        /// </summary>
        internal void AddHost(Host host)
        {
            if (Hosts.ContainsKey(host.Id))
            {
                Log.Error("Host id {0} has already been added in the Hosts list : ", host.Id);
                return;
            }
            Hosts.Add(host.Id, host);
            HostKey key = host.GetKey();
            if (HostsPerKey.ContainsKey(key))
            {
                Log.Error("Host key {0} has already been added in the HostsHostsPerKey list : ", key);
                return;
            }
            HostsPerKey.Add(key, host);
        }

        /// <summary>
        /// Indexes a droplet by id, by DropletKey (list), and by partner key when it has one.
        /// Domains also come through here via AddDomain.
        /// </summary>
        internal void AddDroplet(Droplet droplet)
        {
            if (Droplets.ContainsKey(droplet.Id))
            {
                Log.Error("Droplet id {0} has already been added in the Droplets list : ", droplet.Id);
                return;
            }
            Droplets.Add(droplet.Id, droplet);
            DropletKey key = droplet.GetKey();
            List<Droplet> list;
            // Creates the list on first use, so every key present in DropletsPerKey has at least
            // one droplet.
            if (!DropletsPerKey.TryGetValue(key, out list))
            {
                list = new List<Droplet>();
                DropletsPerKey.Add(key, list);
            }
            list.Add(droplet);

            // Only droplets with a language, a language family and a partner can be found by
            // partner code. A second droplet with the same PartnerKey makes Dictionary.Add throw.
            if (droplet.Language != null
                && droplet.LanguageFamily != null
                && droplet.Partner != null)
            {
                PartnerKey partnerKey = new PartnerKey(droplet);
                DropletsPerPartnerKey.Add(partnerKey, droplet);
            }
        }

        internal void AddDomain(Domain domain)
        {
            // The domain is registered as a droplet first, so it is in Droplets and DropletsPerKey
            // whatever its type; only website domains get the host and menu indexes below.
            AddDroplet(domain);
            if (domain.Type == DropletType.Website)
            {
                // Each protocol entry maps to a host, and every host's key points back to this
                // domain, which is how GetDomain(hostname, protocol) finds it.
                foreach (KeyValuePair<Protocol, Host> pair in domain._hosts)
                {
                    HostKey key = pair.Value.GetKey();
                    if (WebsitesDomainsPerHost.ContainsKey(key))
                    {
                        Log.Error("Domain id {0} has already been added in the DomainsPerHost list : ", domain.Id);
                        // Returning here leaves the remaining hosts of this domain unindexed and
                        // skips the menu check.
                        return;
                    }
                    WebsitesDomainsPerHost.Add(key, domain);
                }
                if (domain.UsedInMenus && domain.Environment == Environment.Production)
                {
                    WebsitesDomainsForMenus.Add(domain);
                }
            }
        }

        /// <summary>
        /// Reorders the menu list by relative hostname. Because it replaces the list, domains added
        /// after this call are appended unsorted.
        /// </summary>
        internal void SortDomains()
        {
            WebsitesDomainsForMenus = WebsitesDomainsForMenus.OrderBy(domain => domain.GetHostName(Protocol.Relative)).ToList();
        }

        /// <summary>
        /// Asks every loaded host to sort its own context redirections; hosts rejected as
        /// duplicates by id are not reached.
        /// </summary>
        internal void SortContextRedirections()
        {
            foreach (KeyValuePair<int, Host> pair in Hosts)
            {
                pair.Value.SortContextRedirections();
            }
        }

        #endregion

        /// <summary>
        /// A null hostname returns null without a lookup; an unknown hostname/protocol pair also
        /// gives null.
        /// </summary>
        public Host GetHost(String hostname, Protocol protocol)
        {
            Host host = null;
            if (hostname != null)
                HostsPerKey.TryGetValue(new HostKey(protocol, hostname), out host);
            return host;
        }

        /// <summary>
        /// Since a domain is stored once per host, grouping by Id keeps one instance per domain.
        /// Each result is a new Domain built from the cached one.
        /// </summary>
        public List<Domain> GetAllWebsiteDomains()
        {
            return WebsitesDomainsPerHost
                .Select(kvp => new Domain(kvp.Value))
                .GroupBy(domain => domain.Id)
                .Select(group => group.First())
                .ToList<Domain>();
        }

        public List<Domain> GetWebsiteDomainsForMenus()
        {
            return WebsitesDomainsForMenus
                .Select(domain => new Domain(domain))
                .ToList<Domain>();
        }

        /// <summary>
        /// An unknown host yields an empty list rather than null, so callers can iterate the result
        /// directly.
        /// </summary>
        public List<UrlRedirection> GetDomainUrlRedirection(String hostname, Protocol protocol)
        {
            Host host = GetHost(hostname, protocol);
            if (host == null)
                return new List<UrlRedirection>();
            return host.UrlRedirections
                .Select(redirect => new UrlRedirection(redirect))
                .ToList<UrlRedirection>();
        }

        /// <summary>
        /// Returns null for an unknown host; otherwise the host decides which fragment name applies
        /// to the given level.
        /// </summary>
        public String GetDomainFragment(String hostname, Protocol protocol, int level)
        {
            Host host = GetHost(hostname, protocol);
            if (host == null)
                return null;
            return host.GetFragmentName(level);
        }

        /// <summary>
        /// Only website domains are indexed by host, so other droplet types are never returned
        /// here.
        /// </summary>
        public Domain GetDomain(String hostname, Protocol protocol)
        {
            Domain domain = null;
            if (hostname != null)
                WebsitesDomainsPerHost.TryGetValue(new HostKey(protocol, hostname), out domain);
            return domain;
        }

        public Domain GetDomain(Uri uri)
        {
            if (uri == null)
                return null;
            // Any scheme other than https, for example ftp, is treated as http when building the
            // lookup key.
            Protocol protocol = string.Equals(uri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase) ? Protocol.https : Protocol.http;
            return GetDomain(uri.Host, protocol);
        }

        public Droplet GetDroplet(int dropletId)
        {
            Droplet droplet;
            Droplets.TryGetValue(dropletId, out droplet);
            return droplet;
        }

        /// <summary>
        /// Returns null both when the id is unknown and when the droplet with that id is not a
        /// Domain.
        /// </summary>
        public Domain GetDomain(int domainId)
        {
            Droplet droplet = GetDroplet(domainId);
            return ConvertToDomain(droplet);
        }

        public List<Fragment> GetAllFragments()
        {
            return Fragments
                .Select(kvp => new Fragment(kvp.Value))
                .ToList<Fragment>();
        }

        /// <summary>
        /// Unknown ids give null; a found fragment is returned as a new Fragment built from the
        /// cached one.
        /// </summary>
        public Fragment GetFragment(int fragmentId)
        {
            Fragment fragment;
            Fragments.TryGetValue(fragmentId, out fragment);
            if (fragment == null)
                return null;
            return new Fragment(fragment);
        }

        public Dictionary<String, Dictionary<String, int>> GetResources()
        {
            return Resources
                .ToDictionary(x => x.Key, x => x.Value.ToDictionary(y => y.Key, y => y.Value));
        }

        /// <summary>
        /// Each of these GetAll methods returns a new list holding a new instance built from every
        /// cached value, in the dictionary's enumeration order.
        /// </summary>
        public List<NamedDictionarizable> GetAllDropletTypes()
        {
            return DropletTypes
                .Select(kvp => new NamedDictionarizable(kvp.Value))
                .ToList<NamedDictionarizable>();
        }

        public List<NamedDictionarizable> GetAllContentTypes()
        {
            return ContentTypes
                .Select(kvp => new NamedDictionarizable(kvp.Value))
                .ToList<NamedDictionarizable>();
        }

        public List<NamedDictionarizable> GetAllContentSubtypes()
        {
            return ContentSubtypes
                .Select(kvp => new NamedDictionarizable(kvp.Value))
                .ToList<NamedDictionarizable>();
        }

        public List<NamedDictionarizable> GetAllBrands()
        {
            return Brands
                .Select(kvp => new NamedDictionarizable(kvp.Value))
                .ToList<NamedDictionarizable>();
        }

        public List<NamedDictionarizable> GetAllLanguageFamilies()
        {
            return LanguageFamilies
                .Select(kvp => new NamedDictionarizable(kvp.Value))
                .ToList<NamedDictionarizable>();
        }

        public List<NamedDictionarizable> GetAllLanguages()
        {
            return Languages
                .Select(kvp => new NamedDictionarizable(kvp.Value))
                .ToList<NamedDictionarizable>();
        }

        public List<NamedDictionarizable> GetAllEnvironments()
        {
            return Environments
                .Select(kvp => new NamedDictionarizable(kvp.Value))
                .ToList<NamedDictionarizable>();
        }

        public List<Service> GetAllServices()
        {
            return Services
                .Select(kvp => new Service(kvp.Value))
                .ToList<Service>();
        }

        /// <summary>
        /// Finds a partner's droplet by code, language and environment. With withFallback, it
        /// retries with English for the same partner and environment. An unknown partner code gives
        /// null.
        /// </summary>
        public Droplet GetDroplet(String partnerCode, Language language, Environment environment = Environment.NotSet, bool withFallback = false)
        {
            // NotSet resolves to the configured environment, so callers can omit it.
            if (environment == Environment.NotSet) environment = Properties.Settings.Default.Environment;
            Droplet droplet = null;
            Partner partner;
            if (PartnersByCode.TryGetValue(partnerCode, out partner))
            {
                PartnerKey key = new PartnerKey(partner, language, environment);
                DropletsPerPartnerKey.TryGetValue(key, out droplet);
                // With fallback, a missing language falls back to the default language (English) for the same
                // partner and environment.
                if (withFallback && droplet == null)
                {
                    PartnerKey fallbacKey = new PartnerKey(partner, Language.English, environment);
                    DropletsPerPartnerKey.TryGetValue(fallbacKey, out droplet);
                }
            }
            return droplet;
        }

        public Domain GetDomain(String partnerCode, Language language, Environment environment = Environment.NotSet)
        {
            Droplet droplet = GetDroplet(partnerCode, language, environment);

            return ConvertToDomain(droplet);
        }

        /// <summary>
        /// Finds a droplet by the full DropletKey. When several share the key, a non-empty
        /// relativeUrl picks one by hash; without one, the droplet marked Default is used.
        /// </summary>
        public Droplet GetDroplet(Language? language, DropletType dropletType, ContentType contentType, ContentSubtype contentSubtype, Brand brand, Environment environment = Environment.NotSet, LanguageFamily? languageFamily = LanguageFamily.NotSet, String relativeUrl = null)
        {
            if (environment == Environment.NotSet) environment = Properties.Settings.Default.Environment;
            Droplet droplet = null;
            List<Droplet> droplets = null;
            DropletKey key = new DropletKey(language, languageFamily, dropletType, contentType, contentSubtype, brand, environment);
            if (DropletsPerKey.TryGetValue(key, out droplets))
            {
                if (droplets.Count > 1)
                {
                    if (!String.IsNullOrEmpty(relativeUrl))
                    {
                        // The same relativeUrl gives the same hash in a process and so the same
                        // shard. For example, with 3 droplets and a hash of -7, Math.Abs gives 7
                        // and 7 % 3 = 1, so droplets[1] is used.
                        droplet = droplets[Math.Abs(relativeUrl.GetHashCode()) % droplets.Count];
                    }
                    else
                    {
                        // If none of the shared droplets is marked Default, this yields null and
                        // the language-free fallback below is tried.
                        droplet = droplets.FirstOrDefault<Droplet>(d => d.Default == true);
                    }
                }
                else
                {
                    droplet = droplets.FirstOrDefault<Droplet>();
                }
            }
            if (droplet == null)
            {
                // The retry clears both language and family, so the nested call cannot recurse
                // again. It goes through GetDomain, so this fallback only ever returns a droplet
                // that is a Domain.
                if (language != null || languageFamily != null)
                {
                    droplet = GetDomain(null, dropletType, contentType, contentSubtype, brand, environment, null, relativeUrl);
                }
            }

            return droplet;
        }

        /// <summary>
        /// Returns the relative-protocol URL on the domain associated with the partner's droplet,
        /// or relativeUrl unchanged when no domain is found.
        /// </summary>
        public String GetShardedUrl(String relativeUrl, String partnerCode, Language language, DropletKey key, bool withFallback = false, Environment environment = Environment.NotSet)
        {
            Domain domain = GetAssociatedDomain(partnerCode, language, key, withFallback, environment, relativeUrl);

            if (domain != null)
                return domain.GetUrl(relativeUrl, Protocol.Relative);
            return relativeUrl;
        }

        /// <summary>
        /// Same lookup as the matching GetDroplet overload, but a resolved droplet that is not a
        /// Domain becomes null.
        /// </summary>
        public Domain GetDomain(Language? language, DropletType dropletType, ContentType contentType, ContentSubtype contentSubtype, Brand brand, Environment environment = Environment.NotSet, LanguageFamily? languageFamily = LanguageFamily.NotSet, String relativeUrl = null)
        {
            Droplet droplet = GetDroplet(language, dropletType, contentType, contentSubtype, brand, environment, languageFamily, relativeUrl);

            return ConvertToDomain(droplet);
        }

        ///<summary>
        /// Gets the Domain Object corresponding to the provided informations.
        ///</summary>
        public Domain GetAssociatedDomain(String partnerCode, Language language, DropletKey key, bool withFallback = false, Environment environment = Environment.NotSet, String relativeUrl = null)
        {
            // The environment is resolved here so the partner lookup and the DropletKey-based
            // lookup that follows use the same one.
            if (environment == Environment.NotSet) environment = Properties.Settings.Default.Environment;
            Droplet droplet = GetDroplet(partnerCode, language, environment, withFallback);
            return GetAssociatedDomain(droplet, key, withFallback, relativeUrl);
        }

        /// <summary>
        /// Unpacks the key into the full overload; NotSet fields in the key are then filled from
        /// the droplet.
        /// </summary>
        public Domain GetAssociatedDomain(Droplet droplet, DropletKey key, bool withFallback = false, String relativeUrl = null)
        {
            return GetAssociatedDomain(droplet, key.Language, key.Type, key.ContentType, key.ContentSubtype, key.Brand, key.Environment, key.LanguageFamily, withFallback, relativeUrl);
        }

        /// <summary>
        /// Builds a target key from the arguments, filling NotSet fields from the droplet, and
        /// looks up a domain with progressively looser keys.
        /// </summary>
        public Domain GetAssociatedDomain(
            Droplet droplet,
            Language? language = Language.NotSet,
            DropletType dropletType = DropletType.NotSet,
            ContentType contentType = ContentType.NotSet,
            ContentSubtype contentSubtype = ContentSubtype.NotSet,
            Brand brand = Brand.NotSet,
            Environment environment = Environment.NotSet,
            LanguageFamily? languageFamily = LanguageFamily.NotSet,
            bool withFallback = false,
            String relativeUrl = null)
        {

            // A null droplet, for example from an unknown partner code, is logged and gives null
            // before any field is read.
            if (droplet == null)
            {
                Log.Warn("Droplet null\nGetAssociatedDomain(Droplet droplet {0}, Language? language {1}, DropletType dropletType {2}, ContentType contentType {3}, ContentSubtype contentSubtype {4}, Brand brand {5}, Environment environment {6}, LanguageFamily? languageFamily {7}, bool withFallback {8}, string relativeUrl {9})", droplet, language, dropletType, contentType, contentSubtype, brand, environment, languageFamily, withFallback, relativeUrl);
                return null;
            }
            // A null language or family is kept as null, meaning the key has no language; only the
            // explicit NotSet is replaced with the droplet's value.
            if (language != null && (Language)language == Language.NotSet) language = droplet.Language;
            if (dropletType == DropletType.NotSet) dropletType = droplet.Type;
            if (contentType == ContentType.NotSet) contentType = droplet.ContentType;
            if (contentSubtype == ContentSubtype.NotSet) contentSubtype = droplet.ContentSubtype;
            if (brand == Brand.NotSet) brand = droplet.Brand;
            if (languageFamily != null && (LanguageFamily)languageFamily == LanguageFamily.NotSet) languageFamily = droplet.LanguageFamily;
            // Environment is not copied from the droplet; NotSet resolves to the configured
            // environment instead.
            if (environment == Environment.NotSet) environment = Properties.Settings.Default.Environment;

            // GetDomain applies its own language-free retry when the exact key misses.
            Domain domain = GetDomain(language, dropletType, contentType, contentSubtype, brand, environment, languageFamily, relativeUrl);
            if (domain == null)
            {
                // Only callers that ask for fallback try English with the Default family before
                // dropping the language entirely.
                if (withFallback)
                {
                    domain = GetDomain(Language.English, dropletType, contentType, contentSubtype, brand, environment, LanguageFamily.Default, relativeUrl);
                }
            }
            if (domain == null)
            {
                // The last attempt ignores language and family; if it misses too, null is logged
                // and returned.
                domain = GetDomain(null, dropletType, contentType, contentSubtype, brand, environment, null, relativeUrl);
            }
            if (domain == null)
            {
                Log.Warn("Associated domain null\nGetAssociatedDomain(Droplet droplet {0}, Language? language {1}, DropletType dropletType {2}, ContentType contentType {3}, ContentSubtype contentSubtype {4}, Brand brand {5}, Environment environment {6}, LanguageFamily? languageFamily {7}, bool withFallback {8}, string relativeUrl {9})", droplet, language, dropletType, contentType, contentSubtype, brand, environment, languageFamily, withFallback, relativeUrl);
            }
            return domain;
        }

        /// <summary>
        /// Returns the cached list itself, or null when no server runs that service in the
        /// environment, not an empty list.
        /// </summary>
        public List<Server> GetServers(int serviceId, Environment environment = Environment.NotSet)
        {
            if (environment == Environment.NotSet) environment = Properties.Settings.Default.Environment;

            ServiceKey key = new ServiceKey(serviceId, environment);

            List<Server> servers = null;
            ServersPerServiceKey.TryGetValue(key, out servers);

            return servers;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Droplets that are not Domains, and null, both come back as null, so every
        /// Domain-returning getter has to handle null.
        /// </summary>
        Domain ConvertToDomain(Droplet droplet)
        {
            if (droplet != null && droplet is Domain)
            {
                return (Domain)droplet;
            }
            return null;
        }
        #endregion
    }
}
