/*
 * Administers story entities on top of the generic admin entity process, mostly by delegating to
 * factory and process helpers. GetStoryAssociationsFromMatchAssociation turns a match's Player and
 * Team associations into association info. The save and delete overrides run around the base
 * class's persistence: the before hooks return a story snapshot, and the after hooks cast that
 * snapshot back to AdminStoryEntity. The save hooks also push the story title to a linked video,
 * save a notification and write sitemap entries. The Epg methods and GetLinkedEntities pass calls
 * through to the story factory, and all but GetLinkedEntities log their arguments, errors and
 * elapsed time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using com.dranelio.business.admin;
using com.dranelio.business.admin.epg;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.process.admin
{
    /// <summary>
    /// Logic for adminisration of StoryStructure entities
    /// </summary>
    public class AdminStoryProcess : BaseAdminEntityProcess<AdminStoryEntity>
    {
        /// <summary>
        /// Gets the Entities associated with the Story
        /// </summary>
        /// <param name="storyId">The Story identifier</param>
        /// <param name="matchId">The Match identifier</param>
        /// <param name="adminLanguage">Content Language</param>
        /// <returns></returns>
        public IBaseAdminAssociationInfo[] GetStoryAssociationsFromMatchAssociation(int storyId, int matchId, AdminLanguage adminLanguage)
        {
            // storyId only appears in this log line; the associations are looked up by matchId
            // alone.
            Log.Info("AdminStoryProcess.GetStoryAssociationsFromMatchAssociation(int storyId {0}, int matchId {1}, AdminLanguage adminLanguage {2})", storyId, matchId, adminLanguage);

            // The stopwatch is stopped and logged in the finally block, so the elapsed time is
            // recorded whether the lookup returns or throws.
            Stopwatch stopWatch = Stopwatch.StartNew();
            IBaseAdminAssociationInfo[] info = null;
            try
            {
                List<IBaseAdminAssociationInfo> associations = new List<IBaseAdminAssociationInfo>();
                // The first query asks for Player and Team associations of the match together in
                // one call.
                associations.AddRange(AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, adminLanguage, new[] { AdminDataType.Player, AdminDataType.Team }));
                // A second query, passing Team on its own, runs only when the first result holds
                // no Team entity. For example, a match that returned two players and no team
                // triggers it, and any teams it finds are appended after the players.
                if (!associations.Exists(association => association.Entity.DataType == AdminDataType.Team))
                {
                    //and now the olds teams
                    associations.AddRange(AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, adminLanguage, AdminDataType.Team));
                }
                // Each association is rebuilt from its Entity alone and tagged with the Dranelio
                // provider, so any other data on the source association is not carried into the
                // result.
                info = new BaseAdminAssociationInfo[associations.Count];
                for (int i = 0; i < associations.Count; i++)
                {
                    info[i] = new BaseAdminAssociationInfo(associations[i].Entity, AdminDataProvider.Dranelio);
                }

                return info;
            }
            catch (Exception exc)
            {
                Log.Error("AdminStoryProcess.GetStoryAssociationsFromMatchAssociation", exc);
                // The bare throw rethrows the original exception with its stack trace after it has
                // been logged.
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStoryProcess.GetStoryAssociationsFromMatchAssociation - TimeTaken {0}", stopWatch.Elapsed);
            }
        }


        /// <summary>
        /// Returns a snapshot of the published story with its first linked Topic, or null when the
        /// entity being saved is not published. AfterSaveAdminEntity casts its before argument to
        /// AdminStoryEntity and reads Priorities, LastEditorialUpdate and Topic from it.
        /// </summary>
        protected override object BeforeSaveAdminEntity(AdminStoryEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            //we need to switch from video title
            //first the video
            IAdminReference filterCriteria = AdminFactoryHelper.AdminStoryF.GetAssociatedEntity(adminEntity.NetsportId);

            // Only a Video association gets the title update. Any failure while loading or
            // updating the video is logged as a warning and the save goes on.
            if (filterCriteria != null && filterCriteria.DataType == AdminDataType.Video)
            {
                try
                {
                    var video = AdminProcessHelper.AdminVideoP.GetVideoEntityFromVideoId(filterCriteria.NetsportId);
                    // The video's short data is updated in the story's language, using the story's
                    // LongTitle as the new title.
                    AdminFactoryHelper.AdminVideoF.UpdateVideoShort(video, adminEntity.Language, adminEntity.LongTitle);
                }
                catch (Exception)
                {
                    Log.Warn("Could not update video title from story");
                }
            }

            if (adminEntity.IsPublished)
            {
                // The snapshot is fetched by id and language before the save runs, so it carries
                // the values the story had before this save.
                AdminStoryEntity story = AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(adminEntity.NetsportId, adminEntity.Language);
                //retrieve the topic for the notification
                IAdminReference[] linkedEntities = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.NetsportId, AdminDataType.Topic);
                if (linkedEntities != null && linkedEntities.Length > 0)
                {
                    // Only the first linked topic is kept; with several topics linked, the rest
                    // are ignored.
                    story.Topic = linkedEntities[0];
                }

                return story;
            }
            // For an unpublished story no snapshot is taken, so the after hook gets no previous
            // priorities, update time or topic.
            return null;
        }


        /// <summary>
        /// Runs after the story is persisted. It saves the video linked to the story, then, for a
        /// published story, saves a notification and updates the sitemap. The sitemap path depends
        /// on the type of the story's associated entity.
        /// </summary>
        protected override void AfterSaveAdminEntity(AdminStoryEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            if (adminEntity != null)
            {
                // video stays null unless a Video association exists and loading it succeeds, and
                // SaveSitemapStory then receives null.
                AdminVideoEntity video = null;

                //we need to switch title in video as well
                //first the video
                IAdminReference filterCriteria = AdminFactoryHelper.AdminStoryF.GetAssociatedEntity(adminEntity.NetsportId);

                if (filterCriteria != null && filterCriteria.DataType == AdminDataType.Video)
                {
                    try
                    {
                        // video is assigned before UpdateEntity runs. If the update then throws,
                        // the loaded video is still passed to the sitemap below.
                        video = AdminProcessHelper.AdminVideoP.GetVideoEntityFromVideoId(filterCriteria.NetsportId);
                        // The video is saved with the same isUpdate, user and resetTranslations
                        // flags as the story save.
                        AdminFactoryHelper.AdminVideoF.UpdateEntity(video, isUpdate, user, resetTranslations);
                    }
                    catch (Exception)
                    {
                        Log.Warn("Could not update video title from story");
                    }
                }

                // Notifications and sitemap entries are written only for published stories;
                // unpublished saves stop after the video step.
                if (adminEntity.IsPublished)
                {
                    // Save notification
                    AdminProcessHelper.AdminNotificationP.SaveNotificationStory(adminEntity);

                    // These values stay null when before is null, for example when the story was
                    // unpublished at the time the snapshot would have been taken.
                    AdminEntityPriority[] priorities = null;
                    DateTime? lastUpdatePrevious = null;
                    int? previousTopicId = null;

                    if (before != null)
                    {
                        // Previous priorities and last editorial update come from the snapshot, so
                        // the sitemap can compare them with the new state.
                        priorities = ((AdminStoryEntity)before).Priorities;
                        lastUpdatePrevious = ((AdminStoryEntity)before).LastEditorialUpdate;
                        // The snapshot from BeforeSaveAdminEntity only sets Topic when the story
                        // has at least one linked topic; with none, previousTopicId stays null.
                        IAdminReference previousTopic = ((AdminStoryEntity)before).Topic;
                        previousTopicId = previousTopic != null ? previousTopic.NetsportId : (int?)null;
                    }

                    // The associated entity is fetched again here, and its type picks the sitemap
                    // path. Slideshow goes to the slideshow sitemap, a missing entity or Video
                    // goes to the story sitemap, and any other type writes no sitemap entry.
                    IAdminReference topicEntity = AdminFactoryHelper.AdminStoryF.GetAssociatedEntity(adminEntity.NetsportId);
                    if (topicEntity != null && topicEntity.DataType == AdminDataType.Slideshow)
                    {
                        // The slideshow is loaded in the story's language, so its sitemap entry
                        // matches the language being saved.
                        AdminSlideshowEntity slideShow = AdminProcessHelper.AdminSlideshowP.GetAdminEntity(topicEntity.NetsportId, adminEntity.Language);

                        //let's find some association id - we need it to find the matching sitemaps sport
                        int associationId = AssociationHelper.GetFirstAssociationId<BaseAdminAssociationInfo>(adminEntity, AdminDataType.Sport);

                        // The same Sport association id is passed for both id arguments. The
                        // trailing false is passed as a fixed value.
                        AdminProcessHelper.AdminSitemapP.SaveSitemapSlideshow(slideShow, associationId, associationId, priorities, lastUpdatePrevious, previousTopicId, false);
                    }
                    else if (topicEntity == null || topicEntity.DataType == AdminDataType.Video)
                    {
                        // The story sitemap gets the added and removed associations from this
                        // save, so it can follow association changes as well as the previous
                        // priority and topic values.
                        AdminProcessHelper.AdminSitemapP.SaveSitemapStory(adminEntity, video, addedAssociations, removedAssociations, priorities, lastUpdatePrevious, previousTopicId);
                    }
                }
            }
        }


        /// <summary>
        /// The snapshot is taken before deletion, while the story can still be read, and
        /// AfterDeleteAdminEntity uses it to remove the sitemap entry.
        /// </summary>
        protected override object BeforeDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user)
        {
            return AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(netsportId, language);
        }

        protected override void AfterDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user, object before)
        {
            //we need to delete the copy in the sitemaps
            IAdminReference filterCriteria = AdminFactoryHelper.AdminStoryF.GetAssociatedEntity(netsportId);
            // When the story is linked to a video, the video's id is passed so the sitemap removal
            // can target it.
            if (filterCriteria != null && filterCriteria.DataType == AdminDataType.Video)
            {
                AdminProcessHelper.AdminSitemapP.RemoveSitemapStory(language, filterCriteria.NetsportId, (AdminStoryEntity)before);
            }
            else
            {
                // With no associated entity, or one of any other type, -1 is passed in place of a
                // video id.
                AdminProcessHelper.AdminSitemapP.RemoveSitemapStory(language, -1, (AdminStoryEntity)before);
            }
        }

        /// <summary>
        /// Gets the categories.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="sportid">The sportid.</param>
        /// <returns></returns>
        public AdminEpgCategory[] EpgGetCategories(AdminLanguage language, int sportid)
        {
            // Like the other Epg methods, it logs the arguments, times the call and rethrows any
            // factory exception after logging it.
            Log.Info("AdminStoryProcess.EpgGetCategories(AdminLanguage language {0}, int sportid {1})", language, sportid);

            Stopwatch stopWatch = Stopwatch.StartNew();
            AdminEpgCategory[] result = null;
            try
            {
                // Categories are scoped by both language and sport id, and the factory result is
                // returned unchanged.
                result = AdminFactoryHelper.AdminStoryF.EpgGetCategories(language, sportid);

                return result;
            }
            catch (Exception exc)
            {
                Log.Error("AdminStoryProcess.EpgGetCategories", exc);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStoryProcess.EpgGetCategories - TimeTaken {0}", stopWatch.Elapsed);
            }

        }

        /// <summary>
        /// Gets the competitions.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="sportid">The sportid.</param>
        /// <returns></returns>
        public AdminEpgCompetition[] EpgGetCompetitions(AdminLanguage language, int sportid)
        {
            Log.Info("AdminStoryProcess.EpgGetCompetitions(AdminLanguage language {0}, int sportid {1})", language, sportid);

            Stopwatch stopWatch = Stopwatch.StartNew();
            AdminEpgCompetition[] result = null;
            try
            {
                // Competitions are scoped by language and sport id, with the same logging and
                // timing as the other Epg methods.
                result = AdminFactoryHelper.AdminStoryF.EpgGetCompetitions(language, sportid);

                return result;
            }
            catch (Exception exc)
            {
                Log.Error("AdminStoryProcess.EpgGetCompetitions", exc);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStoryProcess.EpgGetCompetitions - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="sportid">The sportid.</param>
        /// <param name="competitionid">The competitionid.</param>
        /// <returns></returns>
        public AdminEpgEvent[] EpgGetEvents(AdminLanguage language, int sportid, int competitionid)
        {
            Log.Info("AdminStoryProcess.EpgGetEvents(AdminLanguage language {0}, int sportid {1}, int competitionid {2})", language, sportid, competitionid);

            Stopwatch stopWatch = Stopwatch.StartNew();
            AdminEpgEvent[] result = null;
            try
            {
                // competitionid narrows the events to one competition within the sport.
                result = AdminFactoryHelper.AdminStoryF.EpgGetEvents(language, sportid, competitionid);

                return result;
            }
            catch (Exception exc)
            {
                Log.Error("AdminStoryProcess.EpgGetEvents", exc);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStoryProcess.EpgGetEvents - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Epgs the get story ids.
        /// </summary>
        /// <param name="storyId">The story id.</param>
        /// <returns></returns>
        public AdminEpgStoryAssociationIds EpgGetStoryIds(int storyId)
        {
            Log.Info("AdminStoryProcess.EpgGetStoryIds(int storyId {0})", storyId);

            Stopwatch stopWatch = Stopwatch.StartNew();
            AdminEpgStoryAssociationIds result = null;
            try
            {
                // Returns the factory's association ids for the story unchanged, including a null
                // result.
                result = AdminFactoryHelper.AdminStoryF.EpgGetStoryIds(storyId);

                return result;
            }
            catch (Exception exc)
            {
                Log.Error("AdminStoryProcess.EpgGetStoryIds", exc);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStoryProcess.EpgGetStoryIds - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Epgs the update story association.
        /// </summary>
        /// <param name="associationIds">The association ids.</param>
        public int EpgUpdateStoryAssociation(AdminEpgStoryAssociationIds associationIds)
        {
            // The associationIds object is formatted into the log through its ToString.
            Log.Info("AdminStoryProcess.EpgUpdateStoryAssociation(AdminEpgStoryAssociationIds associationIds {0})", associationIds);

            Stopwatch stopWatch = Stopwatch.StartNew();
            int result = 0;
            try
            {
                // The int returned by the factory is handed back unchanged; this method does not
                // read it.
                result = AdminFactoryHelper.AdminStoryF.EpgUpdateStoryAssociation(associationIds);

                return result;
            }
            catch (Exception exc)
            {
                Log.Error("AdminStoryProcess.EpgUpdateStoryAssociation", exc);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStoryProcess.EpgUpdateStoryAssociation - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Epgs the delete epg story association ids.
        /// </summary>
        /// <param name="associationIds">The association ids.</param>
        public int EpgDeleteEpgStoryAssociationIds(AdminEpgStoryAssociationIds associationIds)
        {
            Log.Info("AdminStoryProcess.EpgDeleteEpgStoryAssociationIds(AdminEpgStoryAssociationIds associationIds {0})", associationIds);

            Stopwatch stopWatch = Stopwatch.StartNew();
            int result = 0;
            try
            {
                // Deletion is delegated as-is with the same association ids object; the returned
                // int comes straight from the factory.
                result = AdminFactoryHelper.AdminStoryF.EpgDeleteEpgStoryAssociationIds(associationIds);

                return result;
            }
            catch (Exception exc)
            {
                Log.Error("AdminStoryProcess.EpgDeleteEpgStoryAssociationIds", exc);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStoryProcess.EpgDeleteEpgStoryAssociationIds - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Epgs the insert epg story association ids.
        /// </summary>
        /// <param name="associationIds">The association ids.</param>
        public int EpgInsertEpgStoryAssociation(AdminEpgStoryAssociationIds associationIds)
        {
            Log.Info("AdminStoryProcess.EpgInsertEpgStoryAssociation(AdminEpgStoryAssociationIds associationIds {0})", associationIds);

            Stopwatch stopWatch = Stopwatch.StartNew();
            int result = 0;
            try
            {
                // Insert mirrors the update and delete methods: one factory call wrapped in
                // logging, timing and rethrow.
                result = AdminFactoryHelper.AdminStoryF.EpgInsertEpgStoryAssociation(associationIds);

                return result;
            }
            catch (Exception exc)
            {
                Log.Error("AdminStoryProcess.EpgInsertEpgStoryAssociation", exc);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStoryProcess.EpgInsertEpgStoryAssociation - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Unlike the other public methods, this one passes straight to the factory with no
        /// logging, timing or exception handling.
        /// </summary>
        public List<AdminAutolinksEntity> GetLinkedEntities(int spoId, List<ListElement<AdminLanguage>> texts)
        {
            return AdminFactoryHelper.AdminStoryF.GetLinkedEntities(spoId, texts);
        }
    }
}
