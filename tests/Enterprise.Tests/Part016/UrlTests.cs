/*
 * Checks how URLs are decoded and built, against one French website, its entity grammar and its
 * aliases, which are written into the shared MariaDB server once per process. The constructor
 * inserts ROWS under a static lock and then drops the StyxCacheManager singleton, so the next
 * cache read sees the new rows. Each test then calls ESUriFactory in one of three ways: an
 * absolute URL whose host picks the domain, a relative URL plus the Site domain, or a canonical
 * index.aspx query. Context flattens the decoded entities into one string so that each test
 * compares a single value.
 */
using System;
using System.Linq;
using com.dranelio.charon;
using com.dranelio.enums;
using com.dranelio.toolkit;
using com.dranelio.url.v6;
using Enterprise.Tests.Support;
using MySql.Data.MySqlClient;
using Xunit;

namespace Enterprise.Tests.Part016
{
    /// <summary>
    /// Joining the "MariaDb" collection gives the constructor the shared MariaDbFixture, and xUnit
    /// does not run tests of one collection in parallel with each other.
    /// </summary>
    [Collection("MariaDb")]
    public class UrlTests
    {
        /// <summary>
        /// These fields are static because xUnit builds a new instance for every test. The flag
        /// makes the inserts run once per process, and the lock stops two constructors from running
        /// them both; a second run of the plain INSERT statements could fail on rows already
        /// present.
        /// </summary>
        private static readonly object s_lock = new object();
        private static bool s_loaded;

        // A French website (droplet 1610, partner P016) on http://www.part016.test whose default
        // page is home.shtml at the root and index.shtml one level down; sport 22 "football" with
        // competition 7 "ligue-1" (formerly "ligue1") below it in the grammar, teams encoded in the
        // page name (_tea45), and URL aliases 501 "mon-alias" and 502 "soccer" (formerly the sport's name).
        private const string ROWS = @"
INSERT IGNORE INTO Styx.CH_DROPLET_TYPE VALUES (1, 'Website');
INSERT IGNORE INTO Styx.CH_CONTENT_TYPE VALUES (1, 'News');
INSERT IGNORE INTO Styx.CH_CONTENT_SUBTYPE VALUES (0, 'None');
INSERT IGNORE INTO Styx.CH_BRAND VALUES (0, 'Dranelio');
INSERT IGNORE INTO Styx.CH_LANGUAGE_FAMILY VALUES (0, 'Default');
INSERT IGNORE INTO Styx.CH_LANGUAGE VALUES (3, 'French');
INSERT IGNORE INTO Styx.CH_ENVIRONMENT VALUES (1, 'Production');
INSERT INTO Styx.CH_PARTNER VALUES (1601, 'P016', 'Partner016');
INSERT INTO Styx.CH_FRAGMENT VALUES (1601, 'home.shtml'), (1602, 'index.shtml');
INSERT INTO Styx.CH_DOMAIN VALUES (1601, 'www.part016.test', 1, 1);
INSERT INTO Styx.CH_FRAGMENTS_ASSOC VALUES (1601, 1601, 0), (1601, 1602, 1);
INSERT INTO Styx.CH_DROPLET VALUES (1610, 'part016-fr', 1, 1601, NULL, 3, 0, 1, 1, 0, 0, 1, 0, 0, 1);
INSERT INTO Styx.CH_DROPLET_DOMAIN VALUES (1610, 1601, 1);
INSERT INTO URL.V6_ENTITY_SYMBOL VALUES
 (0, -1, 'sport', 'sportid', 'spo', 2, '_{ngram}{id}', '/{u}'), (0, 3, 'sport', 'sportid', 'spo', 2, '_{ngram}{id}', '/{u}'),
 (12, -1, 'competition', 'competitionid', 'cmp', 2, '_{ngram}{id}', '/{u}'), (12, 3, 'competition', 'competitionid', 'cmp', 2, '_{ngram}{id}', '/{u}'),
 (2, -1, 'team', 'teamid', 'tea', 1, '_{ngram}{id}', NULL), (2, 3, 'team', 'teamid', 'tea', 1, '_{ngram}{id}', NULL),
 (1086, -1, 'alias', 'aliasurlid', 'url', 2, '_{ngram}{id}', '/{u}');
INSERT INTO EuroU2.V6_ENTITY_GRAMMAR VALUES (1, 0, NULL, 1), (2, 12, 1, 1), (3, 1086, NULL, 1);
INSERT INTO META_DATA.V6_URLNAME VALUES (3, 0, 22, 'football', 'Football', NULL), (3, 12, 7, 'ligue-1', 'Ligue 1', NULL);
INSERT INTO EuroCharonStorage.V6_VALLIKO VALUES (3, 0, 'football', 22, 0), (3, 12, 'ligue-1', 7, 0), (3, 12, 'ligue1', 7, 1), (3, 0, 'soccer', 22, 1);
INSERT INTO EuroCharonStorage.URL_ALIAS VALUES (501, 'mon-alias', 'Mon alias'), (502, 'soccer', 'Soccer');
INSERT INTO EuroU2Backoffice.URL_ALIAS VALUES (501, 'mon-alias', 'Mon alias'), (502, 'soccer', 'Soccer');";

        /// <summary>
        /// There is no trailing slash: tests append paths that start with "/", and Site adds the
        /// slash itself to address the root of the host.
        /// </summary>
        private const string HOME = "http://www.part016.test";

        public UrlTests(MariaDbFixture db)
        {
            lock (s_lock)
            {
                if (!s_loaded)
                {
                    // The connection opens on Styx, but every table in ROWS is qualified with its
                    // database, so this one connection also fills URL, EuroU2, META_DATA and the
                    // other databases.
                    using (var connection = new MySqlConnection(db.ConnectionString("Styx")))
                    {
                        connection.Open();
                        // The whole multi-statement string runs in one call. INSERT IGNORE skips a
                        // lookup row whose key already exists, while the plain INSERTs would fail
                        // on such a duplicate.
                        new MySqlCommand(ROWS, connection).ExecuteNonQuery();
                    }
                    // Drop a Styx snapshot another test may have taken before these rows.
                    SingletonHelper<StyxCacheManager>.Instance.RemoveObject();
                    // This is set only after the inserts and the cache drop both succeed; if
                    // ExecuteNonQuery throws, the flag stays false and the next constructor tries
                    // again.
                    s_loaded = true;
                }
            }
        }

        /// <summary>
        /// The domain is looked up on each access rather than stored, so it always comes from the
        /// cache instance that is current at that moment.
        /// </summary>
        private static Domain Site
        {
            get { return StyxCacheManager.Cache.GetDomain(new Uri(HOME + "/")); }
        }

        /// <summary>
        /// Entities are joined in the order uri.Context yields them, so the expected strings fix
        /// that order too. For example, sport 22, competition 7 and team 45 give
        /// "Sport:22,Competition:7,Team:45", and an empty context gives "".
        /// </summary>
        private static string Context(ESUri uri)
        {
            return string.Join(",", uri.Context.Select(c => c.Type + ":" + c.Id));
        }

        [Fact]
        public void DecodesPublicUrlThroughTheDomainOfItsHost()
        {
            // Sport and competition appear as folders, while the team is the _tea45 suffix of the
            // page name, which matches the '_{ngram}{id}' pattern with ngram 'tea' in
            // V6_ENTITY_SYMBOL.
            ESUri uri = ESUriFactory.CreateESUriFromUrl(HOME + "/football/ligue-1/index_tea45.shtml?page=2");

            Assert.Equal(UrlType.Internal, uri.UrlType);
            // The expected id is the droplet 1610, not the CH_DOMAIN row 1601 that holds the host.
            Assert.Equal(1610, uri.Domain.Id);
            Assert.Equal("index", uri.PageName);
            Assert.Equal(".shtml", uri.Extension);
            Assert.Equal("Sport:22,Competition:7,Team:45", Context(uri));
            Assert.Equal("2", uri.QueryString["page"]);

            // A host that no domain holds is kept as an external link.
            Assert.Equal(UrlType.External, ESUriFactory.CreateESUriFromUrl("http://elsewhere.test/football/").UrlType);
        }

        /// <summary>
        /// "ligue1" sits in V6_VALLIKO with a last column of 1, beside "ligue-1" with 0; it should
        /// still decode to competition 7 but set ContainsOldFragments. "soccer" also has such a row
        /// for sport 22, yet it is expected to decode as alias 502 with no old-fragment flag.
        /// </summary>
        [Theory]
        [InlineData("/football/", "Sport:22", false)]
        [InlineData("/football/ligue1/", "Sport:22,Competition:7", true)]
        [InlineData("/mon-alias/", "AliasUrl:501", false)]
        [InlineData("/soccer/", "AliasUrl:502", false)]
        public void DecodesRelativeUrlOnAGivenDomain(string url, string context, bool oldFragments)
        {
            // A relative URL carries no host, so the domain has to be passed in.
            ESUri uri = ESUriFactory.CreateESUriFromUrl(url, Site);

            Assert.Equal(context, Context(uri));
            Assert.Equal(oldFragments, uri.ContainsOldFragments);
            // No page in the URL: the domain's default page one level down.
            Assert.Equal("index.shtml", uri.PageName + uri.Extension);
        }

        [Fact]
        public void KeepsFragmentsTheGrammarDoesNotKnow()
        {
            ESUri uri = ESUriFactory.CreateESUriFromUrl("/curling/", Site);

            Assert.Empty(uri.Context);
            Assert.Equal(new[] { "curling" }, uri.UnknownFragments);
            // The same path without its trailing slash is expected to throw instead of yielding an
            // unknown fragment.
            Assert.Throws<ArgumentException>(() => ESUriFactory.CreateESUriFromUrl("/curling", Site));
        }

        [Fact]
        public void DecodesCanonicalUrl()
        {
            // site=P016 (the partner code) and langueid=3 (French) select droplet 1610; sportid
            // and teamid become context, and page stays in the query string.
            ESUri uri = ESUriFactory.CreateESUriFromCanonicalUrl("index.aspx?site=P016&langueid=3&sportid=22&teamid=45&page=2");

            Assert.Equal(1610, uri.Domain.Id);
            Assert.Equal("index", uri.PageName);
            Assert.Equal(".shtml", uri.Extension);
            // There is no competitionid here, so the context holds only Sport and Team.
            Assert.Equal("Sport:22,Team:45", Context(uri));
            // QueryString.ToString includes the leading "?".
            Assert.Equal("?page=2", uri.QueryString.ToString());
        }

        [Fact]
        public void BuildsPublicAndCanonicalUrlsBack()
        {
            ESUri uri = ESUriFactory.CreateESUriFromUrl(HOME + "/football/ligue-1/index_tea45.shtml?page=2");

            Assert.Equal(HOME + "/football/ligue-1/index_tea45.shtml?page=2", ESUriFactory.CreatePublicUrl(uri, UriKind.Absolute, true));
            Assert.Equal("/football/ligue-1/index_tea45.shtml?page=2", ESUriFactory.CreatePublicUrl(uri, UriKind.Relative, true));
            // In the canonical URL the leftover query comes first, then site, langueid and one id
            // parameter per entity in context order; even with UriKind.Absolute it has no host.
            Assert.Equal("index.aspx?page=2&site=P016&langueid=3&sportid=22&competitionid=7&teamid=45", ESUriFactory.CreateCanonicalUrl(uri, UriKind.Absolute));

            // An alias alone needs no page name.
            Assert.Equal("/mon-alias/", ESUriFactory.CreatePublicUrl(ESUriFactory.CreateESUriFromUrl("/mon-alias/", Site), UriKind.Relative, true));
        }

        [Fact]
        public void ReadsEntityAndAliasNames()
        {
            Assert.Equal("Football", ESUriFactory.GetEntityName(Language.French, TypeNu.Sport, 22));
            // An unknown id yields an empty string rather than null or an exception.
            Assert.Equal(string.Empty, ESUriFactory.GetEntityName(Language.French, TypeNu.Sport, 999));
            Assert.Equal("Mon alias", ESUriFactory.GetAliasUrlName(501));
        }
    }
}
