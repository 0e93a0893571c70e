/*
 * Admin process for VOD groups that keeps packshots, encoding requests, story notifications and
 * sitemap entries in step with each save and delete. BeforeSaveAdminEntity copies each video's
 * packshot values into the _packshots field. It also returns an object array holding the
 * previously published stories and the languages flagged for CreateInternationalAvidVideo. The
 * private AfterSaveAdminEntity, reached from both public overloads, unpacks that array by
 * position. Deletion passes a story array between its two hooks in the same way. Because
 * _packshots is a field, the save hooks must run in order on the same instance.
 */
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.process.admin.utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.dranelio.process.admin
{
    public class AdminVodGroupProcess : BaseAdminEntityProcess<AdminVodGroupEntity>
    {
        /// <summary>
        /// If the after-save hook runs without the before-save hook on this instance, this is still
        /// null and the loop over it throws NullReferenceException.
        /// </summary>
        private List<SavePackshot> _packshots { get; set; }

        override protected object BeforeSaveAdminEntity(AdminVodGroupEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            _packshots = new List<SavePackshot>();
            foreach (AdminVideoEntity video in adminEntity.Videos)
            {
                _packshots.Add(new SavePackshot
                {
                    Language = video.Language,
                    PackshotEnd = video.PackshotEnd,
                    PackshotStart = video.PackshotStart
                });
            }

            var oldStories = new List<AdminStoryEntity>();
            var internationalAvidVideosToCreate = new List<AdminLanguage>();
            // For a stored group, the old state comes from the copy loaded through AdminVodGroupF,
            // not from the incoming entity.
            if (adminEntity.NetsportId != -1)
            {
                var oldEntityForDiffAdminFactory = AdminFactoryHelper.AdminVodGroupF.Get(adminEntity.NetsportId, adminEntity.Language);
                foreach (AdminVideoEntity vid in oldEntityForDiffAdminFactory.Videos)
                {
                    if (vid.CreateInternationalAvidVideo.HasValue && vid.CreateInternationalAvidVideo.Value == true)
                    {
                        internationalAvidVideosToCreate.Add(vid.Language);
                    }
                    foreach (AdminStoryElement story in vid.Stories)
                    {
                        // Only published stories are captured, so only they can later be re-saved
                        // with their old priorities or dropped from the sitemap.
                        if (story.IsPublished)
                        {
                            var oldAdminStory = AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(story.NetsportId, story.Language);
                            oldStories.Add(oldAdminStory);
                        }
                    }
                }
            }
            else
            {
                // A new group has no stored copy, so the flags are read from the incoming videos.
                foreach (AdminVideoEntity vid in adminEntity.Videos)
                {
                    if (vid.CreateInternationalAvidVideo.HasValue && vid.CreateInternationalAvidVideo.Value == true)
                    {
                        internationalAvidVideosToCreate.Add(vid.Language);
                    }
                }
            }

            // AfterSaveAdminEntity reads index 0 as the story list and index 1 as the language
            // list, so this order must match.
            return new object[] { oldStories, internationalAvidVideosToCreate };
        }

        override protected void AfterSaveAdminEntity(AdminExternalEntity<AdminVodGroupEntity> adminExternalEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, bool isTranslation, bool isUpdate, AdminUserListable user, object before)
        {
            // Forwards with checkModificationInfo and resetTranslations set to false; both public
            // overloads drop their isUpdate or isTranslation flag and meet in the private method
            // below.
            AfterSaveAdminEntity(adminExternalEntity.Entity, addedAssociations, removedAssociations, modifiedAddInfos, user, false, false, before);
        }

        override protected void AfterSaveAdminEntity(AdminVodGroupEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            AfterSaveAdminEntity(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations, before);
        }

        private void AfterSaveAdminEntity(AdminVodGroupEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, object before)
        {
            if (adminEntity != null)
            {
                foreach (SavePackshot packshot in _packshots)
                {
                    foreach (AdminVideoEntity vid in adminEntity.Videos)
                    {
                        // Restores the captured packshot values onto every video with the same
                        // language; if several captured entries share a language, the last one
                        // wins.
                        if (packshot.Language == vid.Language)
                        {
                            vid.PackshotEnd = packshot.PackshotEnd;
                            vid.PackshotStart = packshot.PackshotStart;
                        }
                    }
                }

                var objects = (object[])before;
                var oldStories = (List<AdminStoryEntity>)objects[0];
                var internationalAvidVideosToCreate = (List<AdminLanguage>)objects[1];

                foreach (AdminVideoEntity vid in adminEntity.Videos)
                {
                    // Only videos whose OriginalStatus is New get CreateInternationalAvidVideo set
                    // again from the languages collected before the save, and only they have
                    // encoding requested.
                    if (vid.OriginalStatus != null && vid.OriginalStatus == VideoStatus.New)
                    {
                        if (internationalAvidVideosToCreate.Contains(vid.Language))
                        {
                            vid.CreateInternationalAvidVideo = true;
                        }
                        AdminProcessHelper.AdminVideoEncodingP.AskEncodingProcess(vid, user);
                    }

                    foreach (AdminStoryElement story in vid.Stories)
                    {
                        if (story.IsPublished)
                        {
                            // Stories are matched by NetsportId and language.
                            var oldStory = oldStories.FirstOrDefault(candidate => candidate.NetsportId == story.NetsportId && candidate.Language == story.Language);

                            // For example, story 10 in French, published both before and now, is
                            // found here and re-saved with its old priorities and last editorial
                            // update, then taken out of oldStories. A story published only now
                            // finds no match and is saved with null priorities and a null date.
                            AdminEntityPriority[] priorities = null;
                            if (oldStory != null && oldStory.Priorities != null)
                            {
                                priorities = oldStory.Priorities;
                            }

                            var newStory = AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(story.NetsportId, story.Language);

                            //notify story save
                            AdminProcessHelper.AdminNotificationP.SaveNotificationStory(newStory);
                            AdminProcessHelper.AdminSitemapP.SaveSitemapStory(newStory, vid, addedAssociations, removedAssociations, priorities, oldStory != null ? oldStory.LastEditorialUpdate : (DateTime?)null, null);
                            oldStories.Remove(oldStory);
                        }
                    }
                }
                // The entries left over were published before but are not published now, and each
                // is removed from the sitemap under its own language. The cast requires each entry
                // to be an AdminStorySearchable.
                if (oldStories != null && oldStories.Count > 0)
                {
                    foreach (AdminStoryEntity oldStory in oldStories)
                    {
                        AdminProcessHelper.AdminSitemapP.RemoveSitemapStory(oldStory.Language, ((AdminStorySearchable)oldStory).AssociatedEntity.NetsportId, oldStory);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the save path, this collects every story of every stored video, published or not,
        /// and skips any the factory does not return.
        /// </summary>
        override protected object BeforeDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user)
        {
            var oldStories = new List<AdminStoryEntity>();

            AdminVodGroupEntity oldEntityForDiffAdminFactory = AdminFactoryHelper.AdminVodGroupF.Get(netsportId, language);
            if (oldEntityForDiffAdminFactory.Videos != null && oldEntityForDiffAdminFactory.Videos.Count > 0)
            {
                foreach (AdminVideoEntity vid in oldEntityForDiffAdminFactory.Videos)
                {
                    if (vid.Stories != null && vid.Stories.Count > 0)
                    {
                        foreach (AdminStoryElement story in vid.Stories)
                        {
                            AdminStoryEntity oldAdminStory = AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(story.NetsportId, story.Language);
                            if (oldAdminStory != null)
                            {
                                oldStories.Add(oldAdminStory);
                            }
                        }
                    }
                }
            }

            return oldStories.ToArray();
        }

        override protected void AfterDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user, object before)
        {
            // Entries are removed under the language passed to the delete, not each story's own
            // language as in the save path.
            var oldStories = (AdminStoryEntity[])before;
            if (oldStories != null && oldStories.Length > 0)
            {
                foreach (AdminStoryEntity oldStory in oldStories)
                {
                    AdminProcessHelper.AdminSitemapP.RemoveSitemapStory(language, ((AdminStorySearchable)oldStory).AssociatedEntity.NetsportId, oldStory);
                }
            }
        }
    }

    /// <summary>
    /// Holds one video's language and packshot values between the before-save and after-save hooks.
    /// </summary>
    internal class SavePackshot
    {
        public AdminLanguage Language { get; set; }
        public string PackshotStart { get; set; }
        public string PackshotEnd { get; set; }
    }
}
