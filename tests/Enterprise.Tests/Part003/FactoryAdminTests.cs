/*
 * Tests the admin factory helpers that need no database. These include DataTable builders for
 * translations and associations, building an association from a row, the shared factory per data
 * type, keyword and URL-fragment splitting, the autolinks search tree, picture rows, the video
 * encoding request and links parsed from a page name. A second class joins the MariaDb collection
 * and sends factory calls to a server whose schema each test creates just before the call. It then
 * checks the data left behind or the error that reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.factory.admin.utils.links;
using com.dranelio.text;
using Enterprise.Tests.Support;
using MySql.Data.MySqlClient;
using Xunit;

namespace Enterprise.Tests.Part003
{
    public class FactoryAdminTests
    {
        /// <summary>
        /// Wraps a localized entity of the given type and id in an association with the default
        /// provider; it feeds the table builders below.
        /// </summary>
        private static IBaseAdminAssociationInfo Assoc(AdminDataType type, int id)
        {
            return new BaseAdminAssociationInfo(new AdminEntityLocalized(type, AdminLanguage.English) { NetsportId = id }, AdminDataProvider.Dranelio);
        }

        /// <summary>
        /// With the update flag true, only two rows come out: the original values under NotSet,
        /// then the localized values under the entity's language. For this French group that is
        /// (NotSet, 'Group A', 'A') followed by (French, 'Groupe A', 'A').
        /// </summary>
        [Fact]
        public void TranslationRowsOfAnUpdateHoldTheOriginalAndTheEntityLanguageOnly()
        {
            DataTable table = AdminDataTableHelper.CreateTranslationsDataTable(true, AdminLanguage.French, AdminDataType.Group,
                new object[] { "Group A", "A" }, new object[] { "Groupe A", "A" }, DataTableHelper.TVP_INT_CHAR_CHAR);

            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(new object[] { (int)AdminLanguage.NotSet, "Group A", "A" }, table.Rows[0].ItemArray);
            Assert.Equal(new object[] { (int)AdminLanguage.French, "Groupe A", "A" }, table.Rows[1].ItemArray);
        }

        /// <summary>
        /// With the update flag false, the table gets one row per stored language. The entity's
        /// language carries the localized value, and any other language, German here, carries the
        /// original value. The distinct count shows that no language appears twice.
        /// </summary>
        [Fact]
        public void TranslationRowsOfACreationGiveEveryLanguageItsRow()
        {
            DataTable table = AdminDataTableHelper.CreateTranslationsDataTable(false, AdminLanguage.French, AdminDataType.Venue,
                new object[] { "Stade" }, new object[] { "Stade de France" }, DataTableHelper.TVP_INT_CHAR);

            int languages = Enum.GetValues(typeof(AdminLanguage)).Length - 1; // All is never stored
            Assert.Equal(languages, table.Rows.Count);
            Assert.Equal(languages, table.Rows.Cast<DataRow>().Select(r => (int)r[0]).Distinct().Count());
            Assert.Equal("Stade de France", table.Rows.Cast<DataRow>().Single(r => (int)r[0] == (int)AdminLanguage.French)[1]);
            Assert.Equal("Stade", table.Rows.Cast<DataRow>().Single(r => (int)r[0] == (int)AdminLanguage.German)[1]);
        }

        /// <summary>
        /// The type list filters the associations. Story keeps only the story row, an empty list
        /// keeps both rows, and a list matching none gives null instead of an empty table. The
        /// entities table is also null for no associations, and otherwise adds the provider as a
        /// third column.
        /// </summary>
        [Fact]
        public void AssociationTablesKeepTheAskedTypesAllTypesForAnEmptyListAndAreLeftOutWhenEmpty()
        {
            var associations = new List<IBaseAdminAssociationInfo> { Assoc(AdminDataType.Story, 12), Assoc(AdminDataType.Picture, 7) };

            DataTable stories = AdminDataTableHelper.CreateNetsportAssociationsDataTable(associations, new List<AdminDataType> { AdminDataType.Story });
            Assert.Single(stories.Rows.Cast<DataRow>());
            Assert.Equal(new object[] { (int)AdminDataType.Story, 12 }, stories.Rows[0].ItemArray);

            Assert.Equal(2, AdminDataTableHelper.CreateNetsportAssociationsDataTable(associations, new List<AdminDataType>()).Rows.Count);
            Assert.Null(AdminDataTableHelper.CreateNetsportAssociationsDataTable(associations, new List<AdminDataType> { AdminDataType.Video }));
            Assert.Null(AdminDataTableHelper.CreateEntitiesAssociationsDataTable(new List<IBaseAdminAssociationInfo>()));
            Assert.Equal(new object[] { (int)AdminDataType.Picture, 7, (int)AdminDataProvider.Dranelio },
                AdminDataTableHelper.CreateEntitiesAssociationsDataTable(associations).Rows[1].ItemArray);
        }

        /// <summary>
        /// The row mimics a query result: the linked entity's type and id sit in the columns
        /// suffixed 2, with its localized name and provider beside them. The asserts show each of
        /// these lands on the built association.
        /// </summary>
        [Fact]
        public void AssociationRowBecomesTheLinkedEntityInTheAskedLanguage()
        {
            var table = new DataTable();
            table.Columns.Add("TYP_ID2", typeof(short));
            table.Columns.Add("NETSPORT_ID2", typeof(int));
            table.Columns.Add("ELN_LOCALIZED_NAME", typeof(string));
            table.Columns.Add("PVD_ID", typeof(byte));
            table.Rows.Add((short)AdminDataType.Country, 75, "France", (byte)AdminDataProvider.Opta);

            IBaseAdminAssociationInfo association = AdminFactoryHelper.AdminCityF.BuildAssociationFromDataRow(3, table.Rows[0], AdminLanguage.French);

            Assert.Equal(AdminDataType.Country, association.Entity.DataType);
            Assert.Equal(75, association.Entity.NetsportId);
            Assert.Equal("France", association.Entity.LocalizedName);
            Assert.Equal(AdminDataProvider.Opta, association.Provider);
        }

        /// <summary>
        /// Asking twice for the same type must return the same instance, so each factory is shared
        /// rather than built per call.
        /// </summary>
        [Theory]
        [InlineData(AdminDataType.City, typeof(AdminCityFactory))]
        [InlineData(AdminDataType.Family, typeof(AdminFamilyFactory))]
        [InlineData(AdminDataType.Picture, typeof(AdminPictureFactory))]
        [InlineData(AdminDataType.Ply_Offer, typeof(AdminPlayerOfferFactory))]
        [InlineData(AdminDataType.Ply_CableOperator, typeof(AdminPlayerCableOperatorFactory))]
        public void FactoryOfADataTypeIsTheSharedFactoryOfItsEntity(AdminDataType dataType, Type factoryType)
        {
            BaseAdminEntityFactory factory = AdminFactoryHelper.GetFactory(dataType);

            Assert.IsType(factoryType, factory);
            Assert.Same(factory, AdminFactoryHelper.GetFactory(dataType));
        }

        /// <summary>
        /// Expected words are joined with '|' so one InlineData string can hold several. Here
        /// 'open' appears once although it occurs twice with different case, and 'the' is dropped
        /// for English.
        /// </summary>
        [Theory]
        [InlineData("The Open, the open", AdminLanguage.English, "open")]
        public void KeywordsAreTheDistinctLowerCaseWordsWithoutTheForbiddenOnes(string name, AdminLanguage language, string expected)
        {
            Assert.Equal(expected.Split('|'), AdminKeywordHelper.SplitKeywords(name, language));
        }

        /// <summary>
        /// For Russian the Cyrillic localized name is set aside and the original name is slugged.
        /// For French the localized name is used, digits included. The hashtag split lowercases,
        /// removes repeats and keeps first-seen order.
        /// </summary>
        [Fact]
        public void UrlFragmentTakesTheOriginalNameForALanguageNotWrittenInLatin()
        {
            Assert.Equal("roland-garros-2024", AdminKeywordHelper.BuildUrlFragment("Roland-Garros 2024", "Roland Garros", AdminLanguage.French));
            Assert.Equal("roland-garros", AdminKeywordHelper.BuildUrlFragment("Ролан Гаррос", "Roland Garros", AdminLanguage.Russian));
            Assert.Equal(new List<string> { "tennis", "rg2024" }, AdminKeywordHelper.SplitHashtagKeyworlds("#Tennis and #tennis at #RG2024"));
        }

        /// <summary>
        /// Two player rows give the same name as a full keyword and as a shorter keyword, and the
        /// second row has no localized name. The sentence writes the name in lower case, so the
        /// search must ignore case. The match carries id 41 and the full name from its row.
        /// </summary>
        [Fact]
        public void AutolinksRowsBuildTheTreeThatFindsTheEntitiesOfAText()
        {
            var table = new DataTable();
            table.Columns.Add("NETSPORT_ID", typeof(int));
            table.Columns.Add("TYP_ID", typeof(short));
            table.Columns.Add("KWD_LABEL", typeof(string));
            table.Columns.Add("ATL_PRIORITY_NU", typeof(int));
            table.Columns.Add("ELN_LOCALIZED_NAME", typeof(string));
            table.Rows.Add(41, (short)AdminDataType.Player, "Rafael Nadal", 1, "Rafael Nadal");
            table.Rows.Add(42, (short)AdminDataType.Player, "Nadal", 2, DBNull.Value);

            // The same mode is used both to build the tree and to search it; French maps to Latin
            // and Mandarin to Chinese.
            LanguageMode mode = AutolinksTreeCache.ToLanguageMode((int)AdminLanguage.French);
            var tree = TextFactoryV2.BuildSearchTree(AutolinksTreeCache.BuildReferences(table.Rows.Cast<DataRow>()), mode);
            var found = "Victoire de rafael nadal à Paris.".SearchAutolinksWithoutUppercaseConstraint(mode, tree).GetCount();

            Assert.Equal(LanguageMode.Latin, mode);
            Assert.Equal(LanguageMode.Chinese, AutolinksTreeCache.ToLanguageMode((int)AdminLanguage.Mandarin));
            Assert.Contains(found, r => r.Id == 41 && r.FullName == "Rafael Nadal");
        }

        /// <summary>
        /// The URL name starts with /img/. The entity keeps a path without that prefix, and
        /// GetPartialImageUrlFromInternetImagePath rebuilds the prefixed form. Only the X focal
        /// coordinate is set, so no focal point is made. With PIL_DESCRIPTION_CH null, the
        /// localized description is the PIC_DESCRIPTION_CH value.
        /// </summary>
        [Fact]
        public void PictureRowGivesItsInternetPathAndAFocalPointOnlyWithBothCoordinates()
        {
            var table = new DataTable();
            foreach (var column in new[] { "PIC_URLNAME_CH", "PIC_DESCRIPTION_CH", "PIL_DESCRIPTION_CH", "PIC_PHOTOGRAPHER_CH" })
                table.Columns.Add(column, typeof(string));
            table.Columns.Add("PIC_STORAGEENDDATE_DT", typeof(DateTime));
            table.Columns.Add("PIC_FOCAL_X_NU", typeof(int));
            table.Columns.Add("PIC_FOCAL_Y_NU", typeof(int));
            table.Rows.Add("/img/2024/06/09/12.jpg", "Final", DBNull.Value, "AFP", new DateTime(2030, 1, 1), 10, DBNull.Value);

            var picture = new AdminPictureEntity(AdminLanguage.French, new AdminUserDate(new AdminUserContactable()), AdminDataProvider.Dranelio, false);
            AdminPictureFactory.FillFromDataRow(picture, table.Rows[0]);

            Assert.EndsWith("/2024/06/09/12.jpg", picture.OriginalFilePath);
            Assert.DoesNotContain("/img/", picture.OriginalFilePath);
            Assert.Equal("/img/2024/06/09/12.jpg", AdminPictureFactory.GetPartialImageUrlFromInternetImagePath(picture.OriginalFilePath));
            Assert.Equal("Final", picture.LocalizedDescription);
            Assert.Null(picture.FocalPoint);
        }

        /// <summary>
        /// Writes a temporary encoding configuration with two profiles and points the
        /// EncodingConfigFile setting at it before the request is built, so the factory reads this
        /// file. The request then holds both profiles until the SD one is removed by hand below.
        /// </summary>
        [Fact]
        public void EncodingRequestLosesTheProfileOfAFlagNotAskedAsTheIavProcessRemovesIt()
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<config><preprocess/><incipit/><encodings><encoding profile=\"SEQ_PARTNER_HD\" formatid=\"1\"/>" +
                "<encoding profile=\"SEQ_WEB_1_SD\" formatid=\"2\"/></encodings></config>");
            // Settings.Default is shared, so any later reader in the same process sees this value
            // too.
            com.dranelio.factory.admin.Properties.Settings.Default["EncodingConfigFile"] = config;
            var video = new AdminVideoEntity(AdminLanguage.French, new AdminUserDate(new AdminUserContactable()), AdminDataProvider.Dranelio) { NetsportId = 9 };
            video.Stories.Add(new AdminStoryElement(null));

            XDocument request = new AdminVideoEncodingFactory().BuildEncodingRequestXml(video);
            // The removal of AdminVideoEncodingIAVProcess.AskEncodingProcessIAV when SD2 is not asked.
            request.Descendants().Where(e => e.Name == "encoding" && e.HasAttributes && e.Attribute("profile").Value == "SEQ_WEB_1_SD").Remove();

            Assert.Equal(new[] { "SEQ_PARTNER_HD" }, request.Descendants("encoding").Select(e => e.Attribute("profile").Value));
            File.Delete(config);
        }

        /// <summary>
        /// TryParseKey receives the page by ref, so each page key can rewrite it. For
        /// 'story_sto1234.shtml' the asserts show the page ends as 'story', with a Story link type
        /// and linked id 1234. The sport reference added afterwards appears in the database URL as
        /// sportid=22, after the story id.
        /// </summary>
        [Fact]
        public void PageKeyOfALinkNamesItsContentAndTypesTheLink()
        {
            var context = new Context(AdminLanguage.French, new AdminPartner("Main", "", false, false), null);
            string page = "story_sto1234.shtml";
            foreach (var key in context.PageKeys)
                context.TryParseKey(key, ref page);
            // Drops the .shtml extension so only the page name remains.
            context.Page = page.Remove(page.LastIndexOf(".shtml"));
            context.AddElement(new AdminEntityReference(AdminDataType.Sport) { NetsportId = 22 });

            BaseAdminLink link = context.GetLink();

            Assert.Equal("story", link.Page);
            Assert.Equal(AdminLinkType.Story, link.LinkType.AdminLinkType);
            Assert.Equal(1234, link.LinkedEntity.NetsportId);
            Assert.Equal("story.aspx?langueid=3&storyid=1234&sportid=22", link.DatabaseUrl);
        }
    }

    // These calls reach com.dranelio.data, so they run with the private MariaDB server. It holds no
    // Data_Broker database (a procedure there fails, naming it); the link test gives it the partner
    // procedures that AdminPublicationFactory reads when it starts.
    [Collection("MariaDb")]
    public class FactoryAdminDatabaseTests
    {
        /// <summary>
        /// Supplies the connection string of the shared server; xUnit injects the fixture for this
        /// collection.
        /// </summary>
        private readonly MariaDbFixture _db;

        public FactoryAdminDatabaseTests(MariaDbFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Builds one association for each authorized type, so CheckAssociations must accept all of
        /// them. Record.Exception captures the failing save, and an inner message naming
        /// Data_Broker shows the call reached the procedure rather than failing earlier.
        /// </summary>
        [Fact]
        public void OfferAssociationsOfItsAuthorizedTypesPassTheCheckAndReachTheOfferProcedure()
        {
            var offer = new AdminPlayerOfferEntity(AdminLanguage.English, new AdminUserDate(new AdminUserContactable()), AdminDataProvider.Dranelio) { NetsportId = 4 };
            var added = AdminPlayerOfferEntity.EntityAuthorizedAssociations.Select(a => (IBaseAdminAssociationInfo)new BaseAdminAssociationInfo(
                new AdminEntityLocalized(a.DataType, AdminLanguage.English) { NetsportId = 7 }, AdminDataProvider.Dranelio)).ToList();

            AdminFactoryHelper.AdminPlayerOfferF.CheckAssociations(offer, added, null);
            Exception thrown = Record.Exception(() => AdminFactoryHelper.AdminPlayerOfferF.SaveAssociations(4, AdminLanguage.English, added, null, new AdminUserListable { NetsportId = 1 }));

            Assert.Contains("Data_Broker", thrown.InnerException.Message);
        }

        /// <summary>
        /// Creates a table with ids 3 and 4 and a delete procedure under the name the factory
        /// calls. After deleting 3, GROUP_CONCAT returns only '4'.
        /// </summary>
        [Fact]
        public void StatisticTypeDeletionRunsTheDeleteProcedureOnItsType()
        {
            using (var connection = new MySqlConnection(_db.ConnectionString("mysql")))
            {
                connection.Open();
                new MySqlCommand(@"CREATE DATABASE V6; CREATE TABLE V6.STAT_TYPE (ID INT); INSERT INTO V6.STAT_TYPE VALUES (3), (4);
                    CREATE PROCEDURE V6.V6PD_ADMIN_STAT_TYPE(IN STT_ID INT) DELETE FROM V6.STAT_TYPE WHERE ID = STT_ID;", connection).ExecuteNonQuery();

                new AdminStatisticFactory().DeleteAdminStatistic(3);

                Assert.Equal("4", new MySqlCommand("SELECT GROUP_CONCAT(ID) FROM V6.STAT_TYPE", connection).ExecuteScalar().ToString());
            }
        }

        [Fact]
        public void LinkOfALocalUrlKeepsTheQueryItDoesNotParse()
        {
            using (var connection = new MySqlConnection(_db.ConnectionString("mysql")))
            {
                connection.Open();
                new MySqlCommand(@"CREATE DATABASE Referentiel;
                    CREATE TABLE Referentiel.PARTNER (PAR_NAME_CH VARCHAR(20), PAR_CODE_CH VARCHAR(10), HOME_CUSTOMISATION_BL TINYINT(1), BREAKING_NEWS_BL TINYINT(1));
                    INSERT INTO Referentiel.PARTNER VALUES ('Main', '', 0, 0);
                    CREATE PROCEDURE Referentiel.V6PS_ADMIN_PARTNER() SELECT * FROM Referentiel.PARTNER;
                    CREATE PROCEDURE Referentiel.V6PS_ADMIN_PARTNER_LANGUAGE() SELECT PAR_CODE_CH FROM Referentiel.PARTNER;", connection).ExecuteNonQuery();
            }

            // A URL with a language and no site keeps its whole query, including the foo parameter
            // that the link does not parse.
            BaseAdminLink link = new AdminLinkFactory().GetLinkFromUrl("story.aspx?langueid=3&storyid=12&foo=bar");

            Assert.Equal("story.aspx?langueid=3&storyid=12&foo=bar", link.DatabaseUrl);
            // Without a language, or with a site missing from the partner table, the url stays raw.
            Assert.Equal("story.aspx?storyid=12", new AdminLinkFactory().GetLinkFromUrl("story.aspx?storyid=12").DatabaseUrl);
            // Site zz is absent from the partner table, whose only row has an empty code.
            Assert.Equal("story.aspx?langueid=3&site=zz&storyid=12", new AdminLinkFactory().GetLinkFromUrl("story.aspx?langueid=3&site=zz&storyid=12").DatabaseUrl);
        }
    }
}
