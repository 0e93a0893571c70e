/*
 * Maps link elements of a live comment to and from the database for the generic element factory
 * base. Writing flattens the link into its URL, its type name and, when it points at an entity,
 * that entity's Netsport id. Reading rebuilds the link from the Netsport id and link type, or,
 * when no id is stored, by re-parsing the stored URL through the shared link factory.
 */
using System;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;

namespace com.dranelio.factory.admin
{
    public class AdminLiveCommentLinkFactory : AdminLiveCommentElementFactoryT<AdminLiveCommentLink>
    {
        protected override string GetProcedure
        {
            get { return "V6PS_ADMIN_LIVE_COMMENT_LINK"; }
        }

        protected override string SaveProcedure
        {
            get { return "V6PI_ADMIN_LIVE_COMMENT_LINK"; }
        }

        /// <summary>
        /// LINK_NETSPORT_ID is null for links without a linked entity; otherwise the entity must
        /// implement IAdminIdentifier or the cast throws.
        /// </summary>
        protected override void BuildLiveCommentElementParameters(Query query, AdminLiveCommentLink link, int commentId)
        {
            query.CreateParameter("@LINK_DESCRIPTION_CH", Query.GetSqlValue(link.Description));
            query.CreateParameter("@LINK_PICTURE_URL_CH", Query.GetSqlValue(link.PictureUrl));
            query.CreateParameter("@LINK_TITLE_CH", Query.GetSqlValue(link.Title));
            query.CreateParameter("@LINK_URL_CH", link.Link.GetDatabaseUrl());
            query.CreateParameter("@LINK_NETSPORT_ID", link.Link.LinkedEntity != null ? (int?)((IAdminIdentifier)link.Link.LinkedEntity).NetsportId : null);
            query.CreateParameter("@LINK_TYPE_CH", link.Link.LinkType.ToString());

        }

        protected override AdminLiveCommentLink BuildLiveCommentElementFromDataRow(DataRow row, AdminLanguage language, int commentId)
        {
            var link = new AdminLiveCommentLink
            {
                Link = new BaseAdminLink()
            };

            if (row["LINK_DESCRIPTION_CH"] != DBNull.Value)
                link.Description = (string)row["LINK_DESCRIPTION_CH"];

            if (row["LINK_PICTURE_URL_CH"] != DBNull.Value)
                link.PictureUrl = (string)row["LINK_PICTURE_URL_CH"];

            if (row["LINK_TITLE_CH"] != DBNull.Value)
                link.Title = (string)row["LINK_TITLE_CH"];

            // Type text is matched case-insensitively against AdminLinkType names. Unrecognised
            // text yields a BaseLinkType built with no argument, while a null column leaves
            // whatever type BaseAdminLink's constructor set.
            if (row["LINK_TYPE_CH"] != DBNull.Value)
            {
                AdminLinkType adminLinkType;
                if (Enum.TryParse((string)row["LINK_TYPE_CH"], true, out adminLinkType))
                {
                    link.Link.LinkType = new BaseLinkType(adminLinkType);
                }
                else
                {
                    link.Link.LinkType = new BaseLinkType();
                }
            }

            if (row["LINK_NETSPORT_ID"] != DBNull.Value)
            {
                try
                {
                    // External and Internal links get no linked entity here. For other types the
                    // type name is reused as an AdminDataType name, so a link type named X needs
                    // an AdminDataType member X; without a match, Enum.Parse throws and control
                    // lands in the catch.
                    if (link.Link.LinkType.AdminLinkType != AdminLinkType.External && link.Link.LinkType.AdminLinkType != AdminLinkType.Internal)
                    {
                        var entityForLink = (AdminDataType)Enum.Parse(typeof(AdminDataType), link.Link.LinkType.AdminLinkType.ToString());
                        link.Link.LinkedEntity = new AdminEntityReference(entityForLink) { NetsportId = (int)row["LINK_NETSPORT_ID"] };

                        // Page is replaced only when the entity type has a non-empty page mapping.
                        var page = BaseAdminLink.GetEntityLinkPages(entityForLink);
                        if (page != String.Empty)
                            link.Link.Page = page;
                    }
                }
                catch 
                {
                    // Any failure while resolving the entity is only logged; the link is still
                    // returned, without a linked entity.
                    Log.Warn(@"Live comment element link is not correct: LINK_NETSPORT_ID = {0}", (int)row["LINK_NETSPORT_ID"]);
                }

            }
            else
            {
                // Without a Netsport id the stored URL is required, since a null value fails the
                // cast. The link is rebuilt from it by the link factory, then copied onto this
                // link's instance.
                var urlDataBase = (string)row["LINK_URL_CH"];
                var link2 = AdminFactoryHelper.AdminLinkF.GetLinkFromUrl(urlDataBase);
                link.Link.UpdateFromBaseAdminLink(link2);
            }
            return link;
        }
    }
}
