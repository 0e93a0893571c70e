/*
 * Integration test of ESUriInfo against the Styx tables in MariaDB. It checks that a page address
 * with a query string and an entity context converts to the admin view and back to an ESUri. After
 * the round trip the relative public URL must come out the same.
 */
using System;
using com.dranelio.business.admin;
using com.dranelio.charon;
using com.dranelio.enums;
using com.dranelio.toolkit;
using com.dranelio.url.v6;
using Enterprise.Tests.Support;
using MySql.Data.MySqlClient;
using Xunit;

namespace Enterprise.Tests.Part002
{
    /// <summary>
    /// Tests in the "MariaDb" collection share the fixture and do not run in parallel with each
    /// other.
    /// </summary>
    [Collection("MariaDb")]
    public class ESUriInfoTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this static flag, checked under the lock,
        /// makes the plain INSERT rows run only once per process.
        /// </summary>
        private static readonly object s_lock = new object();
        private static bool s_loaded;

        // A French website (droplet 2010, partner P002) on http://www.part002.test with home.shtml
        // as its default page.
        private const string ROWS = @"
INSERT IGNORE INTO Styx.CH_DROPLET_TYPE VALUES (1, 'Website');
INSERT IGNORE INTO Styx.CH_CONTENT_TYPE VALUES (1, 'News');
INSERT IGNORE INTO Styx.CH_CONTENT_SUBTYPE VALUES (0, 'None');
INSERT IGNORE INTO Styx.CH_BRAND VALUES (0, 'Dranelio');
INSERT IGNORE INTO Styx.CH_LANGUAGE_FAMILY VALUES (0, 'Default');
INSERT IGNORE INTO Styx.CH_LANGUAGE VALUES (3, 'French');
INSERT IGNORE INTO Styx.CH_ENVIRONMENT VALUES (1, 'Production');
INSERT INTO Styx.CH_PARTNER VALUES (2001, 'P002', 'Partner002');
INSERT INTO Styx.CH_FRAGMENT VALUES (2001, 'home.shtml');
INSERT INTO Styx.CH_DOMAIN VALUES (2001, 'www.part002.test', 1, 1);
INSERT INTO Styx.CH_FRAGMENTS_ASSOC VALUES (2001, 2001, 0);
INSERT INTO Styx.CH_DROPLET VALUES (2010, 'part002-fr', 1, 2001, NULL, 3, 0, 1, 1, 0, 0, 1, 0, 0, 1);
INSERT INTO Styx.CH_DROPLET_DOMAIN VALUES (2010, 2001, 1);";

        public ESUriInfoTests(MariaDbFixture db)
        {
            lock (s_lock)
            {
                if (!s_loaded)
                {
                    using (var connection = new MySqlConnection(db.ConnectionString("Styx")))
                    {
                        connection.Open();
                        new MySqlCommand(ROWS, connection).ExecuteNonQuery();
                    }
                    // The cached singleton is reset after the rows are written, so that lookups
                    // made by the test do not rely on data gathered before those rows existed.
                    SingletonHelper<StyxCacheManager>.Instance.RemoveObject();
                    s_loaded = true;
                }
            }
        }

        [Fact]
        public void CarriesAPageOfTheSiteWithItsEntitiesAndItsPublicUrlThroughUrlV6()
        {
            var uri = new ESUri("news", ".shtml", Language.French, "P002");
            uri.QueryString.Add("page", "2");
            uri.Context.Add(new EntityContextReference(TypeNu.Team, 45));

            var info = new ESUriInfo(uri);
            Assert.Equal(Language.French, info.DnsDomain.Language);
            Assert.Equal("P002", info.DnsDomain.PartnerCode);
            Assert.Equal("news", info.PageName);
            Assert.Equal("?page=2", info.QueryString);
            Assert.Equal(new AdminEntityLocalized(AdminDataType.Team, AdminLanguage.French) { NetsportId = 45 }, Assert.Single(info.Context));

            // "_tea45" in the public URL carries the team context with id 45. The rebuilt ESUri
            // must resolve to droplet 2010 from the rows above.
            info.PublicUrl = "http://www.part002.test/news_tea45.shtml?page=2";
            ESUri back = info.ToESuri();
            Assert.Equal(2010, back.Domain.Id);
            Assert.Equal("news.shtml", back.PageName + back.Extension);
            Assert.Equal("2", back.QueryString["page"]);
            var team = Assert.Single(back.Context);
            Assert.Equal(TypeNu.Team, team.Type);
            Assert.Equal(45, team.Id);
            // Relative output drops the host and keeps the path and query.
            Assert.Equal("/news_tea45.shtml?page=2", ESUriFactory.CreatePublicUrl(back, UriKind.Relative, false));
        }
    }
}
