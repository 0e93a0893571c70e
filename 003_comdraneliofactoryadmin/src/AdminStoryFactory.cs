/*
 * Loads and saves editorial stories through stored procedures of the Admin database, as the
 * story-specific implementation of the generic admin entity factory. A save trims text fields to
 * their column lengths and collects scalar values, links, authors, RSC codes and association
 * tables into parameters of one insert procedure. Picture, video, slideshow, quick poll and
 * animation associations are not taken from the caller; they are rebuilt from the story's picture,
 * its illustration and its paragraph XML, then compared with what is stored. A load reads a
 * multi-table result set into the entity, then runs separate queries for RSC codes, broadcast id
 * and the associated entity. Other members manage EPG programming associations, story elements
 * embedded in other entities, short stories for notifications and autolink detection in texts.
 */
using com.dranelio.business.admin;
using com.dranelio.business.admin.epg;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.text;
using com.dranelio.toolkit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Story factory: supplies the story overrides of the generic admin factory plus extra story,
    /// EPG and autolink helpers. Most members build a Query, add named parameters and call a
    /// procedure on Database.Admin, so each parameter name must match what that procedure declares.
    /// </summary>
    public class AdminStoryFactory : BaseAdminEntityFactory<AdminStoryEntity>
    {
        #region Constants

        #region DB Max fields Length

        /// <summary>
        /// Maximum lengths, in characters, that story text fields are cut to on whole-word
        /// boundaries before saving and when building a story from a live comment; they must stay
        /// within the matching column sizes.
        /// </summary>
        public const int DB_LENGTH_STO_TITLE_CH = 100;
        public const int DB_LENGTH_STO_SEOTITLE_CH = 100;
        public const int DB_LENGTH_STO_TEASER_CH = 400;
        public const int DB_LENGTH_STO_SHORTTEASER_CH = 160;

        /// <summary>
        /// Lengths used only inside this factory and its subclasses: source name, link label,
        /// breadcrumb and teletext title.
        /// </summary>
        protected const int DB_LENGTH_STO_SOURCENAME_CH = 100;
        protected const int DB_LENGTH_STL_LABEL_CH = 100;
        protected const int DB_LENGTH_STO_BREADCRUMB_CH = 50;
        protected const int DB_LENGTH_STO_TELETEXTTITLE_CH = 34;

        #endregion DB Max fields Length

        #region Stored Procedures

        /// <summary>
        /// Names of the stored procedures this factory calls; renaming one here without renaming it
        /// in the database makes the matching call fail.
        /// </summary>
        private const string PS_ADMIN_STORY = "V6PS_ADMIN_STORY_NOXML";
        private const string PS_ADMIN_STORY_PARAGRAPH = "V6PS_ADMIN_STORY_PARAGRAPH";
        private const string PS_ADMIN_STORY_ASSOCIATED_ENTITY = "V6PS_ADMIN_STORY_ASSOCIATED_ENTITY";
        private const string PD_ADMIN_STORY = "V6PD_ADMIN_STORY";
        private const string PI_ADMIN_STORY = "V6PI_ADMIN_STORY";
        private const string PS_ADMIN_STORY_SHORT_FOR_NOTIFICATION = "V6PS_ADMIN_STORY_SHORT_FOR_NOTIFICATION";
        private const string PS_ADMIN_STORY_PRIORITY = "V6PS_ADMIN_STORY_PRIORITY";
        private const string PS_ADMIN_STORY_ELEMENT = "V6PS_ADMIN_STORY_ELEMENT";
        private const string PS_RSC_CODE_GET = "V6PS_PS_RSC_CODE_GET";
        private const string PS_BROADCAST_ID = "V6PS_PS_BROADCAST_ID";

        /// <summary>
        /// Category id compared with CatId in EpgInsertEpgStoryAssociation: for this category the
        /// class id is kept and no family id is sent.
        /// </summary>
        private const int CATEGORY_EVENT = 82;

        /// <summary>
        /// Procedures that list EPG categories, competitions and events for a language and sport.
        /// </summary>
        private const string PS_ADMIN_PROGRAMMING_CATEGORY = "V3PS_ADMIN_DRANELIO_PROGRAMMING_CATEGORY";
        private const string PS_ADMIN_PROGRAMMING_COMPETITION = "V3PS_ADMIN_DRANELIO_PROGRAMMING_COMPETITION";
        private const string PS_ADMIN_PROGRAMMING_EVENT = "V3PS_ADMIN_DRANELIO_PROGRAMMING_EVENT";

        /// <summary>
        /// Procedures that read, update and delete the EPG associations of one story, and the one
        /// that inserts them.
        /// </summary>
        private const string PS_ADMIN_EPG_STORYASSOCIATIONS = "V6PS_ADMIN_EPG_STORYASSOCIATIONS";
        private const string PU_ADMIN_EPG_STORYASSOCIATIONS = "V6PU_ADMIN_EPG_STORYASSOCIATIONS";
        private const string PD_ADMIN_EPG_STORYASSOCIATIONS = "V6PD_ADMIN_EPG_STORYASSOCIATIONS";
        private const string PI_ADMIN_DRANELIO_PROGRAMMING_ASSOCIATION = "V3PI_ADMIN_DRANELIO_PROGRAMMING_ASSOCIATION";

        private const int STORY_ADD_INFO_DOMAIN = 64;

        #endregion Stored Procedures

        #endregion Constants

        #region overrides

        /// <summary>
        /// Subset Of Save method, used by Save
        /// </summary>
        /// <param name="adminObject">AdminObject Must not be null</param>
        /// <param name="isUpdate">IsUpdate</param>
        /// <param name="user">User Must not be null</param>
        /// <returns>database NetsportId</returns>
        protected override AdminStoryEntity SaveAdminObject(
                                                            AdminStoryEntity adminObject,
                                                            ref List<IBaseAdminAssociationInfo> addedAssociations,
                                                            ref List<IBaseAdminAssociationInfo> removedAssociations,
                                                            bool isUpdate,
                                                            AdminUserListable user)
        {
            // to prevent SQL exception If XML field is too long
            adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.LongTitle, DB_LENGTH_ENTITY_NAME);
            // Each trim returns a value that fits its column, cutting at word boundaries;
            // InternalName above is taken from the untrimmed LongTitle with its own limit, before
            // LongTitle itself is cut to 100 characters.
            adminObject.LongTeaser = StringUtil.TrimCompleteWordsToLength(adminObject.LongTeaser, DB_LENGTH_STO_TEASER_CH);
            adminObject.ShortTeaser = StringUtil.TrimCompleteWordsToLength(adminObject.ShortTeaser, DB_LENGTH_STO_SHORTTEASER_CH);
            adminObject.SEOTitle = StringUtil.TrimCompleteWordsToLength(adminObject.SEOTitle, DB_LENGTH_STO_SEOTITLE_CH);
            adminObject.LongTitle = StringUtil.TrimCompleteWordsToLength(adminObject.LongTitle, DB_LENGTH_STO_TITLE_CH);
            adminObject.AuthorFreeText = StringUtil.TrimCompleteWordsToLength(adminObject.AuthorFreeText, DB_LENGTH_STO_SOURCENAME_CH);
            adminObject.BreadCrumb = StringUtil.TrimCompleteWordsToLength(adminObject.BreadCrumb, DB_LENGTH_STO_BREADCRUMB_CH);
            adminObject.TeletextTitle = StringUtil.TrimCompleteWordsToLength(adminObject.TeletextTitle, DB_LENGTH_STO_TELETEXTTITLE_CH);

            // Localized Name
            adminObject.LocalizedName = adminObject.InternalName;

            // The story id goes in as an input parameter and an output parameter of the same type
            // name returns the id the procedure stored, which is read back after execution.
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            // A null or empty free-text author is sent as an empty string rather than as a null
            // value.
            query.CreateParameter("@STO_SOURCENAME_CH", string.IsNullOrEmpty(adminObject.AuthorFreeText) ? string.Empty : adminObject.AuthorFreeText);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), Query.GetSqlValue(user.NetsportId));
            // Dates are logged with millisecond precision so the exact values sent to the
            // procedure can be compared with what ends up stored.
            Log.Info("SaveAdminObject<AdminStoryEntity>, @STO_DATE_DT = {0}, @STO_LASTUPDATE_DT = {1}", adminObject.Date.ToString("yyyy-MM-dd HH:mm:ss.fff"), adminObject.LastEditorialUpdate.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            query.CreateParameter("@STO_DATE_DT", Query.GetSqlValue(adminObject.Date, true), DbType.DateTime);
            query.CreateParameter("@STO_LASTUPDATE_DT", Query.GetSqlValue(adminObject.LastEditorialUpdate, true), DbType.DateTime);
            query.CreateParameter("@LAN_ID", (int)adminObject.Language);

            // Sport and agency are mandatory single-valued associations written as columns; the
            // returned sport id is then used to manage the family association, which may change
            // the added and removed lists passed by reference.
            var sportId = QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Sport, adminObject, addedAssociations, removedAssociations, isUpdate);
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Agency, adminObject, addedAssociations, removedAssociations, isUpdate);
            QueryHelper.ManageFamilyAssocQuery(sportId, adminObject, ref addedAssociations, ref removedAssociations, isUpdate);

            // Author and editor are optional single-valued associations, so a story may be saved
            // without them.
            QueryHelper.ManageOptionalUniqueAssocQuery(query, AdminDataType.Author, adminObject, addedAssociations, removedAssociations);
            QueryHelper.ManageOptionalUniqueAssocQuery(query, AdminDataType.Editor, adminObject, addedAssociations, removedAssociations);

            query.CreateParameter("@STO_TEASER_CH", adminObject.LongTeaser ?? "");
            query.CreateParameter("@STO_TITLE_CH", adminObject.LongTitle ?? "");

            // A missing picture is sent as -1 rather than null.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Picture), Query.GetSqlValue(adminObject.Picture == null ? -1 : adminObject.Picture.NetsportId));
            // The illustration pair is sent only when an illustration with a real id exists;
            // otherwise both parameters are left out so the procedure sees neither of them.
            if (adminObject.Illustration != null && adminObject.Illustration.NetsportId != -1)
            {
                query.CreateParameter("@ASS_REF_ID", adminObject.Illustration.NetsportId); // @ASS_REF_ID and @ASS_TYPE_NU must be SET or NULL
                query.CreateParameter("@ASS_TYPE_NU", adminObject.Illustration.DataType);
            }
            query.CreateParameter("@STO_SHORTTEASER_CH", adminObject.ShortTeaser ?? "");
            query.CreateParameter("@STO_SHORTTITLE_CH", adminObject.SEOTitle ?? "");
            // The text column gets only the lowest set flag of the highlight combination, while
            // the numeric column below gets the whole combination.
            query.CreateParameter("@STO_HIGHLIGHTTYPE_CH", GetMostImportantHighlightTypeFromCombination(adminObject.Highlight).ToString());
            query.CreateParameter("@STO_LENGTH", Query.GetSqlValue(adminObject.Length));
            // A story without a URL gets one generated here, so the URL column is always filled on
            // save.
            if (string.IsNullOrEmpty(adminObject.Url))
            {
                adminObject.RegenerateUrl();
            }
            query.CreateParameter("@STO_URL_CH", Query.GetSqlValue(adminObject.Url));
            query.CreateParameter("@STO_HIGHLIGHTTYPE_NU", (int)adminObject.Highlight);
            query.CreateParameter("@STO_NOTIFICATION_LEVEL_NU", (int)adminObject.MobileAlertType);
            query.CreateParameter("@STO_COMMENTDEACTIVATED_BL", Convert.ToByte(adminObject.TranslatedAreCommentsDeactivated));
            query.CreateParameter("@STO_PARAGRAPH_CH", adminObject.ParagraphsXml);
            query.CreateParameter("@STO_BREADCRUMB_CH", Query.GetSqlValue(adminObject.BreadCrumb));
            query.CreateParameter("@STO_TELETEXT_TITLE_CH", Query.GetSqlValue(adminObject.TeletextTitle));

            // Topic is the third mandatory single-valued association and is handled after the
            // scalar parameters.
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Topic, adminObject, addedAssociations, removedAssociations, isUpdate);

            // Must run after the association helpers above and before the tables below are built:
            // it drops picture, video, slideshow, quick poll and event entries from both lists and
            // adds the ones derived from the story content, which the tables then carry.
            ExtractAssociationsFromStoryContent(adminObject, ref addedAssociations, ref removedAssociations, isUpdate);

            // Sport, topic and editor are left out of the association tables; sport and topic are
            // already sent as columns above.
            List<AdminDataType> excludedTypes = new List<AdminDataType>();
            excludedTypes.Add(AdminDataType.Sport);
            excludedTypes.Add(AdminDataType.Topic);
            excludedTypes.Add(AdminDataType.Editor);

            // A null table means there was nothing to add, and the parameter is then left out of
            // the call.
            DataTable dt = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, excludedTypes);
            if (dt != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", dt);
            }

            DataTable dt1 = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, excludedTypes);
            if (dt1 != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", dt1);
            }

            // Links are sent as a table-valued parameter whose first column is a 1-based position:
            // three links produce positions 1, 2 and 3, in list order. Each label is cut to its
            // column length first, which also changes the label on the entity.
            if (adminObject.Links != null && adminObject.Links.Count > 0)
            {
                object[][] data = new object[adminObject.Links.Count][];
                for (var i = 0; i < adminObject.Links.Count; i++)
                {
                    var link = adminObject.Links[i];
                    link.Label = StringUtil.TrimCompleteWordsToLength(link.Label, DB_LENGTH_STL_LABEL_CH);
                    // A link without a linked entity sends a null id, so free links carry only
                    // their URL.
                    data[i] = new object[] { i + 1, link.LinkType.ToString(), link.LinkedEntity == null ? (int?)null : link.LinkedEntity.NetsportId, link.GetDatabaseUrl(), link.Label, link.Highlight.ToString(), link.IsPassThrough };
                }

                DataTable linksDT = Query.CreateParameterDatatable(DataTableHelper.TVP_ZSTL_STORY_LINKS, data);
                query.CreateParameter("@TVP_STORY_LINKS", linksDT);
            }

            // Each author row carries user id, author type as an int, and the author's own order
            // value.
            if (adminObject.Authors != null && adminObject.Authors.Count > 0)
            {
                object[][] data = new object[adminObject.Authors.Count][];
                for (var i = 0; i < adminObject.Authors.Count; i++)
                {
                    data[i] = new object[] { adminObject.Authors[i].NetsportId, (int)adminObject.Authors[i].AuthorType, adminObject.Authors[i].Order };
                }

                DataTable authorsDT = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT, data);
                query.CreateParameter("@TVP_AUTHORS", authorsDT);
            }

            // RSC codes are sent as a single-column table of code strings; titles are not saved.
            if (adminObject.RSCCodes != null && adminObject.RSCCodes.Count > 0)
            {
                DataTable dtRSC = Query.CreateParameterDatatable(DataTableHelper.TVP_CHAR, adminObject.RSCCodes?.Select(code => code.Code).ToArray());
                query.CreateParameter("@TVP_RSC_CODES", dtRSC);
            }

            // Blank or whitespace-only broadcast ids are sent as null.
            var nullifiedBroadcastId = string.IsNullOrWhiteSpace(adminObject.BroadcastId) ? null : adminObject.BroadcastId;
            query.CreateParameter("@BROADCAST_ID", nullifiedBroadcastId);

            // One procedure call stores the story, its columns and all the table parameters built
            // above.
            query.ExecuteProcedure(Database.Admin, PI_ADMIN_STORY);

            // The entity takes the id returned by the procedure, which is how a newly inserted
            // story learns its id.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        /// <summary>
        /// Rebuilds the media associations of a story from its content. The picture and
        /// illustration are taken as they are; each paragraph element is then scanned for picture
        /// ids and for video, slideshow, quick poll and animation blocks. Those media types are
        /// stripped from the caller's lists, and on update the derived set is compared with the
        /// stored associations.
        /// </summary>
        private void ExtractAssociationsFromStoryContent(AdminStoryEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate)
        {
            var associations = new List<IAdminReference>();

            if (adminObject.Picture != null)
            {
                associations.Add(adminObject.Picture);
            }

            if (adminObject.Illustration != null)
            {
                associations.Add(adminObject.Illustration);
            }

            // A null or empty paragraph XML yields only the picture and illustration; malformed
            // XML makes the load throw and stops the save.
            if (!string.IsNullOrEmpty(adminObject.ParagraphsXml))
            {
                XDocument doc = new XDocument();
                doc = XDocument.Load(XmlReader.Create(new System.IO.StringReader(adminObject.ParagraphsXml)));

                if (doc != null)
                {
                    // Only paragraph elements under a paragraphs element are read, and every
                    // nested element of a paragraph is visited, including the id elements inside
                    // media blocks, which fall to the default case.
                    var paragraphs = doc.Descendants("paragraphs").Descendants("paragraph");
                    foreach (var paragraph in paragraphs)
                    {
                        var childs = paragraph.Descendants();
                        foreach (var child in childs)
                        {
                            AdminEntityReference entity = null;
                            switch (child.Name.ToString())
                            {
                                // A pic_id element holds the picture id as its own text;
                                // Int32.Parse throws if it is not a number.
                                case "pic_id":
                                    entity = new AdminEntityReference(AdminDataType.Picture)
                                    {
                                        NetsportId = Int32.Parse(child.Value)
                                    };
                                    break;
                                // For media blocks the element name is parsed case-insensitively
                                // into a data type, so "video" becomes the Video type, and the id
                                // comes from the child id element.
                                case "video":
                                    entity = new AdminEntityReference((AdminDataType)Enum.Parse(typeof(AdminDataType), child.Name.ToString(), true))
                                    {
                                        NetsportId = Int32.Parse(child.Element("id").Value)
                                    };
                                    break;
                                case "slideshow":
                                    entity = new AdminEntityReference((AdminDataType)Enum.Parse(typeof(AdminDataType), child.Name.ToString(), true))
                                    {
                                        NetsportId = Int32.Parse(child.Element("id").Value)
                                    };
                                    break;
                                case "quickpoll":
                                    entity = new AdminEntityReference((AdminDataType)Enum.Parse(typeof(AdminDataType), child.Name.ToString(), true))
                                    {
                                        NetsportId = Int32.Parse(child.Element("id").Value)
                                    };
                                    break;

                                case "animation":
                                    entity = new AdminEntityReference((AdminDataType)Enum.Parse(typeof(AdminDataType), child.Name.ToString(), true))
                                    {
                                        NetsportId = Int32.Parse(child.Element("id").Value)
                                    };
                                    break;
                                default:
                                    continue;
                            }

                            // Content references are deduplicated by id and type, so a picture
                            // used in two paragraphs is added once.
                            if (entity != null && !associations.Exists(e => e.NetsportId == entity.NetsportId && e.DataType == entity.DataType))
                            {
                                associations.Add(entity);
                            }
                        }
                    }
                }
            }

            // Media associations sent by the caller are removed from both lists, so the
            // content-derived set is the only source for these types.
            FilterUselessAssociations(ref removedAssociations);
            FilterUselessAssociations(ref addedAssociations);

            // On update the stored media associations are read. A stored one that the content no
            // longer references is added to the removed list. One that is still referenced is
            // dropped from the derived set, so it is not added twice. Example: stored video 5 and
            // picture 7, content with picture 7 and slideshow 9: video 5 is removed, picture 7 is
            // untouched and slideshow 9 is added.
            if (isUpdate)
            {
                var dbAssociations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminObject.DataType, adminObject.NetsportId, adminObject.Language, AdminDataType.Picture, AdminDataType.QuickPoll, AdminDataType.Video, AdminDataType.Slideshow, AdminDataType.AdminDranelioEvent);

                if (dbAssociations != null && dbAssociations.Length > 0)
                {
                    // The removed list may arrive null, so it is created before anything is
                    // appended.
                    removedAssociations = removedAssociations ?? new List<IBaseAdminAssociationInfo>();
                    foreach (var baseAdminAssociationInfo in dbAssociations)
                    {
                        if (!associations.Exists(e => e.NetsportId == baseAdminAssociationInfo.Entity.NetsportId && e.DataType == baseAdminAssociationInfo.Entity.DataType))
                        {
                            removedAssociations.Add(baseAdminAssociationInfo);
                        }
                        else
                        {
                            associations.RemoveAll(e => e.NetsportId == baseAdminAssociationInfo.Entity.NetsportId && e.DataType == baseAdminAssociationInfo.Entity.DataType);
                        }
                    }
                }
 
            }

            // Every remaining derived reference becomes an association in the story's language
            // with the Dranelio provider, even when the caller's list started out null.
            addedAssociations = addedAssociations ?? new List<IBaseAdminAssociationInfo>();
            foreach (var association in associations)
            {
                addedAssociations.Add(
                    new BaseAdminAssociationInfo(
                        new AdminEntityLocalized(association.DataType, adminObject.Language)
                        {
                            NetsportId = association.NetsportId
                        }, AdminDataProvider.Dranelio));
            }
        }

        /// <summary>
        /// Removes picture, video, slideshow, quick poll and event associations from the list; a
        /// null or empty list is left as it is.
        /// </summary>
        private void FilterUselessAssociations(ref List<IBaseAdminAssociationInfo> associations)
        {
            if (associations != null && associations.Count > 0)
            {
                associations.RemoveAll(source => source.Entity.DataType == AdminDataType.Picture
                    || source.Entity.DataType == AdminDataType.Video
                    || source.Entity.DataType == AdminDataType.Slideshow
                    || source.Entity.DataType == AdminDataType.QuickPoll
                    || source.Entity.DataType == AdminDataType.AdminDranelioEvent);
            }
        }

        /// <summary>
        /// Passes the story's association lists, filtered by sport, topic and editor types, to the
        /// story association procedure; when both filtered lists are empty no procedure is called.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            var associationTypes = new[] { AdminDataType.Sport, AdminDataType.Topic, AdminDataType.Editor };
            // these types are columns of the story, saved with it; the others go through its association procedure
            addedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.FilterAssociations(addedAssociations, associationTypes));
            removedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.FilterAssociations(removedAssociations, associationTypes));
            if (addedAssociations.Count == 0 && removedAssociations.Count == 0)
                return;

            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
            // As in the main save, a null table means nothing to send and the parameter is
            // omitted.
            DataTable added = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations);
            if (added != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", added);
            DataTable removed = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations);
            if (removed != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removed);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.ExecuteProcedure(Database.Admin, "V6PI_ADMIN_STORY_ASSOC");

            // After the call both lists are filtered again by reference, so the caller sees the
            // lists this helper leaves behind.
            AssociationHelper.FilterAssociations(ref addedAssociations, ref removedAssociations);
        }

        /// <summary>
        /// Deletes a story by id, passing the acting user to the delete procedure.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Story), netsportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.ExecuteProcedure(Database.Admin, PD_ADMIN_STORY);
        }

        /// <summary>
        /// Reads the story procedure's result set: table 0 holds the story row, table 1 its links,
        /// table 2 schedule and priority rows, table 3 authors and table 5 mobile alerts, the last
        /// two only when present. Nothing is filled when the set is null or table 0 has no rows.
        /// </summary>
        protected override void FillAdminObject(AdminStoryEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Story), adminObject.NetsportId);
            DataSet ds = query.GetDataSetFromSP(Database.Admin, PS_ADMIN_STORY);
            if (ds != null)
            {
                DataRowCollection coll = ds.Tables[0].Rows;
                if (coll != null && coll.Count > 0)
                {
                    DataRow row = coll[0];
                    if (row["STO_SOURCENAME_CH"] != DBNull.Value)
                    {
                        adminObject.AuthorFreeText = (string)row["STO_SOURCENAME_CH"];
                    }

                    // The story date is the schedule start date when the first schedule row has a
                    // non-null SPR_STARTDATE_DT column; otherwise it is the timestamp column.
                    var scheduleStartDate = DateTime.MinValue;
                    if (ds.Tables[2].Rows != null && ds.Tables[2].Rows.Count > 0)
                    {
                        var scheduleRow = ds.Tables[2].Rows[0];
                        if (scheduleRow.Table.Columns.Contains("SPR_STARTDATE_DT") && scheduleRow["SPR_STARTDATE_DT"] != DBNull.Value)
                        {
                            scheduleStartDate = (DateTime)scheduleRow["SPR_STARTDATE_DT"];
                        }
                    }

                    if (scheduleStartDate == DateTime.MinValue)
                    {
                        adminObject.Date = (DateTime)row["STO_TIMESTAMP_DT"];
                    }
                    else
                    {
                        adminObject.Date = scheduleStartDate;
                    }

                    // A null last update falls back to the story date, so LastEditorialUpdate is
                    // never older than it.
                    if (row["STO_LASTUPDATE_DT"] != DBNull.Value)
                    {
                        adminObject.LastEditorialUpdate = (DateTime)row["STO_LASTUPDATE_DT"];
                    }
                    else
                    {
                        adminObject.LastEditorialUpdate = adminObject.Date;
                    }

                    adminObject.IsPassthrough = (bool)row["STL_ISPASSTHROUGH_BL"];
                    // Language is set before links, illustration and authors are built, since the
                    // illustration lookup and the authors use it.
                    adminObject.Language = (AdminLanguage)row["LAN_ID"];
                    FillStoryLinks(adminObject.Links, ds.Tables[1].Rows);
                    adminObject.LongTeaser = (string)row["STO_TEASER_CH"];
                    adminObject.LongTitle = (string)row["STO_TITLE_CH"];
                    if (row["STO_LENGTH_NU"] != DBNull.Value)
                    {
                        adminObject.Length = (int)(row["STO_LENGTH_NU"]);
                    }
                    // A picture is loaded only for an id above zero; zero or negative ids leave
                    // Picture unset.
                    if (row[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
                    {
                        int picid = (int)row[QueryHelper.GetTypeString(AdminDataType.Picture)];
                        if (picid > 0)
                        {
                            adminObject.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(picid);
                        }
                    }
                    // The illustration is looked up by stored type and id and wrapped as a
                    // thumbnail; when the lookup returns null the illustration stays unset.
                    if (row["ASS_REF_ID"] != DBNull.Value)
                    {
                        var associatedEmbedded = AdminFactoryHelper.AdminEntityF.GetAdminEntityEmbedded((AdminDataType)row["ASS_TYPE_NU"], (int)row["ASS_REF_ID"], adminObject.Language);
                        if (associatedEmbedded != null)
                        {
                            adminObject.Illustration = new AdminEntityThumbnail((AdminEntityEmbedded)associatedEmbedded);
                        }
                    }
                    // Null text columns become empty strings here, so these properties are not
                    // null after a load.
                    adminObject.ShortTeaser = row["STO_SHORTTEASER_CH"] == DBNull.Value ? "" : (string)row["STO_SHORTTEASER_CH"];
                    adminObject.LongTeaser = row["STO_TEASER_CH"] == DBNull.Value ? "" : (string)row["STO_TEASER_CH"];
                    adminObject.SEOTitle = row["STO_SEOTITLE_CH"] == DBNull.Value ? "" : (string)row["STO_SEOTITLE_CH"];
                    if (row["STO_NOTIFICATION_LEVEL_NU"] != DBNull.Value)
                    {
                        // The level column is unboxed as a byte before the conversion to int and
                        // then to the enum.
                        adminObject.MobileAlertType = (MobileAlertType)(int)(byte)row["STO_NOTIFICATION_LEVEL_NU"];
                    }
                    adminObject.Highlight = (HighlightType)row["STO_HIGHLIGHTTYPE_NU"];
                    if (row["STO_COMMENTDEACTIVATED_BL"] != DBNull.Value)
                    {
                        adminObject.TranslatedAreCommentsDeactivated = (bool)row["STO_COMMENTDEACTIVATED_BL"];
                    }
                    if (row["STO_BREADCRUMB_CH"] != DBNull.Value)
                    {
                        adminObject.BreadCrumb = (string)row["STO_BREADCRUMB_CH"];
                    }
                    if (row["STO_PARAGRAPH_CH"] != DBNull.Value)
                    {
                        adminObject.ParagraphsXml = (string)row["STO_PARAGRAPH_CH"];
                    }
                    // A stored URL is kept as it is; a null URL is regenerated, the same as on
                    // save.
                    if (row["STO_URL_CH"] != DBNull.Value)
                    {
                        adminObject.Url = (string)row["STO_URL_CH"];
                    }
                    else
                    {
                        adminObject.RegenerateUrl();
                    }
                    if (row["STO_TELETEXT_TITLE_CH"] != DBNull.Value)
                    {
                        adminObject.TeletextTitle = (string)row["STO_TELETEXT_TITLE_CH"];
                    }
                    // Priorities must be filled after Picture is set, because each priority's
                    // HasPicture flag is taken from it.
                    FillStoryPriorities(adminObject, ds.Tables[2].Rows);
                    // Each of these three calls runs its own procedure, so one load makes several
                    // database round trips.
                    FillEntityRSCCodes(adminObject);
                    FillBroadcastId(adminObject);

                    adminObject.AssociatedEntity = GetAssociatedEntity(adminObject.NetsportId);

                    if (ds.Tables.Count > 3 && ds.Tables[3].Rows.Count > 0)
                    {
                        // Each author row triggers a user lookup by its id; author type and order
                        // come from the row.
                        adminObject.Authors = new List<AdminStoryAuthor>(ds.Tables[3].Rows.Count);
                        foreach (DataRow authorRow in ds.Tables[3].Rows)
                        {
                            AdminStoryAuthor author = new AdminStoryAuthor(AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)authorRow["USL_ID"]), (StoryAuthorType)(int)authorRow["STA_TYPE_NU"], (int)authorRow["STA_ORDER_NU"], adminObject.Language);
                            adminObject.Authors.Add(author);
                        }
                    }

                    if (ds.Tables.Count > 5 && ds.Tables[5].Rows.Count > 0)
                    {
                        // Mobile alerts are read from table 5 only when the set has more than five
                        // tables.
                        adminObject.MobileAlertList = new ObservableCollection<AdminStoryMobileAlertList>();
                        foreach (DataRow alertRow in ds.Tables[5].Rows)
                        {
                            AdminStoryMobileAlertList alert = new AdminStoryMobileAlertList((DateTime)alertRow["STO_NOTIFICATION_DATE_DT"], (MobileAlertType)(int)(byte)alertRow["STO_NOTIFICATION_LEVEL_NU"]);
                            adminObject.MobileAlertList.Add(alert);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the story's RSC codes, each with its title, to the entity's existing list; the
        /// list is not cleared first, so calling this twice adds every code twice.
        /// </summary>
        private void FillEntityRSCCodes(AdminStoryEntity entity)
        {
            var query = new Query();
            query.CreateParameter("@NETSPORT_ID", Query.GetSqlValue(entity.NetsportId));
            DataRowCollection coll = query.GetRowsFromSP(Database.Admin, PS_RSC_CODE_GET);

            if (coll != null && coll.Count > 0)
            {
                foreach (DataRow item in coll)
                {
                    RSCCode code = new RSCCode((string)item["RSC_CODE"], (string)item["TITLE_CH"]);
                    entity.RSCCodes.Add(code);
                }
            }
        }

        /// <summary>
        /// Takes the broadcast id from the first returned row only; with no rows the entity keeps
        /// its current value.
        /// </summary>
        private void FillBroadcastId(AdminStoryEntity entity)
        {
            var query = new Query();
            query.CreateParameter("@STO_ID", Query.GetSqlValue(entity.NetsportId));
            DataRowCollection coll = query.GetRowsFromSP(Database.Admin, PS_BROADCAST_ID);

            if (coll != null && coll.Count > 0)
            {
                entity.BroadcastId = (string)coll[0]["BROADCAST_ID"];
            }
        }

        /// <summary>
        /// Returns a reference to the entity the story is attached to, read from the first row, or
        /// null when there is no row or the type column is null; the type is read as an int and
        /// narrowed to short before the enum cast.
        /// </summary>
        public IAdminReference GetAssociatedEntity(int netsportId)
        {
            IAdminReference returnedVal = null;
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Story), netsportId);
            DataRowCollection coll = query.GetRowsFromSP(Database.Admin, PS_ADMIN_STORY_ASSOCIATED_ENTITY);
            if (coll != null && coll.Count > 0)
            {
                DataRow row = coll[0];
                if (row["ASS_ENT_TYP"] != DBNull.Value)
                {
                    returnedVal = new AdminEntityReference((AdminDataType)(short)(int)row["ASS_ENT_TYP"]) { NetsportId = (int)row["ASS_ENT_ID"] };
                }
            }
            return returnedVal;
        }

        /// <summary>
        /// Builds one publication priority from a schedule row; the partner is found by the row's
        /// partner code in lower case.
        /// </summary>
        internal AdminEntityPriority BuildAdminEntityPriorityFromDataRow(DataRow row)
        {
            var priority = new AdminEntityPriority(0);
            priority.AdminPartner = AdminPublicationFactory.AdminPartners[((string)row["PAR_CODE_CH"]).ToLower()];
            priority.PagePriority = (AdminPagePriority)row["PRI_ID"];
            if (row["SPR_VISIBILITYEND_DT"] != DBNull.Value)
            {
                priority.VisibilityEndDate = (DateTime)row["SPR_VISIBILITYEND_DT"];
            }
            if (row["SPR_VISIBILITYSTART_DT"] != DBNull.Value)
            {
                priority.VisibilityStartDate = (DateTime)row["SPR_VISIBILITYSTART_DT"];
            }
            // HasPicture is true only when the PIC_ID column exists and is not null;
            // FillStoryPriorities overwrites it afterwards.
            priority.HasPicture = row.Table.Columns.Contains("PIC_ID") && !(row["PIC_ID"] == DBNull.Value);
            priority.PictureFormat = null;
            priority.HideBreadcrumb = false;
            // When TWINNED_BL is absent the flag keeps its constructor value; when present, null
            // reads as false.
            if (row.Table.Columns.Contains("TWINNED_BL"))
            {
                if (row["TWINNED_BL"] != DBNull.Value)
                {
                    priority.IsTwinned = (bool)row["TWINNED_BL"];
                }
                else
                {
                    priority.IsTwinned = false;
                }
            }

            return priority;
        }

        /// <summary>
        /// Type of the Object managed by this factory
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.Story; }
        }

        /// <summary>
        /// Creates an empty story entity; used for loads and for the helper instances built below.
        /// </summary>
        protected override AdminStoryEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminStoryEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// Get EPG Category
        /// </summary>
        /// <param name="language">LAN_ID</param>
        /// <param name="sportid">SPO_ID</param>
        /// <returns>AdminEpgCategory array</returns>
        public AdminEpgCategory[] EpgGetCategories(AdminLanguage language, int sportid)
        {
            // Returns null, not an empty array, when the procedure yields no rows; the same holds
            // for competitions and events below.
            var query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            query.CreateParameter("@SPO_ID", sportid);
            DataRowCollection coll = query.GetRowsFromSP(Database.Admin, PS_ADMIN_PROGRAMMING_CATEGORY);

            AdminEpgCategory[] returnedValue = null;

            if (coll != null && coll.Count > 0)
            {
                returnedValue = new AdminEpgCategory[coll.Count];
                for (int i = 0; i < coll.Count; i++)
                {
                    returnedValue[i] = BuildAdminEpgCategoryFromDataRow(coll[i]);
                }
            }
            return returnedValue;
        }

        /// <summary>
        /// Get EPG Competition
        /// </summary>
        /// <param name="language">LAN_ID</param>
        /// <param name="sportid">SPO_ID</param>
        /// <returns>AdminEpgCompetition array</returns>
        public AdminEpgCompetition[] EpgGetCompetitions(AdminLanguage language, int sportid)
        {
            var query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            query.CreateParameter("@SPO_ID", sportid);
            DataRowCollection coll = query.GetRowsFromSP(Database.Admin, PS_ADMIN_PROGRAMMING_COMPETITION);

            AdminEpgCompetition[] returnedValue = null;

            if (coll != null && coll.Count > 0)
            {
                returnedValue = new AdminEpgCompetition[coll.Count];
                for (int i = 0; i < coll.Count; i++)
                {
                    returnedValue[i] = BuildAdminEpgCompetitionFromDataRow(coll[i]);
                }
            }
            return returnedValue;
        }

        /// <summary>
        /// Get EPG Event
        /// </summary>
        /// <param name="language">LAN_ID</param>
        /// <param name="sportid">SPO_ID</param>
        /// <param name="competitionid">COM_ID</param>
        /// <returns>AdminEpgEvent array</returns>
        public AdminEpgEvent[] EpgGetEvents(AdminLanguage language, int sportid, int competitionid)
        {
            var query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            query.CreateParameter("@SPO_ID", sportid);
            query.CreateParameter("@COM_ID", competitionid);
            DataRowCollection coll = query.GetRowsFromSP(Database.Admin, PS_ADMIN_PROGRAMMING_EVENT);

            AdminEpgEvent[] returnedValue = null;

            if (coll != null && coll.Count > 0)
            {
                returnedValue = new AdminEpgEvent[coll.Count];
                for (int i = 0; i < coll.Count; i++)
                {
                    returnedValue[i] = BuildAdminEpgEventFromDataRow(coll[i]);
                }
            }
            return returnedValue;
        }

        /// <summary>
        /// Get EPG StoryAssociationsIds
        /// </summary>
        /// <param name="storyId">STO_ID</param>
        /// <returns>AdminEpgStoryAssociationIds</returns>
        public AdminEpgStoryAssociationIds EpgGetStoryIds(int storyId)
        {
            // Returns the story's EPG ids only when exactly one row comes back; zero rows or
            // several rows give null.
            var query = new Query();
            query.CreateParameter("@STO_ID", storyId);
            DataRowCollection coll = query.GetRowsFromSP(Database.Admin, PS_ADMIN_EPG_STORYASSOCIATIONS);

            AdminEpgStoryAssociationIds returnedValue = null;

            if (coll != null && coll.Count == 1)
            {
                int lanId = (int)coll[0]["LAN_ID"];
                int stoId = (int)coll[0]["STO_ID"];
                int spoId = (int)coll[0]["SPO_ID"];

                // A null column converts to an empty string, so each optional id reads as 0 when
                // null: a row with CAT_ID null and EVT_ID 12 gives catId 0 and evtId 12.
                int catId;
                if (coll[0]["CAT_ID"].ToString() == "")
                    catId = 0;
                else
                    catId = (int)coll[0]["CAT_ID"];

                int evtId;
                if (coll[0]["EVT_ID"].ToString() == "")
                    evtId = 0;
                else
                    evtId = (int)coll[0]["EVT_ID"];

                int claId;
                if (coll[0]["CLA_ID"].ToString() == "")
                    claId = 0;
                else
                    claId = (int)coll[0]["CLA_ID"];

                int comId;
                if (coll[0]["COM_ID"].ToString() == "")
                    comId = 0;
                else
                    comId = (int)coll[0]["COM_ID"];

                int famId;
                if (coll[0]["FAM_ID"].ToString() == "")
                    famId = 0;
                else
                    famId = (int)coll[0]["FAM_ID"];

                returnedValue = new AdminEpgStoryAssociationIds(lanId, stoId, catId, evtId, claId, spoId, comId, famId);
            }
            return returnedValue;
        }

        // db row -> entity
        private AdminEpgCategory BuildAdminEpgCategoryFromDataRow(DataRow row)
        {
            String name = (String)row["CAT_NAME"];
            int id = (int)row["CAT_ID"];

            return new AdminEpgCategory(name, id);
        }

        // db row -> entity
        private AdminEpgCompetition BuildAdminEpgCompetitionFromDataRow(DataRow row)
        {
            String name = (String)row["COM_NAME"];
            int id = (int)row["COM_ID"];

            return new AdminEpgCompetition(name, id);
        }

        // db row -> entity
        private AdminEpgEvent BuildAdminEpgEventFromDataRow(DataRow row)
        {
            String name = (String)row["EVT_NAME"];
            int id = (int)row["EVT_ID"];

            AdminEpgEvent returnedEvent = new AdminEpgEvent(name, id);
            // Events also carry the class id from CLA_ID, which must not be null.
            returnedEvent.Cla_Id = (int)row["CLA_ID"];
            return returnedEvent;
        }

        /// <summary>
        /// Sends category, competition, event and family ids for the story and returns the value of
        /// the procedure call; language, sport and class are not sent.
        /// </summary>
        public int EpgUpdateStoryAssociation(AdminEpgStoryAssociationIds AssociationIds)
        {
            var query = new Query();
            query.CreateParameter("@STO_ID", AssociationIds.StoId);
            query.CreateParameter("@CAT_ID", AssociationIds.CatId);
            query.CreateParameter("@COM_ID", AssociationIds.ComId);
            query.CreateParameter("@EVT_ID", AssociationIds.EvtId);
            query.CreateParameter("@FAM_ID", AssociationIds.FamId);
            return query.ExecuteProcedure(Database.Admin, PU_ADMIN_EPG_STORYASSOCIATIONS);
        }

        /// <summary>
        /// Deletes the EPG associations of the story; only the story id of the argument is used.
        /// </summary>
        public int EpgDeleteEpgStoryAssociationIds(AdminEpgStoryAssociationIds AssociationIds)
        {
            var query = new Query();
            query.CreateParameter("@STO_ID", AssociationIds.StoId);
            return query.ExecuteProcedure(Database.Admin, PD_ADMIN_EPG_STORYASSOCIATIONS);
        }

        public int EpgInsertEpgStoryAssociation(AdminEpgStoryAssociationIds AssociationIds)
        {
            var query = new Query();

            if (AssociationIds.CatId == CATEGORY_EVENT)
            {
                query.CreateParameter("@LAN_ID", AssociationIds.LanId);
                query.CreateParameter("@STO_ID", AssociationIds.StoId);
                query.CreateParameter("@CAT_ID", AssociationIds.CatId);
                if (AssociationIds.EvtId < 0)
                    query.CreateParameter("@EVT_ID", 0);
                else
                    query.CreateParameter("@EVT_ID", AssociationIds.EvtId);

                query.CreateParameter("@CLA_ID", AssociationIds.ClaId);
                query.CreateParameter("@SPO_ID", AssociationIds.SpoId);
                if (AssociationIds.ComId < 0)
                    query.CreateParameter("@COM_ID", 0);
                else
                    query.CreateParameter("@COM_ID", AssociationIds.ComId);
            }
            else
            {
                AssociationIds.ClaId = 0;

                query.CreateParameter("@LAN_ID", AssociationIds.LanId);
                query.CreateParameter("@STO_ID", AssociationIds.StoId);
                if (AssociationIds.CatId < 0)
                    query.CreateParameter("@CAT_ID", 0);
                else
                    query.CreateParameter("@CAT_ID", AssociationIds.CatId);
                if (AssociationIds.EvtId < 0)
                    query.CreateParameter("@EVT_ID", 0);
                else
                    query.CreateParameter("@EVT_ID", AssociationIds.EvtId);

                query.CreateParameter("@CLA_ID", 0);
                query.CreateParameter("@SPO_ID", AssociationIds.SpoId);
                if (AssociationIds.ComId < 0)
                    query.CreateParameter("@COM_ID", 0);
                else
                    query.CreateParameter("@COM_ID", AssociationIds.ComId);
                if (AssociationIds.FamId < 0)
                    query.CreateParameter("@FAM_ID", 0);
                else
                    query.CreateParameter("@FAM_ID", AssociationIds.FamId);
            }

            return query.ExecuteProcedure(Database.Admin, PI_ADMIN_DRANELIO_PROGRAMMING_ASSOCIATION);
        }

        /// <summary>
        /// Create a basic story from a LiveComment
        /// </summary>
        /// <param name="comment">Comment</param>
        /// <param name="language">Language</param>
        /// <returns>AdminStoryEntity</returns>
        public AdminStoryEntity BuildStoryFromLiveComment(AdminLiveComment comment, AdminLanguage language, AdminUserContactable user)
        {
            // The comment text is cleaned of HTML first; the teaser prefixes the marker when
            // present, so marker "GOAL" and text "Great strike" give "GOAL - Great strike".
            string cleansedCommentText = AdminFactoryHelper.AdminLiveF.CleaningHtml(comment.Text);
            string teaser = !string.IsNullOrEmpty(comment.Marker) ? $"{comment.Marker} - {cleansedCommentText}" : cleansedCommentText;
            // Title fields use the cleaned text alone, while the teasers include the marker; each
            // value is cut to its column length on word boundaries.
            AdminStoryEntity story = new AdminStoryEntity(language, new AdminUserDate(user), AdminDataProvider.Dranelio)
            {
                Date = DateTime.Now,
                LastEditorialUpdate = DateTime.Now,
                Highlight = HighlightType.None,
                ShortTeaser = StringUtil.TrimCompleteWordsToLength(teaser, DB_LENGTH_STO_SHORTTEASER_CH),
                LongTeaser = StringUtil.TrimCompleteWordsToLength(teaser, DB_LENGTH_STO_TEASER_CH),
                LongTitle = StringUtil.TrimCompleteWordsToLength(cleansedCommentText, DB_LENGTH_STO_TITLE_CH),
                SEOTitle = StringUtil.TrimCompleteWordsToLength(cleansedCommentText, DB_LENGTH_STO_SEOTITLE_CH)
            };

            // The acting user becomes the only author, with order 1.
            story.Authors = new List<AdminStoryAuthor>(1);
            story.Authors.Add(new AdminStoryAuthor(user, StoryAuthorType.Author, 1, language));

            if (comment.Element != null)
            {
                // A link element becomes a story link labelled with its title.
                if (comment.Element.Type == AdminLiveCommentElementType.Link)
                {
                    AdminLiveCommentLink commentLink = (AdminLiveCommentLink)comment.Element;
                    story.Links.Add(new AdminStoryLink(commentLink.Link) { Label = commentLink.Title });
                }

                if (comment.Element.Type == AdminLiveCommentElementType.Entity)
                {
                    AdminLiveCommentEntity entity = (AdminLiveCommentEntity)comment.Element;
                    // A picture entity sets the story picture from its id and thumbnail; a video
                    // becomes the illustration and its own picture becomes the story picture.
                    if (entity.DataType == AdminDataType.Picture)
                    {
                        story.Picture = new AdminPictureThumbnail() { NetsportId = entity.NetsportId, Thumbnail = entity.Picture.Thumbnail };
                    }
                    if (entity.DataType == AdminDataType.Video)
                    {
                        story.Illustration = new AdminVideoThumbnail(entity);
                        story.Picture = (AdminPictureThumbnail)entity.Picture;
                    }
                }
            }
            return story;
        }

        /*
        * Retrieve links list from Story Teaser XML
        * Not used anymore at the moment
        */
        private void FillLinksFromTeaserXML(ObservableCollection<AdminStoryLink> storyLinks, string stoTeaserXml)
        {
            // DECLARATION ********************************
            XmlReader xmlReader;
            AdminStoryLink storyLink;

            // INITIALISATION *****************************
            xmlReader = XmlReader.Create(new System.IO.StringReader(stoTeaserXml));

            // PROCEDURE **********************************
            while (xmlReader.ReadToFollowing("hyperlink"))
            {
                storyLink = AdminStoryLink.FromXml(xmlReader);
                if (storyLink.LinkedEntity == null)
                {
                    if (storyLink.DatabaseUrl == null)
                    {
                        continue;
                    }

                    try
                    {
                        // In case of Old style
                        BaseAdminLink searchedLink = AdminFactoryHelper.AdminLinkF.GetLinkFromUrl(storyLink.DatabaseUrl);
                        storyLink.UpdateFromBaseAdminLink(searchedLink);
                    }
                    catch (Exception e)
                    {
                        Log.Warn("Ignoring old style link due to build error: {0}", e, storyLink.DatabaseUrl);
                        continue;
                    }
                }
                storyLinks.Add(storyLink);
            }
        }

        /// <summary>
        /// Turns each link row into a story link. The type string is tried as a link type, then as
        /// an embed type, and otherwise gives a default type. Library links rebuild their entity
        /// reference from the type string and the linked id; free links are rebuilt from their URL.
        /// </summary>
        private void FillStoryLinks(ObservableCollection<AdminStoryLink> storyLinks, DataRowCollection rows)
        {
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    AdminStoryLink storyLink = new AdminStoryLink();
                    storyLink.Label = (string)row["STL_LABEL_CH"];
                    storyLink.IsPassThrough = (bool)row["STL_ISPASSTHROUGH_BL"];
                    storyLink.Highlight = (HighlightType)Enum.Parse(typeof(HighlightType), (string)row["STL_HIGHLIGHTTYPE_CH"], true);

                    string linkString = (string)row["STL_LINKTYPE_CH"];

                    // LINK TYPE
                    AdminLinkType adminLinkType;
                    EmbedType embedType;
                    if (Enum.TryParse<AdminLinkType>(linkString, true, out adminLinkType))
                    {
                        storyLink.LinkType = new BaseLinkType(adminLinkType);
                    }
                    else if (Enum.TryParse<EmbedType>(linkString, true, out embedType))
                    {
                        storyLink.LinkType = new BaseLinkType(embedType);
                    }
                    else
                    {
                        storyLink.LinkType = new BaseLinkType();
                    }

                    // URL AND LINKED ENTITY
                    string databaseUrl = (string)row["STL_URL_CH"];

                    if ((storyLink.LinkType.AdminLinkType != AdminLinkType.External) && (storyLink.LinkType.AdminLinkType != AdminLinkType.External))
                    {
                        // it's a library link, no need to create an entity
                        AdminDataType linkedEntityType = (AdminDataType)Enum.Parse(typeof(AdminDataType), (string)row["STL_LINKTYPE_CH"], true);
                        storyLink.LinkedEntity = new AdminEntityReference(linkedEntityType) { NetsportId = (int)row["STL_LINKEDID_NU"] };

                        string linkPage = BaseAdminLink.GetEntityLinkPages(linkedEntityType);
                        // The page is the URL up to its first dot: "athlete.aspx?id=3" gives
                        // "athlete"; a non-empty page from GetEntityLinkPages then replaces it.
                        storyLink.Page = databaseUrl.Remove(databaseUrl.IndexOf('.'));
                        if (linkPage != string.Empty)
                        {
                            storyLink.Page = linkPage; // this is correcting a bug in the legacy url creation - it creates wrong URL for Athlete and Team in preview in PopUp
                        }
                    }
                    else
                    {
                        // A free link that cannot be rebuilt from its URL is logged and left out
                        // of the collection instead of stopping the load.
                        try
                        {
                            // it's a free link, we have to create and update the entity from the free link
                            BaseAdminLink freeBaseAdminLink = AdminFactoryHelper.AdminLinkF.GetLinkFromUrl(databaseUrl);
                            storyLink.UpdateFromBaseAdminLink(freeBaseAdminLink);
                        }
                        catch (Exception e)
                        {
                            Log.Warn("Ignoring old style link due to build error: {0}", e, storyLink.DatabaseUrl);
                            continue;
                        }
                    }
                    storyLinks.Add(storyLink);
                }
            }
        }

        /// <summary>
        /// Loads the paragraph rows of a story by its own procedure and passes them to the overload
        /// below.
        /// </summary>
        private void FillStoryParagraphs(AdminStoryEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Story), adminObject.NetsportId);
            FillStoryParagraphs(adminObject, query.GetRowsFromSP(Database.Admin, PS_ADMIN_STORY_PARAGRAPH));
        }

        /// <summary>
        /// Concatenates the STO_BODY_XML values of all rows, in row order, into ParagraphsXml; with
        /// no rows the existing value is kept.
        /// </summary>
        private void FillStoryParagraphs(AdminStoryEntity adminObject, DataRowCollection rows)
        {
            if (rows != null && rows.Count > 0)
            {
                if (rows != null && rows.Count > 0)
                {
                    string toto = string.Empty;
                    foreach (DataRow row in rows)
                    {
                        toto += row["STO_BODY_XML"];
                    }
                    adminObject.ParagraphsXml = toto;
                }
            }
        }

        /// <summary>
        /// Reads the publication priorities of a story element.
        /// </summary>
        internal void FillAdminStoryPriorities(AdminStoryElement story)
        {
            // Runs the priority procedure for the element's story id and language.
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Story), story.NetsportId);
            query.CreateParameter("@LAN_ID", (int)story.Language);
            DataRowCollection rows = query.GetRowsFromSP(Database.Admin, PS_ADMIN_STORY_PRIORITY);

            // A temporary story entity is used only so FillStoryPriorities can be reused; its
            // priorities are then copied to the element.
            AdminStoryEntity holder = GetInstance(story.Language, story.ModificationInfo, AdminDataProvider.None, false);
            FillStoryPriorities(holder, rows);
            story.Priorities = holder.Priorities;
        }

        /// <summary>
        /// Null or empty rows give an empty array, never null. When the first row's PRI_ID is null
        /// the result is also empty; otherwise each row gives one priority.
        /// </summary>
        private void FillStoryPriorities(AdminStoryEntity adminObject, DataRowCollection rows)
        {
            if (rows == null || rows.Count == 0)
            {
                adminObject.Priorities = new AdminEntityPriority[0];
                return;
            }

            List<AdminEntityPriority> priorities = new List<AdminEntityPriority>(rows.Count);
            if (rows[0]["PRI_ID"] != DBNull.Value) // this will occur only in one case : when story is not indexed in entity schedule, that will happen before publication or when story is not linked to item without schedule (Athlete, Team)f
            {
                foreach (DataRow row in rows)
                {
                    AdminEntityPriority priority = BuildAdminEntityPriorityFromDataRow(row);
                    // HasPicture is set from whether the story has a picture, replacing the value
                    // derived from the row.
                    priority.HasPicture = adminObject.Picture != null;
                    priorities.Add(priority);
                }
            }
            adminObject.Priorities = priorities.ToArray();
        }

        protected override List<BaseAdminEntityFactory.AdminLocalizedName> GetLocalizedNameList(AdminStoryEntity entity, bool isUpdate)
        {
            // Stories use a single localized name, the one set from the trimmed title on save.
            return GetSingleNameList(entity);
        }

        private HighlightType GetMostImportantHighlightTypeFromCombination(HighlightType highlightTypeCombination)
        {
            return GetMostImportantHighlightTypeFromCombination((int)highlightTypeCombination);
        }

        /// <summary>
        /// Returns the lowest set flag of a highlight combination. A combination of 12 (8 and 4) is
        /// tested with 1, then 2, then 4, and returns 4. Zero returns None.
        /// </summary>
        private HighlightType GetMostImportantHighlightTypeFromCombination(int highlightTypeCombination)
        {
            //No Tags
            if (highlightTypeCombination == (int)HighlightType.None)
                return HighlightType.None;

            //AdminHomepageHighlight = 1, the first HighlightType Tag Value.
            int smallestHighlightType = 1;

            //Biggest Value Of Tags: BigEd=536870912. we x2, to get highest computing limit.
            int highestHighlightType = 1073741823;

            //We find theMost significantTag
            while (((highlightTypeCombination & smallestHighlightType) == 0) && (smallestHighlightType <= highestHighlightType))
                smallestHighlightType = smallestHighlightType * 2;

            //We return no Tag.
            if (smallestHighlightType >= highestHighlightType)
                return HighlightType.None;

            return (HighlightType)smallestHighlightType;
        }

        /// <summary>
        /// Builds a lightweight story for notifications. When the procedure returns no rows the
        /// story is returned with only its id set.
        /// </summary>
        public AdminStoryEntity GetStoryForNotifications(int storyId, AdminLanguage language)
        {
            AdminStoryEntity story = GetInstance(language, new AdminUserDate(new AdminUserContactable()), AdminDataProvider.None, false);
            story.NetsportId = storyId;

            var query = new Query();
            query.CreateParameter("@STO_ID", storyId);
            DataRowCollection coll = query.GetRowsFromSP(Database.Admin, PS_ADMIN_STORY_SHORT_FOR_NOTIFICATION);
            if (coll != null && coll.Count > 0)
            {
                DataRow row = coll[0];
                story.Date = (DateTime)row["STO_DATE_DT"];
                if (row["STO_LASTUPDATE_DT"] != DBNull.Value)
                {
                    story.LastEditorialUpdate = (DateTime)row["STO_LASTUPDATE_DT"];
                }
                else
                {
                    story.LastEditorialUpdate = story.Date;
                }
                story.LongTeaser = (string)row["STO_TEASER_CH"];
                story.LongTitle = (string)row["STO_TITLE_CH"];
                story.SEOTitle = (string)row["STO_SEOTITLE_CH"];
                if (row["STO_NOTIFICATION_LEVEL_NU"] != DBNull.Value)
                {
                    story.MobileAlertType = (MobileAlertType)(int)(byte)row["STO_NOTIFICATION_LEVEL_NU"];
                }
                if (row["STO_LENGTH_NU"] != DBNull.Value)
                {
                    story.Length = (int)row["STO_LENGTH_NU"];
                }
                story.IsPassthrough = (bool)row["STL_ISPASSTHROUGH_BL"];

                // The sport is added as an association with the language value cast from -1.
                story.Associations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Sport, (AdminLanguage)(-1)) { NetsportId = (int)coll[0]["SPO_ID"] }, AdminDataProvider.None));

                // Priorities come from the same rows as the story data, one priority per returned
                // row.
                FillStoryPriorities(story, coll);

                story.AssociatedEntity = GetAssociatedEntity(story.NetsportId);
            }

            return story;
        }

        /// <summary>
        /// Creates or updates the story tied to another entity and returns the story element filled
        /// from the saved story. A new element (id -1) gets a new story built from its fields and
        /// is then linked to the owner through the caller's added list; an existing one is loaded,
        /// updated when modified, and saved again.
        /// </summary>
        internal AdminStoryElement ManageAssociatedStoryElement(IAdminEntity adminObject, AdminStoryElement story, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            AdminStoryEntity storyEntity;
            // The copy is a new list, but its association objects are the caller's, so changing
            // one of them also changes it in the caller's list.
            var storyAddedAssociations = addedAssociations != null ? new List<IBaseAdminAssociationInfo>(addedAssociations) : new List<IBaseAdminAssociationInfo>();

            if (story.NetsportId == -1)
            {
                storyEntity = new AdminStoryEntity(story.Language, adminObject.ModificationInfo, adminObject.DataProvider);
                storyEntity.Date = (DateTime.Now);
                // The long teaser of a new story is taken from the element's short teaser.
                storyEntity.LongTeaser = story.ShortTeaser;
                storyEntity.LongTitle = story.LongTitle;
                storyEntity.Picture = story.Picture;
                storyEntity.ShortTeaser = story.ShortTeaser; //info is truncated by DB
                storyEntity.SEOTitle = story.SEOTitle; //info is truncated by DB
                storyEntity.LastEditorialUpdate = DateTime.Now;
                storyEntity.Highlight = story.Highlight;

                // For owners other than videos the topic is a default taken from the enum member
                // whose name matches the owner's data type; Enum.Parse throws when no such member
                // exists. An existing topic entry has its id overwritten instead of a new entry
                // being added.
                if (adminObject.DataType != AdminDataType.Video)
                {
                    // add Type of information as 'Team news'
                    var associationInfo = storyAddedAssociations.FirstOrDefault(ass => ass.Entity.DataType == AdminDataType.Topic);
                    if (associationInfo == null)
                    {
                        storyAddedAssociations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Topic, adminObject.Language) { NetsportId = (int)(AdminDefaultTopic)Enum.Parse(typeof(AdminDefaultTopic), adminObject.DataType.ToString()) }, AdminDataProvider.Dranelio));
                    }
                    else
                    {
                        associationInfo.Entity.NetsportId = (int)(AdminDefaultTopic)Enum.Parse(typeof(AdminDefaultTopic), adminObject.DataType.ToString());
                    }
                }

                // When no agency association was supplied, the element's agency is added.
                if (!storyAddedAssociations.Exists(ass => ass.Entity.DataType == AdminDataType.Agency))
                {
                    storyAddedAssociations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Agency, adminObject.Language) { NetsportId = story.Agency.NetsportId }, AdminDataProvider.Dranelio));
                }

                var storyRemovedAssociations = removedAssociations;
                // On update the owner's stored associations, read with the type argument
                // (AdminDataType)(-1), are added to the story's list. Those listed as removed are
                // taken out of it, and no removed list is sent, because the new story starts
                // without associations.
                if (isUpdate)
                {
                    storyAddedAssociations.AddRange(AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminObject.DataType, adminObject.NetsportId, adminObject.Language, (AdminDataType)(-1)));
                    if (removedAssociations != null)
                    {
                        storyAddedAssociations.RemoveAll(addedAssoc => storyRemovedAssociations.Contains(addedAssoc));
                        storyRemovedAssociations = null;
                    }
                }

                // The added and removed lists are filtered by a different set of data types for
                // video owners and for all other owners.
                if (adminObject.DataType != AdminDataType.Video)
                {
                    storyAddedAssociations = new List<IBaseAdminAssociationInfo>(storyAddedAssociations.FilterAssociations(new AdminDataType[] { AdminDataType.Andro4allBlinkNotification, AdminDataType.IosNotification, AdminDataType.Story }));
                    if (storyRemovedAssociations != null)
                    {
                        storyRemovedAssociations = new List<IBaseAdminAssociationInfo>(storyRemovedAssociations.FilterAssociations(new AdminDataType[] { AdminDataType.Andro4allBlinkNotification, AdminDataType.IosNotification, AdminDataType.Story }));
                    }
                }
                else
                {
                    storyAddedAssociations = new List<IBaseAdminAssociationInfo>(storyAddedAssociations.FilterAssociations(new AdminDataType[] { AdminDataType.Picture, AdminDataType.Author, AdminDataType.Player, AdminDataType.Team, AdminDataType.Competition, AdminDataType.Story }));
                    if (storyRemovedAssociations != null)
                    {
                        storyRemovedAssociations = new List<IBaseAdminAssociationInfo>(storyRemovedAssociations.FilterAssociations(new AdminDataType[] { AdminDataType.Picture, AdminDataType.Author, AdminDataType.Player, AdminDataType.Team, AdminDataType.Competition, AdminDataType.Story }));
                    }
                }

                // The story is saved as a new entity, and the saved story is then added as an
                // association of the owner.
                storyEntity = AdminFactoryHelper.AdminStoryF.Save(storyEntity, storyAddedAssociations, storyRemovedAssociations, user, false, false);
                addedAssociations.Add(new BaseAdminAssociationInfo(storyEntity, AdminDataProvider.Dranelio));
            }
            else
            {
                storyEntity = AdminFactoryHelper.AdminStoryF.Get(story.NetsportId, story.Language);
                // The element's fields are copied onto the stored story only when the element is
                // marked as modified; the paragraphs are cleared in that case.
                if (story.IsModified)
                {
                    storyEntity.LongTeaser = story.ShortTeaser;
                    storyEntity.LongTitle = story.LongTitle;
                    storyEntity.ModificationInfo = story.ModificationInfo;
                    storyEntity.ParagraphsXml = null;
                    storyEntity.Picture = story.Picture;
                    storyEntity.ShortTeaser = story.ShortTeaser; //info is truncated by DB
                    storyEntity.SEOTitle = story.SEOTitle; //info is truncated by DB
                    storyEntity.LastEditorialUpdate = DateTime.Now;

                    // When the owner is an event, the event highlight flag is added to the
                    // existing flags.
                    if (adminObject.DataType == AdminDataType.AdminDranelioEvent)
                    {
                        storyEntity.Highlight = storyEntity.Highlight | HighlightType.DranelioEvent;
                    }
                }

                // When the element's agency differs from the stored one, the new agency is added
                // and the stored one removed.
                var storyRemovedAssociations = removedAssociations != null ? new List<IBaseAdminAssociationInfo>(removedAssociations) : new List<IBaseAdminAssociationInfo>();
                IBaseAdminAssociationInfo previousAgency = storyEntity.Associations.Find(ass => ass.Entity.DataType == AdminDataType.Agency);
                if (story.Agency.NetsportId != previousAgency.Entity.NetsportId)
                {
                    storyAddedAssociations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Agency, adminObject.Language) { NetsportId = story.Agency.NetsportId }, AdminDataProvider.Dranelio));
                    storyRemovedAssociations.Add(previousAgency);
                }
                storyEntity = AdminFactoryHelper.AdminStoryF.Save(storyEntity, storyAddedAssociations, storyRemovedAssociations, user, true, false);
            }

            // The element takes back the saved story's id, lock, modification info, picture,
            // priorities and texts, so the caller sees what was actually stored.
            story.LockInfo = storyEntity.LockInfo;
            story.ModificationInfo = storyEntity.ModificationInfo;
            story.NetsportId = storyEntity.NetsportId;
            story.Picture = storyEntity.Picture;
            story.Priorities = storyEntity.Priorities;
            story.ShortTeaser = storyEntity.ShortTeaser;
            story.SEOTitle = storyEntity.SEOTitle;
            story.LongTitle = storyEntity.LongTitle;

            return story;
        }

        internal AdminStoryElement GetAdminStoryElement(IAdminEntity adminEntity)
        {
            return GetAdminStoryElement(adminEntity.DataType, adminEntity.NetsportId);
        }

        /// <summary>
        /// Looks up the story element attached to an entity of the given type and id; returns null
        /// when no row is found.
        /// </summary>
        internal AdminStoryElement GetAdminStoryElement(AdminDataType type, int netsportId)
        {
            var query = new Query();
            query.CreateParameter("@NETSPORT_ID", netsportId);
            query.CreateParameter("@TYP_ID", type);
            DataRowCollection coll = query.GetRowsFromSP(Database.Admin, PS_ADMIN_STORY_ELEMENT);

            if (coll != null && coll.Count > 0)
            {
                return AdminFactoryHelper.AdminStoryF.FillAdminStoryElement(coll[0], new AdminEntityReference(type) { NetsportId = netsportId });
            }

            return null;
        }

        /// <summary>
        /// Builds a story element from a row: modification info and lock come from separate lookups
        /// by story id, the agency is loaded in the row's language, and priorities are filled by a
        /// further procedure call.
        /// </summary>
        public AdminStoryElement FillAdminStoryElement(DataRow row, AdminEntityReference associatedEntity)
        {
            int storyNetsportId = (int)row[QueryHelper.GetTypeString(AdminDataType.Story)];
            var modificationInfo = AdminFactoryHelper.AdminEntityF.GetModificationInfo(AdminDataType.Story, storyNetsportId);

            AdminStoryElement story = new AdminStoryElement(modificationInfo);
            story.LockInfo = AdminFactoryHelper.AdminEntityF.GetCurrentLock(AdminDataType.Story, storyNetsportId);
            story.Language = (AdminLanguage)row["LAN_ID"];
            story.NetsportId = storyNetsportId;
            story.ShortTeaser = row["STO_SHORTTEASER_CH"] == DBNull.Value ? "" : (string)row["STO_SHORTTEASER_CH"];
            story.LongTeaser = row["STO_TEASER_CH"] == DBNull.Value ? "" : (string)row["STO_TEASER_CH"];
            story.SEOTitle = row["STO_SEOTITLE_CH"] == DBNull.Value ? "" : (string)row["STO_SEOTITLE_CH"];
            story.LongTitle = (string)row["STO_TITLE_CH"];

            IAdminLocalized agency = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Agency, (int)row[QueryHelper.GetTypeString(AdminDataType.Agency)], story.Language);
            story.Agency = new AdminAgencySearchable(agency.Language, modificationInfo) { NetsportId = agency.NetsportId, LocalizedName = agency.LocalizedName };
            // As in a full load, a picture is taken only for an id above zero.
            if (row[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
            {
                int picid = (int)row[QueryHelper.GetTypeString(AdminDataType.Picture)];
                if (picid > 0)
                {
                    story.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(picid);
                }
            }
            story.AssociatedEntity = associatedEntity;
            AdminFactoryHelper.AdminStoryF.FillAdminStoryPriorities(story);

            return story;
        }

        /// <summary>
        /// Finds entities mentioned in each text through the cached autolink tree for the sport and
        /// the text's language. Hits with the same id and type are merged across texts by adding
        /// their counts, and the result is sorted by count, highest first. Example: athlete 10
        /// found twice in one text and three times in another gives one entry with count 5.
        /// </summary>
        public List<AdminAutolinksEntity> GetLinkedEntities(int spoId, List<ListElement<AdminLanguage>> texts)
        {
            List<AdminAutolinksEntity> LinkedEntities = new List<AdminAutolinksEntity>();

            foreach (var text in texts)
            {
                var autolinksCacheKey = new AutolinksCacheKey(spoId, (int)text.Value);
                var references = AutolinksTreeCache.Instance[autolinksCacheKey];
                var textLanguageMode = AutolinksTreeCache.ToLanguageMode((int)text.Value);

                foreach (var item in text.Description.SearchAutolinksWithoutUppercaseConstraint(textLanguageMode, references).GetCount())
                {
                    var autolinkEntity = LinkedEntities.FirstOrDefault(autolink => autolink.NetsportId == item.Id && (short)autolink.DataType == (short)item.TypeNu);
                    if (autolinkEntity == null)
                    {
                        // A new entry keeps the language and context of the first text in which
                        // the entity was found; later texts only add to its count.
                        LinkedEntities.Add(new AdminAutolinksEntity((AdminDataType)(short)item.TypeNu, text.Value, item.Count) { NetsportId = item.Id, LocalizedName = item.FullName, Context = item.GetContext(text.Description) });
                    }
                    else
                    {
                        autolinkEntity.Count += item.Count;
                    }
                }
            }

            LinkedEntities = LinkedEntities.OrderByDescending(a => a.Count).ToList();
            return LinkedEntities;
        }

        #endregion overrides
    }
}
