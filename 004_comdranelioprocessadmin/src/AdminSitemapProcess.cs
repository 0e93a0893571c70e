/*
 * Writes sitemap changes for stories, videos, slideshows and other referenced entities by passing
 * them to the sitemap factory, and can rebuild a sitemap for an event and sport. Story paths first
 * narrow the old and new priorities to the partner and language pairs listed in the sitemaps
 * settings, and write only when at least one side still has a match. Save and remove calls that
 * group several writes run inside a fresh TransactionScope, so those writes commit or roll back
 * together without joining the caller's transaction. Each logged entry point reports its elapsed
 * time, and logs then rethrows any failure.
 */
using com.dranelio.process.admin.utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using com.dranelio.logging;
using com.dranelio.business.admin;
using com.dranelio.process.admin.Properties;
using System.Transactions;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.process.admin
{
    public class AdminSitemapProcess
    {
        #region Public Methods

        /// <summary>
        /// Records a story change in the sitemap. A story with no video is saved as a story
        /// together with its first associated video id, while a story with a video is saved through
        /// the video path. When neither the old nor the new priorities match a notified site,
        /// nothing is written.
        /// </summary>
        public void SaveSitemapStory(AdminStoryEntity adminStoryEntity, AdminVideoEntity adminVideoEntity, int lastSportId,int previousSportId, AdminEntityPriority[] oldPriorities,DateTime? previousEditorialUpdate, int? previousTopicId)
        {
            Log.Info("AdminSitemapProcess.SaveSitemapStory(AdminStoryEntity adminStoryEntity {0}, AdminVideoEntity adminVideoEntity{1})", adminStoryEntity, adminVideoEntity);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // Old and new arrays pass through the same filter so both are compared over the
                // same set of sites; a null array comes back empty, not null.
                oldPriorities = FilterStoryPriorities(oldPriorities, adminStoryEntity.Language);
                AdminEntityPriority[] priorities = FilterStoryPriorities(adminStoryEntity.Priorities, adminStoryEntity.Language);

                // Example: a story moved from a notified site to one that is not has old length 1
                // and new length 0, so it is still written and its old entry can be updated.
                if (oldPriorities.Length > 0 || priorities.Length > 0)
                {
                    // RequiresNew opens a transaction separate from any ambient one; leaving the
                    // block without reaching Complete, as when a factory call throws, rolls back
                    // the sitemap writes.
                    using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                    {
                        if (adminVideoEntity == null)
                        {
                            int? heroVideo = null;
                            // Only the first returned video association becomes the hero video; a
                            // null or empty result leaves heroVideo null.
                            IAdminReference[] references = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, adminStoryEntity.NetsportId, AdminDataType.Video);

                            if (references != null && references.Length > 0)
                            {
                                heroVideo = references[0].NetsportId;
                            }

                            AdminFactoryHelper.AdminSitemapF.SaveSitemapStory(adminStoryEntity, lastSportId,previousSportId, priorities, oldPriorities, previousEditorialUpdate, heroVideo, previousTopicId, false);
                        }
                        else if (AssociationHelper.GetFirstAssociation<IBaseAdminAssociationInfo>(adminVideoEntity, AdminDataType.Video).Entity.NetsportId != 740)
                        {
                            // Reached only when the video's first Video association does not have
                            // NetsportId 740; for that id neither branch runs and the scope
                            // completes with nothing written.
                            AdminFactoryHelper.AdminSitemapF.SaveSitemapVideo(adminVideoEntity, adminStoryEntity,lastSportId,previousSportId, priorities, oldPriorities, previousEditorialUpdate, false);
                        }

                        // Reached only after the chosen factory call returns, so the writes commit
                        // when the scope is disposed.
                        scope.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminSitemapProcess.SaveSitemapStory", ex);
                // A bare throw keeps the original stack trace after the error is logged.
                throw;
            }
            finally
            {
                // Runs on success, on the skipped case and on failure, so each call logs one
                // timing line.
                stopWatch.Stop();
                Log.Info("AdminSitemapProcess.SaveSitemapStory - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Works out the sport ids from associations and delegates to the overload above. The
        /// current sport is the story's first Sport association; the previous one is looked up
        /// through the removed associations, and when that lookup returns -1 the current sport is
        /// reused, so an unchanged sport is passed as both values.
        /// </summary>
        public void SaveSitemapStory(AdminStoryEntity adminStoryEntity, AdminVideoEntity adminVideoEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, AdminEntityPriority[] oldPriorities, DateTime? previousEditorialUpdate, int? lastTopicId)
        {
            int lastSportId = AssociationHelper.GetFirstAssociationId<IBaseAdminAssociationInfo>(adminStoryEntity, AdminDataType.Sport);
            int previousSportId = AssociationHelper.GetFirstAssociationId<IBaseAdminAssociationInfo>(removedAssociations, adminStoryEntity, AdminDataType.Sport);
            if (previousSportId == -1)
                previousSportId = lastSportId;

            this.SaveSitemapStory(adminStoryEntity, adminVideoEntity, lastSportId, previousSportId, oldPriorities, previousEditorialUpdate, lastTopicId);
        }

        /// <summary>
        /// Loads the slideshow's story in the slideshow's language and uses that story's
        /// priorities, filtered as in the story path. Unlike the story overloads it calls the
        /// factory even when both filtered arrays are empty, and it opens no transaction and does
        /// no logging or timing.
        /// </summary>
        public void SaveSitemapSlideshow(AdminSlideshowEntity slideshowEntity, int lastSportId, int previousSportId, AdminEntityPriority[] oldPriorities, DateTime? previousEditorialUpdate, int? previousTopicId, bool removeFromSitemaps)
        {
            AdminStoryEntity storyEntity = AdminFactoryHelper.AdminStoryF.Get(slideshowEntity.Story.NetsportId, slideshowEntity.Story.Language);

            oldPriorities = FilterStoryPriorities(oldPriorities, storyEntity.Language);
            AdminEntityPriority[] priorities = FilterStoryPriorities(storyEntity.Priorities, storyEntity.Language);
            AdminFactoryHelper.AdminSitemapF.SaveSitemapSlideshow(slideshowEntity, storyEntity,lastSportId,previousSportId, priorities, oldPriorities, previousEditorialUpdate, removeFromSitemaps);
        }

        public void RemoveSitemapSlideshow(int slideshowId)
        {
            // Passes the id straight to the factory with no transaction, filtering or logging.
            AdminFactoryHelper.AdminSitemapF.DeleteSitemapSlideshow(slideshowId);
        }

        /// <summary>
        /// Resyncs sitemap entries for a batch of previously saved stories. Each story is reloaded
        /// in its current state and dispatched by its associated entity: a slideshow goes through
        /// the slideshow path, a video or no associated entity goes through the story path, and any
        /// other associated type is skipped. The old story supplies the previous priorities and
        /// editorial update date.
        /// </summary>
        public void SaveSitemapStory(AdminStoryEntity[] oldStories)
        {
            Log.Info("SaveSitemapStory(AdminStoryEntity[] oldStories)");
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // This method opens no transaction of its own, so if one story throws, the loop
                // stops and stories handled before it are not rolled back here.
                foreach (AdminStoryEntity oldStory in oldStories)
                {
                    AdminStoryEntity newStory = AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(oldStory.NetsportId, oldStory.Language);
                    AdminVideoEntity newVideo = null;
                    IAdminReference reference = AdminFactoryHelper.AdminStoryF.GetAssociatedEntity(newStory.NetsportId);

                    if (reference != null && reference.DataType == AdminDataType.Slideshow)
                    {
                        AdminSlideshowEntity newSlideshow = AdminProcessHelper.AdminSlideshowP.GetAdminEntity(reference.NetsportId, newStory.Language);
                        // The same current sport is passed as both last and previous sport on the
                        // slideshow path.
                        int lastSportId = AssociationHelper.GetFirstAssociationId<IBaseAdminAssociationInfo>(newStory, AdminDataType.Sport);

                        int? heroVideo = null;
                        IAdminReference[] references = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, newStory.NetsportId, AdminDataType.Video);
                        if (references != null && references.Length > 0)
                        {
                            heroVideo = references[0].NetsportId;
                        }

                        AdminProcessHelper.AdminSitemapP.SaveSitemapSlideshow(newSlideshow, lastSportId,lastSportId, oldStory.Priorities, oldStory.LastEditorialUpdate, heroVideo, false);
                    }
                    else if (reference == null ||  reference.DataType == AdminDataType.Video)
                    {
                        if (reference != null)
                            newVideo = AdminFactoryHelper.AdminVideoF.Get(reference.NetsportId, newStory.Language);

                        int lastSportId = AssociationHelper.GetFirstAssociationId<IBaseAdminAssociationInfo>(newStory, AdminDataType.Sport);

                        // -1 is the value the association lookup returns when no sport is found;
                        // an unpublished old story keeps it as its previous sport.
                        int previousSportId = -1;
                        if (oldStory.IsPublished)
                            previousSportId = AssociationHelper.GetFirstAssociationId<IBaseAdminAssociationInfo>(oldStory, AdminDataType.Sport);

                        int? heroVideo = null;
                        IAdminReference[] references = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, oldStory.NetsportId, AdminDataType.Video);
                        if (references != null && references.Length > 0)
                        {
                            heroVideo = references[0].NetsportId;
                        }

                        SaveSitemapStory(newStory, newVideo, lastSportId, previousSportId, oldStory.Priorities, oldStory.LastEditorialUpdate, heroVideo);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminSitemapProcess.SaveSitemapStory", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminSitemapProcess.SaveSitemapStory - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Removes a story's entry, or one of its videos' entries, from the sitemap by saving it
        /// with the removal flag, -1 as the current sport and no new priorities. A videoId of -1
        /// selects the story entry; any other value deletes that video's entry. Nothing is written
        /// unless the old story had a priority on a notified site for the given language.
        /// </summary>
        public void RemoveSitemapStory(AdminLanguage language, int videoId, AdminStoryEntity oldStory)
        {
			Log.Info("RemoveSitemapStory(AdminLanguage language {0}, int videoId {1}, AdminStoryEntity oldStory)", language, videoId);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // Filters with the passed language rather than the old story's own language.
                AdminEntityPriority[] oldPriorities = FilterStoryPriorities(oldStory.Priorities, language);

                if(oldPriorities.Length > 0)
                {
                    using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                    {
                        int previousSportId = AssociationHelper.GetFirstAssociationId<IBaseAdminAssociationInfo>(oldStory, AdminDataType.Sport);
                        if (videoId == -1)
                        {
                            int? heroVideo = null;
                            IAdminReference[] references = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, oldStory.NetsportId, AdminDataType.Video);

                            if (references != null && references.Length > 0)
                            {
                                heroVideo = references[0].NetsportId;
                            }

                            // The final true is the removal flag, opposite to the false used on
                            // the save path.
                            AdminFactoryHelper.AdminSitemapF.SaveSitemapStory(oldStory, -1, previousSportId, null, oldPriorities, oldStory.LastEditorialUpdate, null, heroVideo, true);
                        }
                        else
                            AdminFactoryHelper.AdminSitemapF.SaveDeleteSitemapVideo(videoId,oldStory, -1, previousSportId, null, oldPriorities, oldStory.LastEditorialUpdate);

                        scope.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminSitemapProcess.RemoveSitemapStory", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminSitemapProcess.RemoveSitemapStory - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Collects, keyed by id, the current state of every story linked to any video of the
        /// group. Stories missing from storage are skipped. A story shared by two videos is kept
        /// once.
        /// </summary>
        internal Dictionary<int,AdminStoryEntity> GetVodGroupStoriesForSiteMaps(int vodGroupId, AdminLanguage language)
        {
            Dictionary<int,AdminStoryEntity> stories = new Dictionary<int, AdminStoryEntity>();
            
            AdminVodGroupEntity vodGroupEntity = AdminFactoryHelper.AdminVodGroupF.Get(vodGroupId, language);

            if (vodGroupEntity.Videos != null && vodGroupEntity.Videos.Count > 0)
            {
                foreach (AdminVideoEntity video in vodGroupEntity.Videos)
                {
                    if (video.Stories != null && video.Stories.Count > 0)
                    {
                        foreach (AdminStoryElement storyElement in video.Stories)
                        {
                            AdminStoryEntity story = AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(storyElement.NetsportId, storyElement.Language);
                            if (story != null)
                            {
                                // The indexer overwrites rather than throwing on a repeated key,
                                // which is how a shared story is kept once.
                                stories[story.NetsportId] = story;
                            }
                        }
                    }
                }
            }
            
            return stories;
        }

        /// <summary>
        /// Saves a sitemap reference for any entity, taking its first Sport association as the
        /// current sport and the first Sport association found through oldAssociations as the
        /// previous one. Unlike the story overload, the previous sport is not replaced when that
        /// lookup finds nothing. The false flag marks a save rather than a removal.
        /// </summary>
        public void AddSiteMapReference(IAdminEntity adminEntity, List<IBaseAdminAssociationInfo> oldAssociations, DateTime? lastSavedDate, DateTime? previousSavedDate)
        {
            Log.Info("AddSiteMapReference(IAdminEntity adminEntity {0}, List<IBaseAdminAssociationInfo> oldAssociations, DateTime? lastSavedDate, DateTime? previousSavedDate)", adminEntity);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    int? lastSportId = AssociationHelper.GetFirstAssociationId<IBaseAdminAssociationInfo>(adminEntity, AdminDataType.Sport);
                    int? previousSportId = AssociationHelper.GetFirstAssociationId<IBaseAdminAssociationInfo>(oldAssociations, adminEntity, AdminDataType.Sport);

                    AdminFactoryHelper.AdminSitemapF.SaveSitemapReference(adminEntity.NetsportId, adminEntity.DataType, (int)lastSportId, (int)previousSportId, lastSavedDate, previousSavedDate,false);
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminSitemapProcess.SaveSiteMapReference", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminSitemapProcess.SaveSiteMapReference - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Marks a referenced entity as removed: -1 is sent as the current sport, the old entity's
        /// sport and modification date as the previous values, no new saved date, and the removal
        /// flag true.
        /// </summary>
        public void RemoveSiteMapReference(int netsportId, AdminDataType dataType, IAdminEntity oldEntity)
        {
            Log.Info("RemoveSiteMapReference(int netsportId {0}, AdminDataType dataType {1}, IAdminEntity oldEntity)", netsportId, dataType);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    int? previousSportId = AssociationHelper.GetFirstAssociationId<IBaseAdminAssociationInfo>(oldEntity, AdminDataType.Sport);
                    AdminFactoryHelper.AdminSitemapF.SaveSitemapReference(netsportId, dataType,-1, (int)previousSportId, null, oldEntity.ModificationInfo.Date,true);
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminSitemapProcess.SaveSiteMapReference", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminSitemapProcess.SaveSiteMapReference - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        /// <summary>
        /// Passes every configured sitemaps site to the factory, so one rebuild covers all of them
        /// inside its own transaction.
        /// </summary>
        public void RegenerateSitemap(int eventId, int sportId)
        {
			Log.Info("RegenerateSitemap(int eventId {0}, int sportId {1})", eventId, sportId);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminSitemapF.RegenerateSitemap(eventId, sportId, Settings.Default.sitesToNotifySiteMaps.ToArray());
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminSitemapProcess.RegenerateSitemap", ex);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminSitemapProcess.RegenerateSitemap - TimeTaken {0}", stopWatch.Elapsed);
            }
        }
        

        #endregion

        #region Private Methods

        /// <summary>
        /// Keeps, in input order, the priorities that MustBeNotified accepts for the given
        /// language; null input yields an empty array, so callers can test Length without a null
        /// check.
        /// </summary>
        private AdminEntityPriority[] FilterStoryPriorities(AdminEntityPriority[] priorities, AdminLanguage language)
        {
            List<AdminEntityPriority> filteredPriorities = new List<AdminEntityPriority>();
            if(priorities != null)
            {
                foreach (AdminEntityPriority priority in priorities)
                {
                    if (MustBeNotified(priority, language))
                        filteredPriorities.Add(priority);
                }
            }
            return filteredPriorities.ToArray();
        }

        /// <summary>
        /// True when the sitemaps settings list a site whose partner code equals the priority's
        /// partner code and whose language equals the given one; List.Find returns null when no
        /// site matches. Example: a priority for partner P is accepted for language L only if some
        /// configured site has code P and language L.
        /// </summary>
        public bool MustBeNotified(AdminEntityPriority priority, AdminLanguage language)
        {
            if (Settings.Default.sitesToNotifySiteMaps.Find(site => site.PartnerCode == priority.AdminPartner.Code && site.Language == language) != null)
                return true;
            return false;
        }

        #endregion
    }
}
