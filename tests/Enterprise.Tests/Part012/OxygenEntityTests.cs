/*
 * Round-trips Oxygen entities through NetDataContractSerializer and checks what must survive the
 * trip: shared references, computed members and lookups. The entities are pages with their
 * templates and domains, templates queried for zones by region, properties that share a domain
 * with their definition, user rights, and publication lists with change logs. Other tests use
 * server zones directly, with no serializer: property lookup, context override, CSS aggregation
 * and a conflict message. The last class changes one setting and restores it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.enums;
using com.dranelio.oxygen;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.server;
using com.dranelio.url.v6;
using Xunit;

namespace Enterprise.Tests.Part012
{
    public class OxygenEntityTests
    {
        // Entities travel between the Oxygen services and the admin client through this serializer.
        private static T RoundTrip<T>(T graph)
        {
            var serializer = new NetDataContractSerializer();
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, graph);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// User 7 and a fixed date, read back after transport through ModificationInfo and
        /// PublicationInfo.
        /// </summary>
        private static AdminUserDate Who() => new AdminUserDate(new AdminUserContactable { NetsportId = 7 }, new DateTime(2020, 5, 1));

        private static TemplateRegion Region(string name, params OxygenAdminZone[] zones)
        {
            var region = new TemplateRegion { Name = name };
            foreach (var zone in zones) region.Zones.Add(zone);
            return region;
        }

        /// <summary>
        /// Builds a main meta-region holding region 'left' with zone 10, and an inner meta-region.
        /// Its region 'right' holds zone 11 and dual zone 12 wrapping dynamic zone 13, plus header
        /// zone 14. The nesting lets the zone searches show that they descend into inner
        /// meta-regions.
        /// </summary>
        private static OxygenAdminTemplate Template()
        {
            var template = new OxygenAdminTemplate(Who()) { Id = 3, Name = "home" };
            template.MainRegion = new TemplateMetaRegion();
            template.MainRegion.SubRegions.Add(Region("left", new OxygenAdminZone { Id = 10 }));
            var inner = new TemplateMetaRegion();
            inner.SubRegions.Add(Region("right", new OxygenAdminZone { Id = 11 }, new OxygenAdminDualZone { Id = 12, DynamicZone = new OxygenAdminZone { Id = 13 } }));
            template.MainRegion.SubRegions.Add(inner);
            template.HeaderZones.Add(new OxygenAdminZone { Id = 14 });
            return template;
        }

        /// <summary>
        /// The template is reachable from the page and from the domain's default templates, and
        /// after the trip both paths must lead to one object. The fragment gives its localized name
        /// for key 2 and its default name for any other key, such as 99.
        /// </summary>
        [Fact]
        public void PageKeepsItsTemplateDomainsFragmentAndContext()
        {
            var template = Template();
            var domain = new OxygenAdminDomain(Who()) { Id = 2, Name = "fr", Category = new OxygenDomainCategory(4, "sport"), DomainProd = new OxygenCharonDomain { Id = 9, Language = Language.French, Protocol = Protocol.https } };
            domain.DefaultTemplates[MimeType.Html] = template;
            var fragment = new OxygenPageSpecificFragment("foot");
            fragment.LocalizedNames.Add(2, "football");
            var page = new OxygenAdminPage(Who()) { Id = 5, Name = "p", Template = template, Fragment = fragment };
            page.Domains.Add(domain);
            page.Context.Add(new EntityContextReference(TypeNu.Sport, 22));

            var copy = RoundTrip(page);

            Assert.Equal(OxygenDataType.Page, copy.DataType);
            Assert.Same(copy.Template, copy.Domains[0].DefaultTemplates[MimeType.Html]);
            Assert.Equal("football", copy.Fragment.GetName(2));
            Assert.Equal("foot", copy.Fragment.GetName(99));
            Assert.Equal(Protocol.https, copy.Domains[0].DomainProd.Protocol);
            Assert.Equal(4, copy.Domains[0].Category.Id);
            Assert.Equal(22, copy.Context.Single().Id);
            Assert.Equal(7, copy.ModificationInfo.User.NetsportId);
        }

        /// <summary>
        /// Zones come back in layout order, each with its region as cell name; header zones report
        /// under 'Balise Head HTML'. GetZoneCollection returns the very header collection and null
        /// for an unknown region.
        /// </summary>
        [Fact]
        public void TemplateFindsItsZonesByRegionAfterTransport()
        {
            var copy = RoundTrip(Template());

            var zones = copy.GetZonesList();
            // Zone 13 is absent from the list because it lives inside dual zone 12.
            Assert.Equal(new[] { 10, 11, 12, 14 }, zones.Select(z => z.Id));
            Assert.Equal(new[] { "left", "right", "right", "Balise Head HTML" }, zones.Select(z => z.CellName));
            Assert.Same(copy.HeaderZones, copy.GetZoneCollection("Balise Head HTML"));
            Assert.Equal(2, copy.GetZoneCollection("right").Count);
            Assert.Null(copy.GetZoneCollection("nowhere"));
            // The dynamic zone of a dual zone is found through it, and takes its cell.
            Assert.Equal(13, zones[2].GetZone(13).Id);
            Assert.Equal("right", ((OxygenAdminDualZone)zones[2]).DynamicZone.CellName);
            // A template without a main region gives null rather than an empty list.
            Assert.Null(new OxygenAdminTemplate(Who()).GetZones());
        }

        /// <summary>
        /// Renaming the current template's first region makes zone 10, from the old 'left' region,
        /// count as deleted. Zones under unchanged region names are not listed.
        /// </summary>
        [Fact]
        public void TemplateListsZonesOfRemovedRegions()
        {
            var old = Template();
            var current = Template();
            ((TemplateRegion)current.MainRegion.SubRegions[0]).Name = "renamed";

            Assert.Equal(new[] { 10 }, current.GetDeletedZones(old).Select(z => z.Id));
        }

        /// <summary>
        /// The copy constructor must rebuild the region lookup, so the copied 'left' region still
        /// yields its one zone with that cell name.
        /// </summary>
        [Fact]
        public void CopiedServerTemplateFindsItsZonesByRegion()
        {
            var region = new TemplateRegion { Name = "left" };
            region.ServerZones.Add(OxygenServerZone.CreateInstance(new ExternalZone { Key = new ExternalZoneKey(ZoneProvider.Twilight, 1) }, MimeType.Html));
            var template = new OxygenServerTemplate { MainRegion = new TemplateMetaRegion() };
            template.MainRegion.SubRegions.Add(region);

            var copy = new OxygenServerTemplate(template);

            Assert.Single(copy.GetZoneCollection("left"));
            Assert.Equal("left", copy.GetZonesList().Single().CellName);
        }

        /// <summary>
        /// The property and its definition hold the same domain object and must still share it
        /// after the trip. Having a domain makes it a domain property, and assigning a zone
        /// property definition then throws ArgumentException.
        /// </summary>
        [Fact]
        public void PropertySharesItsDomainWithItsDefinition()
        {
            var domain = new OxygenAdminDomain(Who()) { Id = 2 };
            var definition = new OxygenAdminPropertyDefinition(Who()) { Id = 8, Name = "title", PropertyType = "string" };
            definition.Domains.Add(domain);
            var property = new OxygenAdminProperty(Who()) { Id = 6, Value = "x", PropertyDefinition = definition };
            property.Domains.Add(domain);

            var copy = RoundTrip(property);

            Assert.True(copy.IsDomainProperty);
            Assert.Same(copy.Domains[0], copy.PropertyDefinition.Domains[0]);
            Assert.Equal("x", copy.Value);
            Assert.Throws<ArgumentException>(() => copy.ZonePropertyDefinition = new ExternalZonePropertyDefinition());
        }

        /// <summary>
        /// Rights are flags: Update | Publish on pages includes Publish but not Delete. Each right
        /// points back to its profile, and that back-reference must be the same profile after
        /// transport.
        /// </summary>
        [Fact]
        public void UserProfileRightsSayWhatTheUserMayDo()
        {
            var user = new OxygenUser(Who()) { Id = 1, Name = "ann" };
            var pages = new OxygenAdminFeature { FeatureId = 1, Name = "Pages", DataType = OxygenDataType.Page };
            var users = new OxygenAdminFeature { FeatureId = 2, Name = "Users", DataType = OxygenDataType.User };
            user.Profile.Rights.Add(new OxygenProfileRight { Feature = pages, Profile = user.Profile, RightsNum = ProfileAction.Update | ProfileAction.Publish });
            user.Profile.Rights.Add(new OxygenProfileRight { Feature = users, Profile = user.Profile, RightsNum = ProfileAction.ReadOnly });

            var copy = RoundTrip(user);

            Assert.Equal(OxygenDataType.User, copy.DataType);
            Assert.All(copy.Profile.Rights, r => Assert.Same(copy.Profile, r.Profile));
            ProfileAction onPages = copy.Profile.Rights.Single(r => r.Feature.DataType == OxygenDataType.Page).RightsNum;
            Assert.True(onPages.HasFlag(ProfileAction.Publish));
            Assert.False(onPages.HasFlag(ProfileAction.Delete));
            Assert.Equal(ProfileAction.ReadOnly, copy.Profile.Rights.Single(r => r.Feature.FeatureId == 2).RightsNum);
        }

        /// <summary>
        /// A list typed by the base class must return each element as its concrete type. The
        /// ChangeLog constructor takes 7 before 3, yet the asserts read 3 as Version and 7 as the
        /// user id.
        /// </summary>
        [Fact]
        public void PublicationListKeepsEachEntityKindAndItsHistory()
        {
            var page = new OxygenAdminPage(Who()) { Id = 5 };
            page.ChangeLogs.Add(new ChangeLog(OxygenDataType.Page, 5, 7, 3) { Message = "first", PublishDate = new DateTime(2021, 1, 2) });
            var property = new OxygenAdminProperty(Who()) { Id = 6, PublicationInfo = Who() };
            var published = new List<BaseOxygenContextualEntity> { page, property };

            var copy = RoundTrip(published);

            Assert.IsType<OxygenAdminPage>(copy[0]);
            Assert.IsType<OxygenAdminProperty>(copy[1]);
            ChangeLog log = copy[0].ChangeLogs.Single();
            Assert.Equal(new object[] { OxygenDataType.Page, 5, 3, 7, "first" }, new object[] { log.DataType, log.OxygenId, log.Version, log.User.User.NetsportId, log.Message });
            Assert.Equal(new DateTime(2020, 5, 1), copy[1].PublicationInfo.Date);
        }

        /// <summary>
        /// Only Id counts: two definitions with id 1 and different names are equal, two nulls are
        /// equal, and one null is not. Distinct keeps the first of each id, giving a then other.
        /// </summary>
        [Fact]
        public void DefinitionComparerMatchesOnIdOnly()
        {
            var comparer = new OxygenAdminPropertyDefinitionComparer();
            var a = new OxygenAdminPropertyDefinition(Who()) { Id = 1, Name = "a" };
            var sameId = new OxygenAdminPropertyDefinition(Who()) { Id = 1, Name = "b" };
            var other = new OxygenAdminPropertyDefinition(Who()) { Id = 2, Name = "a" };

            Assert.True(comparer.Equals(null, null));
            Assert.False(comparer.Equals(a, null));
            Assert.True(comparer.Equals(a, sameId));
            Assert.False(comparer.Equals(a, other));
            Assert.Equal(new[] { a, other }, new[] { a, sameId, other }.Distinct(comparer));
        }

        /// <summary>
        /// The aggregator starts with an empty CSS value. Only zones marked Css are read, so the
        /// Labels zone is skipped. With FilterDuplicates, 'B.css' is dropped as a repeat of
        /// 'b.css', leaving a, b and c in first-seen order under property id 1.
        /// </summary>
        [Fact]
        public void AggregatorZoneGathersDistinctCssFilesOfCssZones()
        {
            var external = new ExternalAggregatorZone { Key = new ExternalZoneKey(ZoneProvider.Twilight, 2) };
            external.AggregatedProperties.Add(new ExternalAggregatedPropertyDefinition(ZoneProvider.Twilight)
            {
                Id = 1, NameInZone = "css", PropertyAggregatorHelper = new CSSPropertyAggregatorHelper(),
                AggregatedPropertyType = AggregatedPropertyType.Flatten | AggregatedPropertyType.FilterDuplicates
            });
            var aggregator = (OxygenServerAggregatorZone)OxygenServerZone.CreateInstance(external, MimeType.Html);
            Func<AggregatedProperty, string, OxygenServerZone> zone = (kind, files) =>
            {
                var z = OxygenServerZone.CreateInstance(new ExternalZone { AggregatedProperty = kind }, MimeType.Html);
                z.Properties.Add(new OxygenServerZoneFixedProperty(3, "CssFiles", files));
                return z;
            };

            Assert.Equal(string.Empty, aggregator.GetPropertyValue("CSS"));
            aggregator.AggregateZones(new[] { zone(AggregatedProperty.Css, "a.css,b.css"), zone(AggregatedProperty.Css, "B.css,c.css"), zone(AggregatedProperty.Labels, "d.css") });

            Assert.Equal(new[] { "a.css", "b.css", "c.css" }, aggregator.ValuesToAggregateByPropId[1]);
        }

        [Fact]
        public void PageConflictNamesEachConflictingPageOnce()
        {
            var page = new OxygenAdminPageSearchable(Who()) { Id = 4, Name = "home" };
            var other = new OxygenAdminPageSearchable(Who()) { Id = 9, Name = "news" };

            string message = new com.dranelio.oxygen.admin.exceptions.OxygenPageConflictException(new List<OxygenAdminPageSearchable> { page, other, page }).Message;

            Assert.Single(System.Text.RegularExpressions.Regex.Matches(message, "oxygen://page/4"));
            Assert.Contains("news : oxygen://page/9", message);
        }

        /// <summary>
        /// Names match regardless of case. The zone's fixed 'count' of 10 wins over the initial
        /// value 5, and 'Mode', having only a definition, gives its initial value. The final
        /// context takes Sport 2 and Team 4 from the override. Match, not among the available
        /// contexts, is absent, while the zone's own context keeps Sport 1.
        /// </summary>
        [Fact]
        public void ServerZoneReadsItsPropertiesAndContext()
        {
            var external = new ExternalZone { Key = new ExternalZoneKey(ZoneProvider.Twilight, 1) };
            external.Properties.Add(new ExternalZonePropertyDefinition { NameInZone = "Count", InitialValue = "5" });
            external.Properties.Add(new ExternalZonePropertyDefinition { NameInZone = "Mode", InitialValue = "list" });
            external.AvailableContexts.Add(TypeNu.Sport);
            external.AvailableContexts.Add(TypeNu.Team);
            var zone = OxygenServerZone.CreateInstance(external, MimeType.Html);
            zone.Properties.Add(new OxygenServerZoneFixedProperty(1, "count", "10"));
            zone.Context.Add(new EntityContextReference(TypeNu.Sport, 1));
            zone.Context.Add(new EntityContextReference(TypeNu.Match, 3));
            zone.ContextOverride = new Context();
            zone.ContextOverride.Add(new EntityContextReference(TypeNu.Sport, 2));
            zone.ContextOverride.Add(new EntityContextReference(TypeNu.Team, 4));

            Assert.Equal("10", zone.GetPropertyValue("COUNT"));
            Assert.Equal("list", zone.GetPropertyValue("mode"));
            Assert.Null(zone.GetPropertyValue("none"));
            var final = zone.GetFinalContext();
            Assert.Equal(2, final[TypeNu.Sport]);
            Assert.Equal(4, final[TypeNu.Team]);
            Assert.False(final.ContainsKey(TypeNu.Match));
            Assert.Equal(1, zone.Context.Single(c => c.Type == TypeNu.Sport).Id);
        }

        /// <summary>
        /// Both the constructor from id and name and the copy constructor must set the page
        /// metadata data type.
        /// </summary>
        [Fact]
        public void PageMetadataReferenceKeepsItsDataType()
        {
            var reference = new OxygenServerPageMetadataReference(2, "foot");

            Assert.Equal(OxygenDataType.PageMetadata, reference.DataType);
            Assert.Equal(reference.DataType, new OxygenServerPageMetadataReference(reference).DataType);
        }
    }

    // Reading the settings loads the configuration, so this runs in the database collection,
    // after its fixture has written the test configuration.
    [Collection("MariaDb")]
    public class OxygenZoneSettingsTests
    {
        /// <summary>
        /// Settings.Default is shared, so the host is saved and restored in finally. A zone that
        /// may be geolocalized gets the akacnt placeholder only when its IsGeolocalized property is
        /// 'True'.
        /// </summary>
        [Fact]
        public void GeolocalizableZoneWithoutGeolocationPropertySerialises()
        {
            var settings = com.dranelio.oxygen.admin.Properties.Settings.Default;
            var external = new ExternalZone { Key = new ExternalZoneKey(ZoneProvider.Twilight, 1), ZoneType = ZoneType.MayBeGeolocalized, PathInfo = "/image" };
            var zone = OxygenServerZone.CreateInstance(external, MimeType.Html);
            var geolocalized = OxygenServerZone.CreateInstance(external, MimeType.Html);
            geolocalized.Properties.Add(new OxygenServerZoneFixedProperty(1, "IsGeolocalized", "True"));
            object host = settings["TwilightZoneHost"];
            settings["TwilightZoneHost"] = "http://zones";
            try
            {
                Assert.DoesNotContain("akacnt", zone.SerializedZone);
                Assert.Contains("&akacnt=$(akacnt)", geolocalized.SerializedZone);
            }
            finally
            {
                settings["TwilightZoneHost"] = host;
            }
        }
    }
}
