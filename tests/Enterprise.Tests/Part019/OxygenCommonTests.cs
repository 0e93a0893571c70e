/*
 * Holds two groups of tests. PageFragmentCacheManagerTests writes fragment rows to the Oxygen
 * database and checks that the PageFragmentCacheManager singleton returns a localized name, falls
 * back to the internal name, returns null for an unknown id, and keeps serving a value after the
 * database changes. PropertyAggregatorTests feeds in-memory zones to three aggregator helpers
 * through a MemberData table, then converts a Twilight zone and checks how its keys compare and
 * hash.
 */
using System.Collections.Generic;
using System.Linq;
using com.dranelio.oxygen.common;
using Enterprise.Tests.Support;
using MySql.Data.MySqlClient;
using Xunit;

namespace Enterprise.Tests.Part019
{
    /// <summary>
    /// The collection gives the constructor the shared MariaDB server.
    /// </summary>
    [Collection("MariaDb")]
    public class PageFragmentCacheManagerTests
    {
        private readonly MariaDbFixture _db;

        public PageFragmentCacheManagerTests(MariaDbFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Each call opens and closes its own connection; the fixture's connection string turns
        /// pooling off, so nothing stays open between calls.
        /// </summary>
        private void Execute(string sql)
        {
            using (var connection = new MySqlConnection(_db.ConnectionString("Oxygen")))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        [Fact]
        public void ReadsFragmentsOnceThenFromTheCache()
        {
            // Only fragment 19001 gets a localized row, for domain 3; 19002 has only its internal
            // name.
            Execute(@"INSERT INTO OX_TECHNICAL_FRAGMENT VALUES (19001, 'results'), (19002, 'calendar');
                      INSERT INTO OX_TECHNICAL_FRAGMENT_LOCALIZED VALUES (19001, 3, 'resultats');");

            PageFragmentCacheManager manager = PageFragmentCacheManager.Instance;
            Assert.Equal("resultats", manager.GetPageFragment(19001, 3));
            // No name for that domain: the internal name.
            Assert.Equal("results", manager.GetPageFragment(19001, 4));
            // An unknown id yields null, not an internal name or an empty string.
            Assert.Null(manager.GetPageFragment(19999, 3));

            // Fragment 19002 was never requested before this UPDATE, so expecting the old
            // "calendar" means the first read loaded every fragment at once and later calls do not
            // query the database again.
            Execute("UPDATE OX_TECHNICAL_FRAGMENT SET FRA_INTERNAL_NAME_CH = 'changed' WHERE FRA_ID = 19002;");
            Assert.Equal("calendar", manager.GetPageFragment(19002, 3));
        }
    }

    public class PropertyAggregatorTests
    {
        /// <summary>
        /// This stub stands in for a server zone: GetPropertyValue returns null for a name that has
        /// no value, which is how a zone without the property is simulated.
        /// </summary>
        private class Zone : IOxygenServerZone
        {
            public ExternalZone ExternalZone { get; set; }
            public Dictionary<string, string> Values = new Dictionary<string, string>();
            public string GetPropertyValue(string propertyName)
            {
                string value;
                return Values.TryGetValue(propertyName, out value) ? value : null;
            }
        }

        /// <summary>
        /// A null property leaves Values empty, which gives the zones that carry no value.
        /// </summary>
        private static Zone MakeZone(ZoneType type, AggregatedProperty aggregated, string property, string value)
        {
            var zone = new Zone { ExternalZone = new ExternalZone { Name = "z", ZoneType = type, AggregatedProperty = aggregated } };
            if (property != null) zone.Values[property] = value;
            return zone;
        }

        /// <summary>
        /// Each row holds a helper, a zone, the expected IsZoneOK result and the expected value.
        /// The CSS helper accepts a zone whose AggregatedProperty includes Css, even when combined
        /// with Labels, and rejects Javascript alone, yet still returns "a.css" from that rejected
        /// zone.
        /// </summary>
        public static IEnumerable<object[]> Cases()
        {
            yield return new object[] { new CSSPropertyAggregatorHelper(), MakeZone(ZoneType.Classic, AggregatedProperty.Css | AggregatedProperty.Labels, "CssFiles", "a.css"), true, "a.css" };
            yield return new object[] { new CSSPropertyAggregatorHelper(), MakeZone(ZoneType.Classic, AggregatedProperty.Javascript, "CssFiles", "a.css"), false, "a.css" };
            yield return new object[] { new CSSPropertyAggregatorHelper(), MakeZone(ZoneType.Classic, AggregatedProperty.Css, null, null), true, null };
            // The OAS helper needs the OAS flag: OAS|Menu is accepted and Menu alone is not.
            // Either way it returns the raw Positions value.
            yield return new object[] { new OASPropertyAggregatorHelper(), MakeZone(ZoneType.OAS | ZoneType.Menu, AggregatedProperty.None, "Positions", "Top,Right"), true, "Top,Right" };
            yield return new object[] { new OASPropertyAggregatorHelper(), MakeZone(ZoneType.Menu, AggregatedProperty.None, "Positions", "Top"), false, "Top" };
            // The async helper accepts only "True"; "yes" and a missing value are rejected, and
            // its value is null in every row.
            yield return new object[] { new OASAsyncPropertyAggregatorHelper(), MakeZone(ZoneType.OAS, AggregatedProperty.None, "IsAsynchronous", "True"), true, null };
            yield return new object[] { new OASAsyncPropertyAggregatorHelper(), MakeZone(ZoneType.OAS, AggregatedProperty.None, "IsAsynchronous", "yes"), false, null };
            yield return new object[] { new OASAsyncPropertyAggregatorHelper(), MakeZone(ZoneType.OAS, AggregatedProperty.None, null, null), false, null };
        }

        [Theory]
        [MemberData(nameof(Cases))]
        public void AggregatorsPickZonesAndValues(BasePropertyAggregatorHelper helper, IOxygenServerZone zone, bool ok, string value)
        {
            Assert.Equal(ok, helper.IsZoneOK(zone));
            Assert.Equal(value, helper.GetPropertyValue(zone));
        }

        [Fact]
        public void ZoneKeysCompareAndHashByNameHash()
        {
            var twilight = new TwilightAggregatorZone
            {
                Name = "Header",
                ZoneType = ZoneType.Menu,
                AcceptedMimeType = new List<MimeType> { MimeType.Html },
                QueryParams = new List<string>(),
                AvailableContexts = new List<com.dranelio.enums.TypeNu>(),
                Properties = new List<TwilightZonePropertyDefinition> { new TwilightZonePropertyDefinition { Name = "Title" } },
                AggregatedProperties = new List<TwilightAggregatedPropertyDefinition> { new TwilightAggregatedPropertyDefinition { Name = "CssFiles" } },
            };
            // ToExternalEntity returns the base type, so the result is cast to reach the
            // aggregated properties.
            var external = (ExternalAggregatorZone)twilight.ToExternalEntity(ZoneProvider.Twilight);

            // The key is built from the provider and the hash of the name "Header".
            var expected = new ExternalZoneKey(ZoneProvider.Twilight, HashCodeHelper.GetHashCode("Header"));
            Assert.Equal(expected, external.Key);
            Assert.Equal(expected.GetHashCode(), external.Key.GetHashCode());
            // The same id under another provider is a different key.
            Assert.NotEqual(new ExternalZoneKey(ZoneProvider.Ets, expected.Id), external.Key);
            // A bare ExternalZone that carries only the same Key is expected to equal the
            // converted zone, so zone equality follows the key.
            Assert.Equal(new ExternalZone { Key = expected }, external);
            // The conversion adds the Aggregate flag to the zone's own Menu type.
            Assert.Equal(ZoneType.Menu | ZoneType.Aggregate, external.ZoneType);
            Assert.Equal(HashCodeHelper.GetHashCode("Title"), external.Properties.Single().Id);
            Assert.True(external.Properties.Single().ZoneKey.IsShared);
            Assert.Equal(HashCodeHelper.GetHashCode("CssFiles"), external.AggregatedProperties.Single().Id);
        }
    }
}
