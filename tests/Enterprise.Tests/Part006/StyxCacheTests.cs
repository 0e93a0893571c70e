/*
 * Loads a small set of rows into the Styx database on the private MariaDB server once, then
 * queries one StyxCache built from them. The tests look up hosts and domains by name, protocol, id
 * and URI, and cover redirections, fragments, context redirections, lists, resources, sharded URLs
 * and the trace line for a missing protocol. xUnit calls the constructor for every test, so a
 * static lock and a null check make the insert and the manager creation happen only once. Every
 * test then reads the cache through the Cache property.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using com.dranelio.charon;
using com.dranelio.enums;
using Enterprise.Tests.Support;
using MySql.Data.MySqlClient;
using Xunit;

namespace Enterprise.Tests.Part006
{
    [Collection("MariaDb")]
    public class StyxCacheTests
    {
        /// <summary>
        /// Guards the one-time seeding. Without it, every new test instance would run the plain
        /// INSERT rows again.
        /// </summary>
        private static readonly object s_lock = new object();
        private static StyxCacheManager s_manager;

        // One website domain (6010) with an http and an https host, a second website domain
        // (6030) with an http host only, and a droplet without host (6020). The lists hold
        // enum values and may be loaded by other parts' tests too.
        private const string ROWS = @"
INSERT IGNORE INTO CH_DROPLET_TYPE VALUES (1, 'Website'), (3, 'Media');
INSERT IGNORE INTO CH_CONTENT_TYPE VALUES (1, 'News');
INSERT IGNORE INTO CH_CONTENT_SUBTYPE VALUES (0, 'None');
INSERT IGNORE INTO CH_BRAND VALUES (0, 'Dranelio');
INSERT IGNORE INTO CH_LANGUAGE_FAMILY VALUES (0, 'Default');
INSERT IGNORE INTO CH_LANGUAGE VALUES (0, 'English'), (3, 'French');
INSERT IGNORE INTO CH_ENVIRONMENT VALUES (1, 'Production');
INSERT INTO CH_SERVICE VALUES (6001, 'CACHE006', 'Cache006');
INSERT INTO CH_PARTNER VALUES (6001, 'P006', 'Partner006');
INSERT INTO CH_URL_REDIRECTION_DEFINITION VALUES (6001, 'old-news', 1, '^/old/(.*)$', '/news/$1', 301);
INSERT INTO CH_FRAGMENT VALUES (6001, 'news'), (6002, 'football');
INSERT INTO CH_DOMAIN VALUES (6001, 'www.part006.test', 1, 0), (6002, 'www.part006.test', 2, 1), (6003, 'static.part006.test', 1, 0);
INSERT INTO CH_DOMAIN_URL_REDIRECTION VALUES (6001, 6001);
INSERT INTO CH_FRAGMENTS_ASSOC VALUES (6001, 6001, 1), (6001, 6002, 3);
INSERT INTO CH_CONTEXT_REDIRECTION VALUES (6001, 6001, 6002, 'home', 2), (6002, 6001, 6003, NULL, 1);
INSERT INTO CH_CONTEXT_REDIRECTION_ENTITY VALUES (6001, 12, 0, 1);
INSERT INTO CH_DROPLET VALUES
 (6010, 'part006-en', 1, 6001, NULL, 0, 0, 1, 1, 0, 0, 1, 0, 0, 1),
 (6020, 'part006-media', 1, NULL, NULL, 0, 0, 3, 1, 0, 0, 0, 0, 0, 0),
 (6030, 'part006-static', 1, NULL, NULL, NULL, NULL, 1, 1, 0, 0, 0, 0, 0, 0);
INSERT INTO CH_DROPLET_DOMAIN VALUES (6010, 6001, 0), (6010, 6002, 1), (6030, 6003, 0);
INSERT INTO CH_SERVER VALUES (6001, 'web006', 1);
INSERT INTO CH_SERVER_SERVICE VALUES (6001, 6001);";

        public StyxCacheTests(MariaDbFixture db)
        {
            lock (s_lock)
            {
                // Only the first constructor call seeds the database and creates the manager.
                // Later instances reuse both, and the rows stay in the database.
                if (s_manager == null)
                {
                    using (var connection = new MySqlConnection(db.ConnectionString("Styx")))
                    {
                        connection.Open();
                        // The whole ROWS batch goes to the server as one command text.
                        new MySqlCommand(ROWS, connection).ExecuteNonQuery();
                    }
                    // The manager is created only after the rows are written, so any load it makes
                    // includes them.
                    s_manager = new StyxCacheManager();
                }
            }
        }

        /// <summary>
        /// Every access asks the shared manager for its cache object. SecondCallComesFromTheCache
        /// checks that two accesses return the same instance.
        /// </summary>
        private static StyxCache Cache { get { return s_manager.GetObject(true); } }

        [Fact]
        public void AnswersDomainAndHostForHostNameAndProtocol()
        {
            Host host = Cache.GetHost("www.part006.test", Protocol.https);
            Assert.True(host.CorsEnabled);
            Assert.Equal("https://www.part006.test", host.GetUrl());

            Domain domain = Cache.GetDomain("www.part006.test", Protocol.http);
            // The lookup by the http host still finds domain 6010, because CH_DROPLET_DOMAIN links
            // both hosts to droplet 6010.
            Assert.Equal(6010, domain.Id);
            Assert.Equal("part006-en", domain.Name);
            Assert.Equal(Language.English, domain.Language);
            // The partner comes from the droplet row, which points at partner 6001, the only
            // partner row, whose code is P006.
            Assert.Equal("P006", domain.Partner.Code);
            // The https host is flagged default.
            Assert.Equal(Protocol.https, domain.GetProtocol());
            Assert.Equal("https://www.part006.test/", domain.GetUrl(true));
            // The path is appended after the host with a separating slash, and the protocol passed
            // in chooses the scheme.
            Assert.Equal("http://www.part006.test/news/a", domain.GetUrl("news/a", Protocol.http));
            // Host names compare ignoring case.
            Assert.Same(host, Cache.GetHost("WWW.Part006.test", Protocol.https));
        }

        [Fact]
        public void AnswersDomainByIdAndByUri()
        {
            Assert.Equal("part006-en", Cache.GetDomain(6010).Name);
            // A droplet without host is a droplet, not a domain.
            Assert.Null(Cache.GetDomain(6020));
            Assert.Equal(DropletType.Media, Cache.GetDroplet(6020).Type);

            // The lookup uses the URI's scheme and host; the path /a/b does not change the result.
            Assert.Equal(6010, Cache.GetDomain(new Uri("https://www.part006.test/a/b")).Id);
            Assert.Equal(6030, Cache.GetDomain(new Uri("http://static.part006.test/")).Id);
            // The static host has only an http row, so the same host with an https scheme finds no
            // domain.
            Assert.Null(Cache.GetDomain(new Uri("https://static.part006.test/")));
            // A droplet can also be found by partner code and language. Droplet 6010 is the only
            // row with partner 6001.
            Assert.Equal(6010, Cache.GetDroplet("P006", Language.English).Id);
        }

        [Fact]
        public void AnswersRedirectionsAndFragmentsOfAHost()
        {
            UrlRedirection redirection = Cache.GetDomainUrlRedirection("www.part006.test", Protocol.http).Single();
            // The value 301 in the redirection definition row is mapped to
            // HttpStatusCode.MovedPermanently.
            Assert.Equal(HttpStatusCode.MovedPermanently, redirection.Code);
            // The pattern captures "a" after /old/, and the replacement /news/$1 turns it into
            // /news/a.
            Assert.Equal("/news/a", redirection.Regex.Replace("/old/a", redirection.Replacement));

            // A position with no associated fragment gives null rather than throwing.
            Assert.Null(Cache.GetDomainFragment("www.part006.test", Protocol.http, 0));
            Assert.Equal("news", Cache.GetDomainFragment("www.part006.test", Protocol.http, 2));
            Assert.Equal("football", Cache.GetDomainFragment("www.part006.test", Protocol.http, 3));
            Assert.Equal("football", Cache.GetFragment(6002).Name);

            // Context redirections are sorted by their order.
            var contexts = Cache.GetDomain(6010).GetContextRedirections(Protocol.http);
            // Context redirection 6002 has order 1 and 6001 has order 2, so 6002 comes first even
            // though its id is higher.
            Assert.Equal(new[] { 6002, 6001 }, contexts.Select(c => c.Id));
            // Redirection 6002 points at the domain row 6003, which is the static host.
            Assert.Equal("static.part006.test", contexts[0].Host.HostName);
            // The single context entity row belongs to redirection 6001, which is now second in
            // the sorted list.
            Assert.Equal(TypeNu.Sport, contexts[1].Context.Single().Type);
        }

        [Fact]
        public void ListsComeFromTheProcedures()
        {
            StyxCache cache = Cache;
            // Droplet 6020 is of the Media type and has no host, so it does not appear among the
            // website domains.
            var websites = cache.GetAllWebsiteDomains().Select(d => d.Id).ToList();
            Assert.Contains(6010, websites);
            Assert.Contains(6030, websites);
            Assert.DoesNotContain(6020, websites);
            // A domain with two hosts is listed once in the menus.
            Assert.Single(cache.GetWebsiteDomainsForMenus(), d => d.Id == 6010);
            Assert.Contains("French", cache.GetAllLanguages().Select(l => l.Name));
            Assert.Contains("Dranelio", cache.GetAllBrands().Select(b => b.Name));
            Assert.Contains("CACHE006", cache.GetAllServices().Select(s => s.Code));
            // Resources map each list's names to ids; Media maps to 3 because of the
            // CH_DROPLET_TYPE row.
            Assert.Equal(3, cache.GetResources()["DropletType"]["Media"]);
            // Services are keyed by their name (Cache006), not their code (CACHE006), and give id
            // 6001.
            Assert.Equal(6001, cache.GetResources()["Services"]["Cache006"]);
            // Server web006 is listed for service 6001 through its CH_SERVER_SERVICE link.
            Assert.Equal("web006", cache.GetServers(6001).Single().Name);
        }

        [Fact]
        public void ShardedUrlIsWrittenWithoutSchemeOnTheDefaultHost()
        {
            // The language-less key leads from the partner's droplet 6010 to domain 6030.
            var key = new DropletKey { Language = null, LanguageFamily = null };
            // The leading // gives a scheme-relative URL, and the path is appended unchanged after
            // the host.
            Assert.Equal("//static.part006.test/img/1.jpg", Cache.GetShardedUrl("/img/1.jpg", "P006", Language.English, key));
        }

        [Fact]
        public void SecondCallComesFromTheCache()
        {
            // Two accesses return the same instance, so the second one does not build a new cache.
            Assert.Same(Cache, Cache);
            // The shared manager that the programs read.
            Assert.NotNull(StyxCacheManager.Cache);
            Assert.Same(StyxCacheManager.Cache, StyxCacheManager.Cache);
        }

        [Fact]
        public void UnknownHostNameGivesNothing()
        {
            Assert.Null(Cache.GetHost("nowhere.test", Protocol.http));
            Assert.Null(Cache.GetDomain("nowhere.test", Protocol.http));
            Assert.Null(Cache.GetDomain(new Uri("http://nowhere.test/")));
            Assert.Empty(Cache.GetDomainUrlRedirection("nowhere.test", Protocol.http));
            Assert.Null(Cache.GetDomainFragment("nowhere.test", Protocol.http, 1));
        }

        [Fact]
        public void MissingProtocolIsLoggedWithProtocolAndDomain()
        {
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            Trace.Listeners.Add(listener);
            try
            {
                // Domain 6030 has only an http host. Asking for https returns an empty string and
                // writes a trace line.
                Assert.Equal(string.Empty, Cache.GetDomain(6030).GetHostName(Protocol.https));
                // Flushing pushes any buffered text into the StringWriter before the listener is
                // removed.
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            Assert.Contains("protocol https (domain id=6030)", writer.ToString());
        }

        [Theory]
        [InlineData("www.dranelio.co.uk", ".dranelio.co.uk")]
        [InlineData("m.fr", ".m.fr")]
        public void RootHostKeepsTheShortEndingParts(string hostName, string rootHost)
        {
            // The first case drops only the leading label and keeps the two short ending parts.
            // The second keeps the whole two-label name. Both results start with a dot.
            Assert.Equal(rootHost, new Host(Protocol.http, hostName).GetRootHost());
        }
    }
}
