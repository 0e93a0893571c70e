/*
 * Reads, updates and inserts breaking news items for a language and a set of partners through
 * three stored procedures on the INFO database. Each public method first turns the partners into a
 * table-valued parameter with one row per partner code. It then adds the language and, for
 * inserts, the item's fields. Reading maps every returned row into an entity with
 * BuildBreakingNews, which resolves the partner, the link type and either a URL or a linked
 * entity.
 */
using System;
using com.dranelio.business.admin;
using System.Data;
using com.dranelio.data;
using com.dranelio.logging;
using com.dranelio.enums;

namespace com.dranelio.factory.admin
{
    public class AdminBreakingNewsFactory
    {
        #region private constants
        private const string PI_ADMIN_BREAKING_NEWS = "V6PI_ADMIN_BREAKING_NEWS";
        private const string PU_ADMIN_BREAKING_NEWS = "V6PU_ADMIN_BREAKING_NEWS";
        private const string PS_ADMIN_BREAKING_NEWS = "V6PS_ADMIN_BREAKING_NEWS";
        #endregion private constants

        /// <summary>Gets the breaking news.</summary>
        /// <param name="adminLanguage">The admin language.</param>
        /// <param name="partners">The partners.</param>
        public AdminBreakingNewsEntity[] GetBreakingNews(AdminLanguage adminLanguage, AdminPartner[] partners)
        {
            Query query = new Query();
            // Each partner becomes a one-value row holding its code, in the shape of the table
            // type passed to CreateParameterDatatable. An empty partner array gives a table with
            // no rows.
            Object[][] parnerCodesObject = new Object[partners.Length][];
            for (Int32 partnerIndex = 0; partnerIndex < partners.Length; partnerIndex++)
                parnerCodesObject[partnerIndex] = new Object[] { partners[partnerIndex].Code };
            DataTable parameterDataTable = Query.CreateParameterDatatable(DataTableHelper.TVP_CHAR, parnerCodesObject);
            query.CreateParameter("@PARCODES", parameterDataTable);
            query.CreateParameter("@LAN_ID", (Int32)adminLanguage);
            DataRowCollection rows = query.GetRowsFromSP(Database.INFO, PS_ADMIN_BREAKING_NEWS);
            // The result array has one entry per returned row, in the order the procedure returns
            // them.
            AdminBreakingNewsEntity[] breakingNews = new AdminBreakingNewsEntity[rows.Count];
            for (Int32 rowIndex = 0; rowIndex < rows.Count; rowIndex++)
                breakingNews[rowIndex] = BuildBreakingNews(rows[rowIndex]);
            return breakingNews;
        }

        /// <summary>Updates the breaking news.</summary>
        /// <param name="adminLanguage">The admin language.</param>
        /// <param name="partners">The partners.</param>
        public void UpdateBreakingNews(AdminLanguage adminLanguage, AdminPartner[] partners)
        {
            // This uses the same partner table and language as GetBreakingNews. The procedure runs
            // through GetRowsFromSP, and any rows it returns are ignored.
            Query query = new Query();
            Object[][] parnerCodesObject = new Object[partners.Length][];
            for (Int32 partnerIndex = 0; partnerIndex < partners.Length; partnerIndex++)
                parnerCodesObject[partnerIndex] = new Object[] { partners[partnerIndex].Code };
            DataTable parameterDataTable = Query.CreateParameterDatatable(DataTableHelper.TVP_CHAR, parnerCodesObject);
            query.CreateParameter("@PARCODES", parameterDataTable);
            query.CreateParameter("@LAN_ID", (Int32)adminLanguage);
            query.GetRowsFromSP(Database.INFO, PU_ADMIN_BREAKING_NEWS);
        }

        /// <summary>Inserts the breaking news.</summary>
        /// <param name="breakingNewsEntity">The breaking news entity.</param>
        /// <param name="adminLanguage">The admin language.</param>
        /// <param name="partners">The partners.</param>
        public void InsertBreakingNews(AdminBreakingNewsEntity breakingNewsEntity, AdminLanguage adminLanguage, AdminPartner[] partners)
        {
            Query query = new Query();
            Object[][] parnerCodesObject = new Object[partners.Length][];
            for (Int32 partnerIndex = 0; partnerIndex < partners.Length; partnerIndex++)
                parnerCodesObject[partnerIndex] = new Object[] { partners[partnerIndex].Code };
            DataTable parameterDataTable = Query.CreateParameterDatatable(DataTableHelper.TVP_CHAR, parnerCodesObject);
            query.CreateParameter("@PARCODES", parameterDataTable);
            query.CreateParameter("@LAN_ID", (Int32)adminLanguage);
            query.CreateParameter("@TITLE", breakingNewsEntity.Title);
            query.CreateParameter("@TEXT", breakingNewsEntity.Text);
            // Link parameters are sent only when a link exists. The linked id is null when the
            // link points at no entity, and the link type is sent as its string form, which
            // BuildBreakingNews parses back.
            if (breakingNewsEntity.Link != null)
            {
                query.CreateParameter("@URL", breakingNewsEntity.Link.GetDatabaseUrl());
                query.CreateParameter("@URL_LINKTYPE", breakingNewsEntity.Link.LinkType.ToString());
                query.CreateParameter("@URL_LINKEDID", breakingNewsEntity.Link.LinkedEntity == null ? (int?)null : breakingNewsEntity.Link.LinkedEntity.NetsportId);
            }
            query.CreateParameter("@DATE", breakingNewsEntity.Date);
            query.GetRowsFromSP(Database.INFO, PI_ADMIN_BREAKING_NEWS);
        }

        private AdminBreakingNewsEntity BuildBreakingNews(DataRow row)
        {
            AdminBreakingNewsEntity breakingNews = new AdminBreakingNewsEntity();
            breakingNews.Title = (String)row["BRN_TITLE_CH"];
            breakingNews.Text = (String)row["BRN_TEXT_CH"];
            breakingNews.Date = (DateTime)row["BRN_DATE_DT"];
            breakingNews.IsPublished = Convert.ToBoolean(row["BRN_PUBLISHED_BL"]);
            // The stored partner code is lowercased before the AdminPartners lookup, so a code
            // stored in any case is matched against lowercase keys.
            breakingNews.Partner = AdminPublicationFactory.AdminPartners[((String)row["PAR_CODE_CH"]).ToLower()];
            // A link object is always created, even when every link column is null.
            breakingNews.Link = new BaseAdminLink();
            if (row["BRN_LINKTYPE_CH"] != DBNull.Value)
            {
                String jsonLinkType = (String)row["BRN_LINKTYPE_CH"];
                AdminLinkType linkType;
                EmbedType embedType;
                // The stored type is matched case-insensitively, first against AdminLinkType and
                // then against EmbedType. Text that matches neither gives a default BaseLinkType.
                if (Enum.TryParse<AdminLinkType>(jsonLinkType, true, out linkType))
                    breakingNews.Link.LinkType = new BaseLinkType(linkType);
                else if (Enum.TryParse<EmbedType>(jsonLinkType, true, out embedType))
                    breakingNews.Link.LinkType = new BaseLinkType(embedType);
                else breakingNews.Link.LinkType = new BaseLinkType();
            }
            if (row["BRN_URL_CH"] != DBNull.Value)
            {
                // A stored URL sets the database URL and the page derived from it, and a linked id
                // below may replace both.
                breakingNews.Link.DatabaseUrl = (String)row["BRN_URL_CH"];
                breakingNews.Link.Page = BaseAdminLink.GetPage(breakingNews.Link.DatabaseUrl);
            }
            // A linked id is kept only when the link type's string also names an AdminDataType
            // member. The reference then takes that type and id, the entity's page replaces the
            // URL page when one exists, and both URLs are cleared so the link points at the
            // entity. If anything in this block throws, for example when the type does not parse,
            // a warning is logged and the link keeps what was built from the URL.
            if (row["BRN_LINKEDID_NU"] != DBNull.Value)
            {
                try
                {
                    AdminDataType linkedDataType = (AdminDataType)Enum.Parse(typeof(AdminDataType), breakingNews.Link.LinkType.ToString());
                    breakingNews.Link.LinkedEntity = new AdminEntityReference(linkedDataType)
                    {
                        NetsportId = (int)row["BRN_LINKEDID_NU"]
                    };
                    String linkedPage = BaseAdminLink.GetEntityLinkPages(linkedDataType);
                    if (linkedPage != String.Empty)
                        breakingNews.Link.Page = linkedPage;
                    breakingNews.Link.DatabaseUrl = null;
                    breakingNews.Link.FriendlyUrl = null;
                }
                catch
                {
                    Log.Warn("Breaking News link is not correct: URL_LINKEDID_CH = {0}", (Int32)row["BRN_LINKEDID_NU"]);
                }
            }
            return breakingNews;
        }    
    }
}
