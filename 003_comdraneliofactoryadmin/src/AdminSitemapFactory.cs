/*
 * Writes sitemap entries to the Admin database through stored procedures, one procedure per public
 * method. Each save method fills a fresh Query with the same entity reference parameters (type,
 * id, last and previous sport, delete flag) from CreateSitemapReferenceParameters. Story,
 * slideshow and video saves add story data from CreateSitemapStoryParameters: language, SEO title,
 * competition, editorial dates and a table of partner priority changes. They then add their own
 * extra fields before running the procedure. The object keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.text;

namespace com.dranelio.factory.admin
{
    public class AdminSitemapFactory
    {
        /// <summary>
        /// Each constant names a stored procedure run against Database.Admin; every public method
        /// runs exactly one of them.
        /// </summary>
        private const string PI_ADMIN_SITEMAP_REFERENCE = "V6PI_ADMIN_SITEMAP_REFERENCE";
        private const string PI_ADMIN_SITEMAP_STORY = "V6PI_ADMIN_SITEMAP_STORY";
        private const string PI_ADMIN_SITEMAP_SLIDESHOW = "V6PI_ADMIN_SITEMAP_SLIDESHOW";
        private const string PI_ADMIN_SITEMAP_VIDEO = "V6PI_ADMIN_SITEMAP_VIDEO";

        private const string PD_ADMIN_SITEMAP_SLIDESHOW = "V6PD_ADMIN_SITEMAP_SLIDESHOW";

        private const string PI_ADMIN_SITEMAP_REGENERATE = "V6PI_ADMIN_SITEMAP_REGENERATE";

        const string MAINCONTEXT = "sport";
        const string DELIMITER = ", ";
        const int PICTUREFORMATID = 45;
        
        #region Public methods

        /// <summary>
        /// Asks the database to rebuild the sitemap for one event and sport, limited to the given
        /// partners.
        /// </summary>
        public void RegenerateSitemap(int eventId, int sportId, AdminSite[] authorizedPartners)
        {
            Query query = new Query();
            query.CreateParameter("@SPE_ID",eventId);
            query.CreateParameter("@SPO_ID", sportId);
            query.CreateParameter("@FOR_ID", PICTUREFORMATID);

            // Builds one two-column row per partner, holding language then partner code; an empty
            // array gives an empty table parameter.
            object[][] validPartners = new object[authorizedPartners.Length][];

            for (int i = 0; i < authorizedPartners.Length; i++)
            {
                AdminSite site = authorizedPartners[i];
                validPartners[i] = new object[] { site.Language, site.PartnerCode };
            }

            query.CreateParameter("@TVP", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, validPartners));

           
            query.ExecuteProcedure(Database.Admin, PI_ADMIN_SITEMAP_REGENERATE);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Saves a bare reference with the caller's own last and previous save dates, without the
        /// story data that the other save methods add.
        /// </summary>
        public void SaveSitemapReference(int netsportId, AdminDataType dataType, int lastSportId, int previousSportId, 
            DateTime? lastSavedDate, DateTime? previousSavedDate, bool removeEntityFromSitemap)
        {
            Query query = new Query();

            CreateSitemapReferenceParameters(query, netsportId, dataType, lastSportId, previousSportId, removeEntityFromSitemap);

            query.CreateParameter("@LAST_DATE_DT", Query.GetSqlValue(lastSavedDate));
            query.CreateParameter("@PREVIOUS_DATE_DT", Query.GetSqlValue(previousSavedDate));
            
            query.ExecuteProcedure(Database.Admin, PI_ADMIN_SITEMAP_REFERENCE);
        }

        #region SaveStory

        /// <summary>
        /// Saves a story sitemap entry; the story itself supplies both the reference identity and
        /// the story fields.
        /// </summary>
        public void SaveSitemapStory(AdminStoryEntity story, int lastSportId, int previousSportId, 
            AdminEntityPriority[] newPriorities, AdminEntityPriority[] oldPriorities, DateTime? previousEditorialUpdate, int? lastTopicId, int? previousTopicId, bool removeEntityFromSitemap)
        {
            Query query = new Query();
            
            // With no new priorities the entry is always marked for deletion, whatever the caller
            // passed.
            if (newPriorities == null || newPriorities.Length < 1)
            {
                removeEntityFromSitemap = true;
            }

            CreateSitemapReferenceParameters(query, story.NetsportId, story.DataType, lastSportId, previousSportId, removeEntityFromSitemap);   

            CreateSitemapStoryParameters(query, story, newPriorities, oldPriorities, lastSportId, previousEditorialUpdate);
            
            // Length and topic ids pass through GetSqlValue so that a missing value reaches the
            // procedure as a database value; the passthrough flag is sent as is.
            query.CreateParameter("@STO_LENGTH", Query.GetSqlValue(story.Length));
            query.CreateParameter("@RUB_ID", Query.GetSqlValue(lastTopicId));
            query.CreateParameter("@PREVIOUS_RUB_ID", Query.GetSqlValue(previousTopicId));
            query.CreateParameter("@STL_PASSTHROUGH_BL", story.IsPassthrough);

            query.ExecuteProcedure(Database.Admin, PI_ADMIN_SITEMAP_STORY);
        }

        #endregion

        #region SaveSlideShow

        /// <summary>
        /// The slideshow gives the reference id and type, while the associated story gives title,
        /// language, competition, dates and priorities.
        /// </summary>
        public void SaveSitemapSlideshow(AdminSlideshowEntity slideshow, AdminStoryEntity story, int lastSportId, int previousSportId, 
            AdminEntityPriority[] newPriorities, AdminEntityPriority[] oldPriorities, DateTime? previousEditorialUpdate, bool removeEntityFromSitemap)
        {
            Query query = new Query();

            if (newPriorities == null || newPriorities.Length < 1)
            {
                removeEntityFromSitemap = true;
            }

            CreateSitemapReferenceParameters(query, slideshow.NetsportId, slideshow.DataType, lastSportId, previousSportId, removeEntityFromSitemap);

            CreateSitemapStoryParameters(query, story, newPriorities, oldPriorities, lastSportId, previousEditorialUpdate);
            
            query.ExecuteProcedure(Database.Admin, PI_ADMIN_SITEMAP_SLIDESHOW);
        }

        #endregion

        #region SaveVideo

        /// <summary>
        /// Unlike the story and slideshow saves, this method does not force the delete flag when
        /// newPriorities is empty.
        /// </summary>
        public void SaveSitemapVideo(AdminVideoEntity video, AdminStoryEntity story, int lastSportId, int previousSportId,
            AdminEntityPriority[] newPriorities, AdminEntityPriority[] oldPriorities, DateTime? previousEditorialUpdate, bool removeEntityFromSitemap)
        {
            Query query = new Query();

            CreateSitemapReferenceParameters(query, video.NetsportId, video.DataType, lastSportId, previousSportId, removeEntityFromSitemap);

            CreateSitemapStoryParameters(query, story, newPriorities, oldPriorities, lastSportId, previousEditorialUpdate);

            //try to get the image of the video
            IBaseAdminAssociationInfo picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.NetsportId, story.Language, AdminDataType.Picture).FirstOrDefault();

            // @PIC_URLNAME_CH is added only when both the picture association and the full picture
            // record are found; otherwise the procedure gets no picture URL parameter at all.
            if (picture != null)
            {
                int pictureNetsportId = picture.Entity.NetsportId;

                AdminPictureEntity fullPicture = AdminFactoryHelper.AdminPictureF.Get(pictureNetsportId, story.Language);

                if (fullPicture != null)
                {
                    // Selects the stored format whose id matches PICTUREFORMATID and builds its
                    // path from the original file path with the image part removed.
                    AdminPictureFormat format = fullPicture.Formats.FirstOrDefault(f => f.FormatId == PICTUREFORMATID);

                    string pictureUrl =
                        AdminPictureFormat.GetPictureFormatPath(
                            AdminPictureFactory.GetPartialImageUrlWithoutImgFromInternetImagePath(
                                fullPicture.OriginalFilePath), format);

                    query.CreateParameter("@PIC_URLNAME_CH", Query.GetSqlValue(pictureUrl));
                }
            }

            query.CreateParameter("@STO_TEASER_CH", story.LongTeaser);
            query.CreateParameter("@VID_DURATION_NU", Query.GetSqlValue(video.Duration));
            query.CreateParameter("@VID_STORAGEENDDATE_DT", Query.GetSqlValue(video.StorageEndDate));
            query.ExecuteProcedure(Database.Admin, PI_ADMIN_SITEMAP_VIDEO);
        }

        /// <summary>
        /// Sends a video reference with the delete flag always true, using the given id and the
        /// Video type; no picture, duration or storage date is added.
        /// </summary>
        public void SaveDeleteSitemapVideo(int videoId, AdminStoryEntity story, int lastSportId, int previousSportId,
            AdminEntityPriority[] newPriorities, AdminEntityPriority[] oldPriorities, DateTime? previousEditorialUpdate)
        {
            Query query = new Query();

            CreateSitemapReferenceParameters(query, videoId, AdminDataType.Video, lastSportId, previousSportId, true);

            CreateSitemapStoryParameters(query, story, newPriorities, oldPriorities, lastSportId, previousEditorialUpdate);
            
            query.CreateParameter("@STO_TEASER_CH", story.LongTeaser);
            
            query.ExecuteProcedure(Database.Admin, PI_ADMIN_SITEMAP_VIDEO);
        }
        
        #endregion

        /// <summary>
        /// Deletes slideshow sitemap data by slideshow id alone, without the reference or story
        /// parameters.
        /// </summary>
        public void DeleteSitemapSlideshow(int slideshowId)
        {
            Query query = new Query();
            query.CreateParameter("@SLS_ID", slideshowId);

            query.ExecuteProcedure(Database.Admin, PD_ADMIN_SITEMAP_SLIDESHOW);
        }

        #region Common parameters

        /// <summary>
        /// Adds the story-level parameters and the priority change table; sportId is accepted but
        /// is not sent here.
        /// </summary>
        private void CreateSitemapStoryParameters(Query query, AdminStoryEntity story, 
            AdminEntityPriority[] newPriorities, AdminEntityPriority[] oldPriorities, int sportId, DateTime? previousEditorialUpdate)
        {
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)story.Language));
            query.CreateParameter("@STO_TITLE_CH", Query.GetSqlValue(story.SEOTitle));
            
            //get the competition id
            IAdminReference competition = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story,
                story.NetsportId, AdminDataType.Competition).FirstOrDefault();
            

            // @SPE_ID is created only when the story has a competition association, and then only
            // the first one found is used.
            if (competition != null)
            {
                query.CreateParameter("@SPE_ID", Query.GetSqlValue(competition.NetsportId));
                
            }
            // These dates come from the story's editorial update, not from a save time.
            query.CreateParameter("@LAST_DATE_DT", Query.GetSqlValue(story.LastEditorialUpdate));
            query.CreateParameter("@PREVIOUS_DATE_DT", Query.GetSqlValue(previousEditorialUpdate));

            // Each row pairs a flag with a partner code: 0 for a partner in the new list, 1 for a
            // partner only in the old list. For example, new A,B and old A,C give (0,A), (0,B),
            // (1,C).
            List<object[]> parameters = new List<object[]>();
            
            //Loop new priority countries
            List<AdminEntityPriority> modifiedOldPriorities = new List<AdminEntityPriority>();
            if (newPriorities != null && newPriorities.Length > 0)
            {
                foreach (AdminEntityPriority priority in newPriorities)
                {
                    bool wasFound = false;
                    //Loop old priority countries
                    foreach (AdminEntityPriority old in oldPriorities ?? new AdminEntityPriority[0])
                    {
                        if (priority.AdminPartner.Code == old.AdminPartner.Code)
                        {
                            //It's an update
                            parameters.Add(new object[] { 0, priority.AdminPartner.Code });
                            // Old priorities matched here are remembered so the later pass does
                            // not report them as deletes.
                            modifiedOldPriorities.Add(old);
                            wasFound = true;
                            break;
                        }
                        
                    }

                    if (!wasFound)
                    {
                        //It's a create
                        parameters.Add(new object[] { 0, priority.AdminPartner.Code });
                    }
                    
                }
            }

            //Loop old priority countries left
            if (oldPriorities != null && oldPriorities.Length > 0)
            {
                foreach (AdminEntityPriority old in oldPriorities)
                {
                    // List.Contains uses the type's default equality, so an old priority counts as
                    // matched only when that comparison finds the same object added above.
                    if (!modifiedOldPriorities.Contains(old))
                    {
                        //It's a delete
                        parameters.Add(new object[] { 1, old.AdminPartner.Code });
                    }
                }
            }


            DataTable table = Query.CreateParameterDatatable(DataTableHelper.TVP_BIT_CHAR, parameters.ToArray());
            query.CreateParameter("@PRIORITIES", table);
        }

        /// <summary>
        /// Shared by every save method; it sets the entity type as an integer, its id, both sport
        /// ids and the delete flag.
        /// </summary>
        private void CreateSitemapReferenceParameters(Query query, int netsportId, AdminDataType dataType, int lastSportId, int previousSportId, bool removeEntityFromSitemap)
        {
            query.CreateParameter("@TYPE_NU", Query.GetSqlValue((int)dataType));
            query.CreateParameter("@REF_ID", Query.GetSqlValue(netsportId));
            query.CreateParameter("@PREVIOUS_SPO_ID", Query.GetSqlValue(previousSportId));
            query.CreateParameter("@LAST_SPO_ID", Query.GetSqlValue(lastSportId));
            query.CreateParameter("@DEL_BL", removeEntityFromSitemap);           
        }
        
        #endregion

        #endregion
    }
}
