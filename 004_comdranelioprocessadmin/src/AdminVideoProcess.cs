/*
 * Manages video entities for the admin back office by hooking into the base class's save and
 * delete steps and by exposing video operations. The before-save and before-delete hooks read
 * stored data that would be lost or changed by the write: the old geo-blocking folder and the
 * stories used for sitemaps. That data is returned as an object, and the matching after-hook casts
 * it back. The after-hooks use it to refresh notifications and sitemaps, remove stale sitemap
 * entries, request encoding and move files on the Akamai FTP. The public methods all follow the
 * same steps: log the call, start a stopwatch, call a factory, cache or configuration, log and
 * rethrow any error, and log the elapsed time; methods that write open their own transaction.
 */
using com.dranelio.business.admin;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using com.dranelio.logging;
using com.dranelio.toolkit;
using System.Linq;
using System.Transactions;
using System.Diagnostics;
using com.dranelio.process.admin.utils.config;
using com.dranelio.process.admin.utils;
using com.dranelio.factory.admin;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.process.admin
{
	public class AdminVideoProcess : BaseAdminEntityProcess<AdminVideoEntity>
	{
        private const int WATFORMATID = 66;
        private const int UNIVERSALWATFORMATID = 80;
        internal const int WAT_PICTURE_FORMAT_THUMBNAIL = 45;

        // Invoked before saving an entity
        protected override object BeforeSaveAdminEntity(AdminVideoEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            // Handle New video Creation
            if (adminEntity.NetsportId == -1)
            {
                // A NetsportId of -1 marks a video that has no stored version yet, so there is
                // nothing old to capture. The null folder makes the geo-block move in
                // AfterSaveAdminEntity skip itself through IsNullOrEmpty, and the empty list means
                // no sitemap is removed.
                var result = new Tuple<string, List<AdminStoryEntity>>(null, new List<AdminStoryEntity>(0));
                return result;
            }

            // Get Video elements we can't retrieve after eventual deletion 
            List<AdminStoryEntity> videoStories = new List<AdminStoryEntity>();
            // Loads the stored version before the save overwrites it, so the old geo-blocking
            // folder and story links can still be read.
            AdminVideoEntity oldVideo = AdminFactoryHelper.AdminVideoF.Get(adminEntity.NetsportId, adminEntity.Language);

            // Get associated Story for notification (if any)
            if (oldVideo.Stories != null && oldVideo.Stories.Count > 0)
            {
                // Each linked story element is reloaded in notification form using its own id and
                // language.
                foreach (AdminStoryElement storyElement in oldVideo.Stories)
                {
                    videoStories.Add(AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(storyElement.NetsportId, storyElement.Language));
                }
            }
            // Item1 is the folder as it was before the save. Item2 is the list of sitemap stories,
            // read from the stored video by id; AfterSaveAdminEntity later removes entries from it
            // as it matches them.
            return new Tuple<string, List<AdminStoryEntity>>(oldVideo.GeoBlockingFolder, AdminFactoryHelper.AdminVideoF.GetVideoStoriesForSiteMap(adminEntity.NetsportId));
        }

        // Invoked after saving an entity
        protected override void AfterSaveAdminEntity(AdminVideoEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            // With a null entity nothing is done, and before is not even cast.
            if (adminEntity != null)
            {
                // Item2 is changed while the loop below runs: each matched story is removed from
                // it, so the stories that remain afterwards are those whose sitemap entry must be
                // deleted.
                var oldData = (Tuple<string, List<AdminStoryEntity>>)before;
                var oldGeoFolder = oldData.Item1;
                var oldVideoStories = oldData.Item2;

                //Handle stories notifications and sitemaps
                foreach (var story in adminEntity.Stories)
                {
                    // Only published stories get a notification and a sitemap refresh. An
                    // unpublished story is never removed from oldVideoStories, so its sitemap
                    // entry is deleted below. Example: the old stories are A and B, and after the
                    // save A is published and B is not; A is refreshed and B's sitemap entry is
                    // removed.
                    if (story.IsPublished)
                    {
                        // Matches on NetsportId alone, so a story already in the old list keeps
                        // its sitemap history whatever its language. A newly linked story finds no
                        // match and gets null here.
                        AdminStoryEntity oldStory = oldVideoStories.FirstOrDefault(os => os.NetsportId == story.NetsportId);

                        // Priorities are carried over from the old story when it had some; for a
                        // newly linked story they stay null.
                        AdminEntityPriority[] priorities = null;
                        if (oldStory != null && oldStory.Priorities != null)
                        {
                            priorities = oldStory.Priorities;
                        }
                        // The story is reloaded after the save so the notification and sitemap see
                        // its current state rather than the one held in the edited entity.
                        var storyv = AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(story.NetsportId, story.Language);
                        AdminProcessHelper.AdminNotificationP.SaveNotificationStory(storyv);
                        // The old story's LastEditorialUpdate is passed only when an old version
                        // was matched; a new story passes null. Afterwards the matched story is
                        // taken out of oldVideoStories; when oldStory is null, List.Remove simply
                        // returns false.
                        AdminProcessHelper.AdminSitemapP.SaveSitemapStory(storyv, adminEntity, addedAssociations, removedAssociations, priorities, oldStory != null ? (DateTime?)oldStory.LastEditorialUpdate : null, null);

                        // Remove associated story from collection
                        oldVideoStories.Remove(oldStory);
                    }
                }

                ///////////////////////////////////////////////////////////////////////
                // Delete sitemap of stories that or no longer associated to the video
                ///////////////////////////////////////////////////////////////////////
                if (oldVideoStories != null && oldVideoStories.Count > 0)
                {
                    // Every story still left in the list was either unlinked from the video or is
                    // no longer published.
                    foreach (var story in oldVideoStories)
                    {
                        // The sitemap key is taken from the story's own language and from its
                        // AssociatedEntity id, not from the video being saved.
                        AdminProcessHelper.AdminSitemapP.RemoveSitemapStory(story.Language, story.AssociatedEntity.NetsportId, story);
                    }
                }

                //Check status to handle encoding process
                if (adminEntity.OriginalStatus != null && adminEntity.OriginalStatus == VideoStatus.New)
                {
                    // Encoding is requested only when the video's OriginalStatus was New. It
                    // happens after the save, so the encoding request sees the stored video.
                    AdminProcessHelper.AdminVideoEncodingP.AskEncodingProcess(adminEntity, user);
                }

                // If geo-block folder changed, request Akamai
                if (!string.IsNullOrEmpty(oldGeoFolder) && !oldGeoFolder.Equals(adminEntity.GeoBlockingFolder) && adminEntity.Formats != null)
                {
                    // The move runs only when an old folder existed and differs from the new one,
                    // compared with case-sensitive string Equals. Example: an old folder "fr" and
                    // a new null or "FR" both trigger moves, while an unchanged "fr" does not.
                    foreach (AdminVideoFormat videoFormat in adminEntity.Formats)
                    {
                        // The encoding profile is found by matching FormatId in the configured
                        // profiles; a format with no profile is skipped.
                        EncodingProfile profile = AdminVideoEncodingConfigurationHelper.Instance.EncodingProfiles.FirstOrDefault(ep => ep.FormatId == videoFormat.FormatId);
                        // Only formats whose profile extension is exactly "mp4" are moved. Any
                        // other extension leaves its file where it is.
                        if (profile != null && profile.Extension == "mp4")
                        {
                            // Each matching format's URL is moved away from the old folder, one
                            // FTP call per format.
                            AkamaiFTPClient.MoveFile(oldGeoFolder, videoFormat.Url);
                        }
                    }
                }
            }
        }


        // Invoked before the deletion of an entity
        protected override object BeforeDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user)
        {
            // The sitemap stories are read while the video still exists, so AfterDeleteAdminEntity
            // can clean up after the video is gone.
            return AdminFactoryHelper.AdminVideoF.GetVideoStoriesForSiteMap(netsportId);
        }

        // Invoked after the deletion of an entity
        protected override void AfterDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user, object before)
        {
            // Remove sitemaps
            foreach (var story in (List<AdminStoryEntity>)before)
            {
                // Unlike the save path, removal uses the deleted video's id and the language of
                // the delete call for every story.
                AdminProcessHelper.AdminSitemapP.RemoveSitemapStory(language, netsportId, story);
            }
        }

        /// <summary>
        /// Return main parent of the video news, format or sport ...
        /// </summary>
        public IAdminReference GetParent(int videoNetsportId, AdminLanguage language)
        {
            // Arguments are logged before any work, so failed calls can still be traced with their
            // inputs.
            Log.Info("AdminVideoProcess.GetParent(int videoNetsportId {0}, AdminLanguage language {1})", videoNetsportId, language);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            IAdminReference returnResult = null;
            // The try/catch/finally shape is repeated by the wrappers below: errors are logged
            // with the exception and rethrown, and the elapsed time is logged whether the call
            // succeeds or fails.
            try
            {
                returnResult = AdminFactoryHelper.AdminVideoF.GetParent(videoNetsportId, language);
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetParent", ex);
                // A bare throw keeps the original stack trace, so callers see the factory's
                // exception unchanged.
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetParent - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        /// <summary>
        /// Retrieve the log for an array of video
        /// </summary>
        public VideoLogEntry[] GetVideoLog(int[] videoNetsportIds)
        {
            // The id array is turned into a string with StringUtil.ArrayToString so the ids appear
            // in the log entry.
            Log.Info("AdminVideoProcess.GetVideoLog(int[] videoNetsportIds {0})", StringUtil.ArrayToString(videoNetsportIds));

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            VideoLogEntry[] returnResult = null;
            try
            {
                // Pure read with no transaction; the factory decides what to return for an empty
                // array.
                returnResult = AdminFactoryHelper.AdminVideoF.GetVideoLog(videoNetsportIds);
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetVideoLog", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetVideoLog - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        /// <summary>
        /// Insert an entry into video log table
        /// </summary>
        public bool InsertIntoVideoLog(VideoLogEntry videoLogEntry)
        {
            Log.Info("AdminVideoProcess.InsertIntoVideoLog(VideoLogEntry videoLogEntry {0})", videoLogEntry);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            bool returnResult = false;
            // Write methods wrap the factory call in a TransactionScope with RequiresNew. The
            // write commits on its own even if the caller is already inside a transaction, and a
            // caller's rollback does not undo it.
            try
            {
                //open new transaction
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    returnResult = AdminFactoryHelper.AdminVideoF.InsertIntoVideoLog(videoLogEntry);
                    // Complete must follow a successful factory call. If the factory throws,
                    // Complete is never reached and disposing the scope rolls the write back.
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.InsertIntoVideoLog", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.InsertIntoVideoLog - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        /// <summary>
        /// Update video status
        /// </summary>
        public bool UpdateVideoStatus(int videoId, VideoStatus status, AdminUserListable user)
        {
            Log.Info("AdminVideoProcess.UpdateVideoStatus(int videoId {0}, VideoStatus status {1}, AdminUserListable user {2})", videoId, status, user);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            bool returnResult = false;
            try
            {
                //open new transaction
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // The new status is committed in its own transaction, separate from any save
                    // the caller may be running.
                    returnResult = AdminFactoryHelper.AdminVideoF.UpdateVideoStatus(videoId, status, user);
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.UpdateVideoStatus", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.UpdateVideoStatus - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        /// <summary>
        /// Save Video Format
        /// </summary>
        public bool SaveVideoFormat(int videoId, int formatId, string path, AdminUserListable user)
        {
            Log.Info("AdminVideoProcess.SaveVideoFormat(int videoId {0}, int formatId {1}, string path {2}, AdminUserListable user {3})", videoId, formatId, path, user);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            bool returnResult = false;
            try
            {
                //open new transaction
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // This overload stores only the path for the video and format pair; the longer
                    // overload below also stores size, duration and checksum.
                    returnResult = AdminFactoryHelper.AdminVideoF.SaveVideoFormat(videoId, formatId, path);
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.SaveVideoFormat", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.SaveVideoFormat - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }


        /// <summary>
        /// Save Video Format
        /// </summary>
        public bool SaveVideoFormat(int videoId, int formatId, string path, long videoSize, long videoDuration, string videoMd5Checksum, AdminUserListable user)
        {
            Log.Info("AdminVideoProcess.SaveVideoFormat(int videoId {0}, int formatId {1}, string path {2}, videoFileSize = {3}, videoDuration = {4}, videoMd5Checksum = {5}, AdminUserListable user {6})", videoId, formatId, path, videoSize, videoDuration, videoMd5Checksum, user);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            bool returnResult = false;
            try
            {
                //open new transaction
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // Size, duration and the MD5 checksum are passed through unchanged in the same
                    // single transaction as the path.
                    returnResult = AdminFactoryHelper.AdminVideoF.SaveVideoFormat(videoId, formatId, path,videoSize,videoDuration, videoMd5Checksum);
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.SaveVideoFormat", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.SaveVideoFormat - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        /// <summary>
        /// Publish a video
        /// </summary>
        public bool PublishVideo(int videoId, AdminUserListable user)
        {
            Log.Info("AdminVideoProcess.PublishVideo(int videoId {0}, AdminUserListable user {1})", videoId, user);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            bool returnResult = false;
            try
            {
                //open new transaction
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // Only the video's own publication is inside the transaction. It commits
                    // before the stories are published, so a failure while publishing a story
                    // leaves the video published, and the exception still reaches the caller.
                    returnResult = AdminFactoryHelper.AdminVideoF.PublishVideo(videoId, user);
                    ts.Complete();
                }

                // Retrieve stories associated to the video
                ObservableCollection<AdminStoryElement> storiesToPublish = AdminFactoryHelper.AdminVideoF.GetVideoStories(videoId);

                if (storiesToPublish != null && storiesToPublish.Count > 0)
                {
                    // Loop on stories associated to the video
                    foreach (AdminStoryElement story in storiesToPublish)
                    {
                        // Only stories in the fr_UN language are published to the "dou" partner;
                        // stories in other languages are left untouched.
                        if (story.Language == AdminLanguage.fr_UN) // Only FR version for Universal
                        {
                            // Create priority info for DOU
                            List<AdminEntityPriority> newsPriorities = new List<AdminEntityPriority>();
                            // The priority makes the story visible from now until one hundred
                            // years later, with Minor page priority and order 1. The two
                            // DateTime.Now calls are made separately, so the start and end times
                            // may differ by a few ticks beyond 100 years.
                            AdminEntityPriority touPriority = new AdminEntityPriority(0)
                            {
                                AdminPartner = AdminProcessHelper.AdminPublicationP.GetAdminPartner("dou"),
                                PagePriority = AdminPagePriority.Minor,
                                VisibilityEndDate = DateTime.Now.AddYears(100),
                                VisibilityStartDate = DateTime.Now,
                                Order = 1
                            };

                            // The list holds this single priority; no other partner is added here.
                            newsPriorities.Add(touPriority);

                            // Prepare publication story information
                            AdminPublicationWizardStoryInfos wizardStoriesToPublish = new AdminPublicationWizardStoryInfos(story.NetsportId, story.Language, newsPriorities, null);

                            // Publish the story for DOU
                            AdminProcessHelper.AdminPublicationP.Publish(new AdminPublicationWizardStoryInfos[] { wizardStoriesToPublish }, user);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error logged here may come from the video publication or from any one story,
                // because both are inside the same try block.
                Log.Error("AdminVideoProcess.PublishVideo", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.PublishVideo - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        /// <summary>
        /// Return videos with given status
        /// </summary>
        public AdminEntityLocalized[] FindVideosWithStatus(VideoStatus? status)
        {
            Log.Info("AdminVideoProcess.FindVideosWithStatus(VideoStatus? status {0})", status);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            AdminEntityLocalized[] returnResult = null;
            try
            {
                // The nullable status is passed as is; how a null status is handled is up to the
                // factory.
                returnResult = AdminFactoryHelper.AdminVideoF.FindVideosWithStatus(status);
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.FindVideosWithStatus", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.FindVideosWithStatus - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        /// <summary>
        /// Retrieve formats associated to the video
        /// </summary>
        public ObservableCollection<AdminVideoFormat> GetVideoFormats(int videoId)
        {
            Log.Info("AdminVideoProcess.GetVideoFormats(int videoId {0})", videoId);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            ObservableCollection<AdminVideoFormat> returnResult = null;
            try
            {
                // Returns the factory's collection directly, with no copy made here.
                returnResult = AdminFactoryHelper.AdminVideoF.GetVideoFormats(videoId);
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetVideoFormats", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetVideoFormats - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        public AdminVodGroupEntity GetVodGroupEntityFromVideoId(int videoId)
        {
            // The parent is always looked up in French, whatever language the caller works in. Its
            // NetsportId is then used as a VOD group id.
            IAdminReference adminReferenceVideo = AdminFactoryHelper.AdminVideoF.GetParent(videoId, AdminLanguage.French);
            // A missing parent becomes a plain Exception with a message naming the factory call,
            // instead of a null result.
            if (adminReferenceVideo == null)
                throw new Exception("AdminFactoryHelper.AdminVideoF.GetParent return null");
            // The VOD group is also loaded in French; it may be null, which
            // GetVideoEntityFromVideoId checks.
            return AdminFactoryHelper.AdminVodGroupF.Get(adminReferenceVideo.NetsportId, AdminLanguage.French);
        }
        
        public AdminVideoEntity GetVideoEntityFromVideoId(int videoId)
        {
            // Two chained lookups: video to parent, then parent to VOD group. Either one can
            // throw.
            AdminVodGroupEntity adminVodGroupEntity = GetVodGroupEntityFromVideoId(videoId);
            if (adminVodGroupEntity == null)
                throw new Exception("AdminFactoryHelper.AdminVodGroupF.Get return null");
            else
                return adminVodGroupEntity.Videos.Single((AdminVideoEntity v) => v.NetsportId == videoId);
        }

        internal string GetVideoThumbnail(AdminVideoEntity videoEntity, int pictureFormatId)
        {
            // Single requires exactly one story in the video's own language; none or several throw
            // InvalidOperationException.
            var story = videoEntity.Stories.Single(s => s.Language == videoEntity.Language);
            // A story without a picture gives a null path rather than an error.
            if (story.Picture != null)
            {
                // The picture is always loaded in French, whatever the video's language.
                var picture = AdminFactoryHelper.AdminPictureF.Get(story.Picture.NetsportId, AdminLanguage.French);
                // The requested picture format must exist exactly once on the picture, or Single
                // throws.
                var format = picture.Formats.Single(f => f.FormatId == pictureFormatId);
                // The returned path is built from the picture's original file path and the
                // selected format.
                return AdminPictureFormat.GetPictureFormatPath(picture.OriginalFilePath, format);
            }
            return null;
        }
        internal string GetVideoThumbnail(AdminLiveVideo videoEntity, int pictureFormatId)
        {
            // Same lookup as the AdminVideoEntity overload, applied to a live video: exactly one
            // story in the video's language.
            var story = videoEntity.Stories.Single(s => s.Language == videoEntity.Language);
            if (story.Picture != null)
            {
                // Like the other overload, the picture is read in French and a single matching
                // format is required.
                var picture = AdminFactoryHelper.AdminPictureF.Get(story.Picture.NetsportId, AdminLanguage.French);
                var format = picture.Formats.Single(f => f.FormatId == pictureFormatId);
                return AdminPictureFormat.GetPictureFormatPath(picture.OriginalFilePath, format);
            }
            return null;
        }

        public AdminVideoPlaylist GetVideoPlaylist(int videoId)
        {
            Log.Info("AdminVideoProcess.GetVideoPlaylist(int videoId {0})", videoId);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            AdminVideoPlaylist returnResult = null;
            try
            {
                // A read with no transaction; the playlist is returned as the factory builds it.
                returnResult = AdminFactoryHelper.AdminVideoF.GetVideoPlaylist(videoId);
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetVideoPlaylist", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetVideoPlaylist - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        public bool SaveVideoPlaylist(AdminVideoPlaylist playlist)
        {
            // The log line reads the item count, so a null playlist or item list throws here
            // before the stopwatch starts.
            Log.Info("AdminVideoProcess.SaveVideoPlaylist : videoId {0}, PlaylistCount {1})", playlist.VideoId, playlist.PlaylistItems.Count);

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Items are reordered on the caller's object before saving, so the stored order is the
            // rearranged one. This call sits outside the try, so an exception here gets neither
            // the error log nor the timing log.
            playlist.RearrangeItemsOrder();

            // Prepare Method return
            bool returnResult = false;
            try
            {
                //open new transaction
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // The playlist is saved in its own new transaction and committed only when the
                    // factory returns.
                    returnResult = AdminFactoryHelper.AdminVideoF.SaveVideoPlaylist(playlist);
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.SaveVideoPlaylist", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.SaveVideoPlaylist - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        public ObservableCollection<AdminAvidVideo> GetAvidVideos()
        {
            Log.Info("AdminVideoProcess.GetAvidVideos()");

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            ObservableCollection<AdminAvidVideo> returnResult = null;
            try
            {
                // Reads the video list from the Avid factory.
                returnResult = AdminFactoryHelper.AdminAvidF.GetVideos();
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetAvidVideos", ex);
                // Unlike most wrappers here, the error is wrapped in an ApplicationException with
                // a fixed message, keeping the original as InnerException.
                throw new ApplicationException("Unable to Get INTERPLAY (Avid) Videos", ex);
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetAvidVideos - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        public ObservableCollection<string> GetMediaflowVideos()
        {
            Log.Info("AdminVideoProcess.GetMediaflowVideos()");

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            ObservableCollection<string> returnResult = null;
            try
            {
                // Mediaflow names come from the same Avid factory, as plain strings.
                returnResult = AdminFactoryHelper.AdminAvidF.GetMediaflowVideos();
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetMediaflowVideos", ex);
                // The failure is wrapped in an ApplicationException, so callers catch that type
                // rather than the underlying error.
                throw new ApplicationException("Unable to Get Mediaflow (FTP) Videos", ex);
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetMediaflowVideos - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        public ListElement<string>[] GetDistribSlotsList()
        {
            Log.Info("AdminVideoProcess.GetDistribSlotsList()");

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            ListElement<string>[] returnResult = null;
            try
            {
                // The list is read from the shared DistribSlotsListCache instance through
                // SingletonHelper, with no factory call made here.
                returnResult = SingletonHelper<DistribSlotsListCache>.Instance.Value;
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetDistribSlotsList", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetDistribSlotsList - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        public ListElement<string>[] GetEncoderList()
        {
            Log.Info("AdminVideoProcess.GetEncoderList()");

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            ListElement<string>[] returnResult = null;
            try
            {
                // The encoder list comes from the shared EncoderListCache instance rather than
                // from a factory.
                returnResult = SingletonHelper<EncoderListCache>.Instance.Value;
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetEncoderList", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetEncoderList - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        public ListElement<string>[] GetMediaLoopList()
        {
            Log.Info("AdminVideoProcess.GetMediaLoopList()");

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            ListElement<string>[] returnResult = null;
            try
            {
                // The media loop list is read from the shared MediaLoopListCache instance.
                returnResult = SingletonHelper<MediaLoopListCache>.Instance.Value;
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetMediaLoopList", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetMediaLoopList - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        public ListElement<int>[] GetVideoFormatList()
        {
            Log.Info("AdminVideoProcess.GetVideoFormatList()");

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            ListElement<int>[] returnResult = null;
            try
            {
                // Unlike the other lists, the video format list is read from the factory on every
                // call, not from a singleton cache.
                returnResult = AdminFactoryHelper.AdminVideoF.GetVideoFormatList();
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetVideoFormatList", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetVideoFormatList - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }

        public Dictionary<string, List<TtlStoryTemplate>> GetTtlStoryTemplates()
        {
            Log.Info("AdminVideoProcess.GetTtlStoryTemplates()");

            // Measure Start Time
            Stopwatch sw = Stopwatch.StartNew();

            // Prepare Method return
            Dictionary<string, List<TtlStoryTemplate>> returnResult = null;
            try
            {
                // The templates come from the shared TtlTemplateConfigCache instance as a
                // dictionary of template lists keyed by string.
                returnResult = SingletonHelper<TtlTemplateConfigCache>.Instance.Value;
            }
            catch (Exception ex)
            {
                Log.Error("AdminVideoProcess.GetTtlStoryTemplates", ex);
                throw;
            }
            finally
            {
                // Measure End Time
                sw.Stop();

                // Trace log of duration
                Log.Info("AdminVideoProcess.GetTtlStoryTemplates - TimeTaken {0}", sw.Elapsed);
            }

            return returnResult;
        }
    }
}
