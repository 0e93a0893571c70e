/*
 * Handles story publication: partner lookup from a per-language configuration cache, reading and
 * saving page priorities, publishing and unpublishing stories, and choosing publication templates
 * from configuration. Save, Publish and UnPublish share one sequence: a Before helper reads the
 * affected stories, the factory writes run inside a new TransactionScope that commits only if
 * every write succeeds, and an After helper then updates sitemaps or notifications outside that
 * transaction using the earlier read. Template selection first turns a story's associations into
 * filter elements, then widens the filters step by step, resetting keys to -1, until some
 * configured template matches. Many methods share a wrapper: a Stopwatch, a try/catch that logs
 * and rethrows, and an elapsed-time log in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Transactions;

using com.dranelio.factory.admin;
using com.dranelio.logging;
using com.dranelio.business.admin;

using com.dranelio.process.admin.utils;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;
using com.dranelio.process.admin.utils.config;

namespace com.dranelio.process.admin
{
    /// <summary>
    /// AdminPublicationProcess provides Publication Tool with features to publish and unpublish
    /// Stories into Wwe or Ouc dranelio desinated pages.
    /// </summary>
    public class AdminPublicationProcess
    {
        /// <summary>
        /// Used by PublishStory to pick the picture format from AdminPictureFactory.PictureFormats.
        /// First throws InvalidOperationException when no format has this FormatId, and that
        /// happens before the retry loop, so the exception leaves PublishStory.
        /// </summary>
        internal const int DEFAULT_PUBLICATION_FORMAT_ID = 51;

        /// <summary>
        /// Returns the configured partners for a language, data type and category. It returns null
        /// when the language is absent from the cache, or when a single category has no entry. For
        /// All with a known language it returns an array, which may be empty.
        /// </summary>
        public AdminPublicationPartner[] GetAvailablePartners(AdminLanguage language, AdminDataType dataType, AdminPublicationPartnerCategory category)
        {
            Log.Info("AdminPublicationProcess.GetAvailablePartners(AdminLanguage language {0}, AdminDataType dataType {1}, AdminPublicationCategory category {2})", language, dataType, category);
            var stopWatch = Stopwatch.StartNew();
            AdminPublicationPartner[] availablePartners = null;

            try
            {
                // The cache value maps a language to a dictionary keyed by PartnerCacheKey, which
                // combines data type and category, and whose values are partner arrays.
                var partnerCache = ((PartnerConfigCache)SingletonHelper<PartnerConfigCache>.Instance).Value;

                Dictionary<PartnerCacheKey, AdminPublicationPartner[]> partnerDictByPartnerCacheKey = null;
                // An unknown language skips both branches, so availablePartners stays null.
                if (partnerCache.TryGetValue(language, out partnerDictByPartnerCacheKey))
                {
                    // All is not itself a cache key here; it is answered by merging the arrays of
                    // every other category.
                    if (category == AdminPublicationPartnerCategory.All)
                    {
                        // Categories are visited in the order Enum.GetValues yields them, so the
                        // merged array follows that order.
                        var partnerCacheKeyCategories = Enum.GetValues(typeof(AdminPublicationPartnerCategory));
                        AdminPublicationPartner[] partners = null;
                        List<AdminPublicationPartner> list = new List<AdminPublicationPartner>();
                        foreach (var partnerCacheKeyCategory in partnerCacheKeyCategories)
                        {
                            // Skipping All keeps the loop from looking up a key that this branch
                            // never reads.
                            if ((AdminPublicationPartnerCategory)partnerCacheKeyCategory != AdminPublicationPartnerCategory.All)
                            {
                                var cacheKey = new PartnerCacheKey(dataType, (AdminPublicationPartnerCategory)partnerCacheKeyCategory);
                                // TryGetValue overwrites partners on every call, setting it to
                                // null on a miss, so a value from an earlier category cannot carry
                                // over.
                                partnerDictByPartnerCacheKey.TryGetValue(cacheKey, out partners);
                                if (partners != null) list.AddRange(partners);
                            }
                        }
                        // Example: Story partners under two categories with 2 and 3 entries give
                        // one array of 5; if no category matches, the array is empty.
                        availablePartners = list.ToArray();
                    }
                    else
                    {
                        var cacheKey = new PartnerCacheKey(dataType, category);
                        // A missing key leaves availablePartners null, unlike the All branch.
                        partnerDictByPartnerCacheKey.TryGetValue(cacheKey, out availablePartners);
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.GetAvailablePartners", exception);
                // A bare throw keeps the original stack trace after the error is logged.
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.GetAvailablePartners - TimeTaken {0}", stopWatch.Elapsed);
            }

            return availablePartners;
        }

        /// <summary>
        /// Builds the page display block for a partner, language and priority, then attaches its
        /// priority list. maxCount and referenceTime go unchanged to the factory.
        /// </summary>
        public AdminPublicationBlock GetAdminPublicationPriorities(AdminPartner partnerCode, AdminLanguage language, AdminPagePriority priority, AdminDataType typeToRecover, IAdminReference filter, DateTime referenceTime, int maxCount, bool isLatestNews = false)
        {
            Log.Info("AdminPublicationProcess.GetAdminPublicationPriorities(BaseAdminPartner partnerCode {0}, AdminLanguage language {1}, AdminPagePriority priority {2}, AdminDataType typeToRecover {3}, IAdminReference filter {4}, DateTime referenceTime {5}, int maxCount {6})", partnerCode, language, priority, typeToRecover, filter, referenceTime, maxCount);
            var stopWatch = Stopwatch.StartNew();
            AdminPublicationBlock adminPublicationDisplay = null;

            try
            {
                // The block is fetched first and its AdminPublicationPriorities property is then
                // filled in, so the factory must return a block for the assignment to succeed.
                adminPublicationDisplay = AdminFactoryHelper.AdminPublicationF.GetHomePublicationDisplay(language, partnerCode, priority);
                // Both branches pass true for the same positional argument. Only the latest-news
                // path passes the extra isLatestNews argument; otherwise the overload without it
                // is used.
                if (!isLatestNews)
                    adminPublicationDisplay.AdminPublicationPriorities = AdminFactoryHelper.AdminPublicationF.GetAdminPublicationPriorities(partnerCode, language, priority, typeToRecover, filter, referenceTime, maxCount, true);
                else
                    adminPublicationDisplay.AdminPublicationPriorities = AdminFactoryHelper.AdminPublicationF.GetAdminPublicationPriorities(partnerCode, language, priority, typeToRecover, filter, referenceTime, maxCount, true, isLatestNews);
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.GetAdminPublicationPriorities", exception);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.GetAdminPublicationPriorities - TimeTaken {0}", stopWatch.Elapsed);
            }

            return adminPublicationDisplay;
        }

        /// <summary>
        /// Thin logged wrapper. The private GetPublicationTemplates uses it to find which partners
        /// and page priorities a story already has.
        /// </summary>
        public AdminPublicationPriority[] GetEntityAdminPublicationPriorities(AdminLanguage language, int netsportId, AdminDataType dataType)
        {
            Log.Info("AdminPublicationProcess.GetEntityAdminPublicationPriorities(AdminLanguage language {0}, int netsportId {1}, AdminDataType dataType {2})", language, netsportId, dataType);
            var stopWatch = Stopwatch.StartNew();
            AdminPublicationPriority[] priorities = null;

            try
            {
                priorities = AdminFactoryHelper.AdminPublicationF.GetEntityAdminPublicationPriorities(language, netsportId, dataType);
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.GetEntityAdminPublicationPriorities", exception);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.GetEntityAdminPublicationPriorities - TimeTaken {0}", stopWatch.Elapsed);
            }

            return priorities;
        }

        /// <summary>
        /// Saves priority changes and the home block layout in one transaction, then refreshes the
        /// sitemap entries of every story touched.
        /// </summary>
        public void SaveAdminPublicationPriorites(List<AdminPublicationPriorityModification> priorityModifications, AdminLanguage language, AdminUserListable user, AdminPublicationBlockShort[] adminPublicationBlockShorts)
        {
            Log.Info("AdminPublicationProcess.SaveAdminPublicationPriorites(IEnumerable<AdminPublicationPriorityModification> priorityModifications {0}, AdminLanguage language {1}, AdminUserListable user {2}, AdminPublicationBlockShort[] AdminPublicationBlockShorts {3})", StringUtil.ArrayToString(priorityModifications), language, user, adminPublicationBlockShorts);
            var stopWatch = Stopwatch.StartNew();

            try
            {
                // The stories are read before any write, so the After step gets their state from
                // before this save. Each distinct story id is read once.
                var before = BeforeSaveAdminPublicationPriorites(priorityModifications, language);
                // RequiresNew opens a transaction of its own instead of joining one the caller may
                // have, so these writes commit or roll back independently of the caller.
                using (var tr = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // Order dates are set on the incoming modifications inside the transaction,
                    // before they are copied into localized modifications below.
                    AdminFactoryHelper.AdminPublicationF.SetOrderDates(priorityModifications, language);
                    List<AdminPublicationPriorityLocalizedModification> adminPublicationPriorityModifications = new List<AdminPublicationPriorityLocalizedModification>();

                    foreach (var modification in priorityModifications)
                    {
                        // Each modification keeps its type and priority and is tagged with the
                        // single language of this call.
                        adminPublicationPriorityModifications.Add(new AdminPublicationPriorityLocalizedModification(modification.Type, modification.PublicationPriority, language));
                    }

                    AdminFactoryHelper.AdminPublicationF.SaveAdminPublicationPriorites(adminPublicationPriorityModifications, user);
                    AdminFactoryHelper.AdminPublicationF.SaveHomePublicationDisplay(adminPublicationBlockShorts);
                    // Without Complete, disposing the scope rolls back both saves. An exception
                    // from either save skips this line, so neither is kept.
                    tr.Complete();
                }
                // Runs only after a commit. If the sitemap update throws, the error is logged and
                // rethrown even though the saved data stays committed.
                AfterSaveAdminPublicationPriorites(priorityModifications, language, before);
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.SaveAdminPublicationPriorites", exception);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.SaveAdminPublicationPriorites - TimeTaken {0}", stopWatch.Elapsed);
            }
        }
        /// <summary>
        /// Publish the specified stories.
        /// If the story is locked by another user, this method returns the locking informations instead
        /// of publishing.
        /// </summary>
        /// <param name="storyPublicationInfos"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public Dictionary<IAdminLocalized, AdminLock> Publish(AdminPublicationWizardStoryInfos[] storyPublicationInfos, AdminUserListable user)
        {
            // Check every story's lock first.
            Log.Info("AdminPublicationProcess.Publish(StoryPublicationInfo[] storyPublicationInfos {0}, AdminUserListable user {1})", StringUtil.ArrayToString(storyPublicationInfos), user);
            var stopWatch = Stopwatch.StartNew();

            var returns = new Dictionary<IAdminLocalized, AdminLock>();
            try
            {
                // A single story locked by someone else blocks the whole batch, not just that
                // story.
                foreach (var storyPublicationInfo in storyPublicationInfos)
                {
                    var currentLock = AdminFactoryHelper.AdminEntityF.GetCurrentLock(AdminDataType.Story, storyPublicationInfo.StoryId);
                    // A lock held by the calling user does not block. The lock's user is read only
                    // when the lock is not NotLocked, because && short-circuits.
                    if (currentLock.Type != AdminLockType.NotLocked && currentLock.UserDate.User.NetsportId != user.NetsportId)
                    {
                        // The key carries the story id and language, so the caller learns which
                        // localized story is locked and by whom.
                        returns.Add(new AdminEntityLocalized(AdminDataType.Story, storyPublicationInfo.Language) { NetsportId = storyPublicationInfo.StoryId }, currentLock);
                    }
                }

                // The stories are read even when locks were found; AfterPublish then ignores the
                // result.
                var before = BeforePublish(storyPublicationInfos);

                // Everything is written only when no story was locked.
                if (returns.Count == 0)
                {
                    using (var tr = new TransactionScope(TransactionScopeOption.RequiresNew))
                    {
                        AdminFactoryHelper.AdminPublicationF.Publish(storyPublicationInfos, user);

                        // The partner and pinned-story lookups use the first entry's language
                        // only, so the array needs at least one entry to get here.
                        var language = storyPublicationInfos[0].Language;
                        // default(AdminPublicationPartnerCategory) is the enum member with value
                        // zero.
                        var partners = GetAvailablePartners(language, AdminDataType.Story, default(AdminPublicationPartnerCategory));

                        // FindFixedStory returns priorities of pinned stories in lists that this
                        // publish affects. They are saved again with fresh order dates in the same
                        // transaction.
                        var unpublishedPriorites = AdminFactoryHelper.AdminPublicationF.FindFixedStory(partners, language);

                        // A null or empty result skips the re-save; the transaction still
                        // completes for the publish itself.
                        if (unpublishedPriorites != null && unpublishedPriorites.Any())
                        {
                            AdminFactoryHelper.AdminPublicationF.SetOrderDates(unpublishedPriorites, language);
                            List<AdminPublicationPriorityLocalizedModification> adminPublicationPriorityModifications = new List<AdminPublicationPriorityLocalizedModification>();

                            foreach (var modification in unpublishedPriorites)
                            {
                                // Logged once per affected priority, not once per publish.
                                Log.Info("Publishing new story affects a list with pinned stories");
                                adminPublicationPriorityModifications.Add(new AdminPublicationPriorityLocalizedModification(modification.Type, modification.PublicationPriority, language));
                            }

                            AdminFactoryHelper.AdminPublicationF.SaveAdminPublicationPriorites(adminPublicationPriorityModifications, user);
                        }
                        // Publishing and re-saving pinned priorities commit together or not at
                        // all.
                        tr.Complete();
                    }

                }
                // AfterPublish runs in both cases; it acts only when returns is empty.
                AfterPublish(returns, storyPublicationInfos, before);
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.Publish", exception);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.Publish - TimeTaken {0}", stopWatch.Elapsed);
            }
            // An empty dictionary means the stories were published; a non-empty one lists the
            // blocking locks, and nothing was written.
            return returns;
        }
        /// <summary>
        /// UnPublish a story
        /// </summary>
        /// <param name="storyId">story NetsportId</param>
        /// <param name="language">The language of the story</param>
        /// <param name="user"></param>
        /// <returns></returns>
        public AdminStoryEntity UnPublish(int storyId, AdminLanguage language, AdminUserListable user)
        {
            Log.Info("AdminPublicationProcess.UnPublish(int storyId {0}, AdminLanguage language {1}, AdminUserListable user {2})", storyId, language, user);
            var stopWatch = Stopwatch.StartNew();

            AdminStoryEntity adminStoryEntity = null;

            try
            {
                // The story is read before the unpublish commits, so the sitemap removal can use
                // its earlier state.
                var before = BeforeUnPublish(storyId, language);

                // The unpublish gets its own transaction, as in Publish and Save.
                using (var tr = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminPublicationF.UnPublish(storyId, language, user);
                    tr.Complete();
                }

                // The sitemap is updated only after a commit, and outside the transaction.
                AfterUnPublish(storyId, language, before);

                // The story is read again after the commit, so the returned entity shows its
                // unpublished state.
                adminStoryEntity = AdminFactoryHelper.AdminStoryF.Get(storyId, language);
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.UnPublish", exception);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.UnPublish - TimeTaken {0}", stopWatch.Elapsed);
            }

            return adminStoryEntity;
        }

        /// <param name="storyId"></param>
        /// <param name="language"></param>
        /// <param name="associatedEntity">Mandatory</param>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool PublishStory(int storyId, AdminLanguage language, IAdminEntity associatedEntity, AdminPagePriority forcedPagePriority, int position, AdminUserListable user)
        {
            // Visibility runs from now until the same moment 100 years later, using local time.
            // DateTime.Now is read twice, so the two values may differ by a few ticks.
            return PublishStory(storyId, language, associatedEntity, forcedPagePriority, position, user, DateTime.Now, DateTime.Now.AddYears(100));
        }

        /// <summary>
        /// Publishes a story with a single template-driven default. The template's default priority
        /// and the given position are applied to every partner of the one template that matches. It
        /// returns true only if a publish call returns no locks.
        /// </summary>
        public bool PublishStory(int storyId, AdminLanguage language, IAdminEntity associatedEntity, AdminPagePriority forcedPagePriority, int position, AdminUserListable user, DateTime visibilityStartDate, DateTime visibilityEndDate)
        {
            bool success = false;
            // associatedEntity is dereferenced here for its data type and provider, so it must not
            // be null.
            var templates = AdminProcessHelper.AdminPublicationP.GetPublicationTemplates(storyId, language, associatedEntity.DataType, associatedEntity.DataProvider);
            // No template, or more than one, aborts with an info log and returns false; the choice
            // is never made by guessing.
            if (templates != null && templates.Length == 1)
            {
                var template = templates[0];
                // if no default template priority is defined, CMS pri is chosen
                AdminPagePriority templatedDefaultPagePriority = AdminPagePriority.CMS;
                // The first priority flagged IsDefault wins; later defaults are ignored.
                foreach (var priority in template.Priorities)
                {
                    if (priority.IsDefault)
                    {
                        templatedDefaultPagePriority = priority.Priority;
                        break;
                    }
                }

                List<AdminEntityPriority> adminEntityPriorities = new List<AdminEntityPriority>();
                // Each partner of the template gets the same page priority, position and dates.
                // The template's per-partner default priority and checked flag are not read here.
                foreach (var templatePartner in template.Partners)
                {
                    // The position passed in is applied unchanged to every partner.
                    AdminEntityPriority priority = new AdminEntityPriority(position);
                    priority.AdminPartner = templatePartner.Partner;
                    priority.PagePriority = templatedDefaultPagePriority;
                    priority.VisibilityStartDate = visibilityStartDate;
                    priority.VisibilityEndDate = visibilityEndDate;
                    // The format is looked up again for each partner; when no format has this id,
                    // First throws before any publish attempt.
                    priority.PictureFormat = AdminPictureFactory.PictureFormats.First(pf => pf.FormatId == DEFAULT_PUBLICATION_FORMAT_ID);
                    adminEntityPriorities.Add(priority);
                }

                // A template without partners publishes nothing and returns false without a log
                // entry.
                if (adminEntityPriorities.Count > 0)
                {
                    // A one-element batch, so Publish's all-or-nothing lock rule applies to just
                    // this story.
                    AdminPublicationWizardStoryInfos[] storyPublicationInfo = new AdminPublicationWizardStoryInfos[] { 
                        new AdminPublicationWizardStoryInfos(storyId, language, adminEntityPriorities, associatedEntity) 
                    };

                    // Counts attempts so the error log can name which try failed.
                    int tries = 0;

                    // Up to 3 attempts. Each failure is logged with its attempt number, and there
                    // is no delay between attempts. A refusal because of a lock from another user
                    // returns normally, so it counts as failure and is not retried.
                    while (tries < 3 && !success)
                    {
                        tries++;
                        try
                        {
                            // Goes through the process helper, so each attempt runs the lock
                            // check, its own transaction and the After actions.
                            var locks = AdminProcessHelper.AdminPublicationP.Publish(storyPublicationInfo, user);
                            // null or an empty dictionary both count as success.
                            success = locks == null || locks.Count == 0;
                            if (!success)
                            {
                                com.dranelio.logging.Log.Info(string.Format("PublishStory(storyId {0}, AdminLanguage {1}, IAdminEntity associatedEntity) refused: story locked by another user.", storyId, language));
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is swallowed after logging, so the loop tries again
                            // until three attempts are used.
                            com.dranelio.logging.Log.Error(string.Format("PublishStory(storyId {0}, AdminLanguage {1}, IAdminEntity associatedEntity) failed on try n°{2}.", storyId, language, tries), ex);
                        }
                    }

                    if (!success)
                    {
                        // Also logged when the loop ended early on a lock refusal, even though
                        // fewer than three attempts ran.
                        com.dranelio.logging.Log.Error("Story Publish failed on all 3 trials");
                    }
                }
            }
            else
            {
                com.dranelio.logging.Log.Info(string.Format("PublishStory(storyId {0}, AdminLanguage {1}, IAdminEntity associatedEntity) aborted: unable to determine the one unique publication template.", storyId, language));
            }
            // false covers all of these: no unique template, no partners, a lock refusal, or three
            // failed attempts.
            return success;
        }
        /// <summary>
        /// Uses AdminDataProvider.Wwe as the provider for callers that do not give one.
        /// </summary>
        public AdminPublicationTemplate[] GetPublicationTemplates(int storyNetsportId, AdminLanguage storyLanguage, AdminDataType storyType)
        {
            return GetPublicationTemplates(storyNetsportId, storyLanguage, storyType, AdminDataProvider.Wwe);
        }
        
        /// <summary>
        /// Builds template filters from a stored story's associations and loads its existing
        /// priorities. Of each association type, only the first association is used.
        /// </summary>
        public AdminPublicationTemplate[] GetPublicationTemplates(int storyNetsportId, AdminLanguage storyLanguage, AdminDataType storyType, AdminDataProvider provider)
        {
            Log.Info("AdminPublicationProcess.GetPublicationTemplates(int storyNetsportId {0}, AdminLanguage storyLanguage {1}, AdminDataType storyType {2}, AdminDataProvider provider {3})", storyNetsportId, storyLanguage, storyType, provider);
            var stopWatch = Stopwatch.StartNew();
            AdminPublicationTemplate[] adminPublicationTemplates = null;
            try
            {
                IAdminLocalized storyFamily = null;
                IAdminLocalized storyRecurringEvent = null;
                IAdminLocalized storyEvent = null;

                List<FilterElement> filterElements = new List<FilterElement>();
                // -1 is the key for no association. The fallback search resets keys to this same
                // value, so a missing association and a widened filter match the same template
                // filters.
                string eventNetsportId = (-1).ToString();
                string recurringEventNetsportId = (-1).ToString();
                string sportNetsportId = (-1).ToString();
                string topicNetsportId = (-1).ToString();
                string agencyNetsportId = (-1).ToString();

                // The first Link association becomes storyFamily. It is used only to decide
                // whether the Family priority is shown, and it adds no filter element.
                var storyEvents = AdminProcessHelper.AdminEntityP.GetAdminEntityAssociations(AdminDataType.Story, storyNetsportId, storyLanguage, AdminDataType.Link);
                if (storyEvents != null && storyEvents.Length > 0)
                {
                    storyFamily = storyEvents[0].Entity;
                }

                // The sport id is written as a decimal string, because template filter keys are
                // compared as strings.
                var sports = AdminProcessHelper.AdminEntityP.GetAdminEntityAssociations(AdminDataType.Story, storyNetsportId, storyLanguage, AdminDataType.Sport);
                if (sports != null && sports.Length > 0)
                {
                    sportNetsportId = sports[0].Entity.NetsportId.ToString();
                }

                // if story has an event association, the event is read and used to search for the recurring event
                var events = AdminProcessHelper.AdminEntityP.GetAdminEntityAssociations(AdminDataType.Story, storyNetsportId, storyLanguage, AdminDataType.Event);
                if (events != null && events.Length > 0)
                {
                    storyEvent = events[0].Entity;
                    eventNetsportId = storyEvent.NetsportId.ToString();
                    // The recurring event comes from the event's associations, not the story's, so
                    // a story without an event never gets a recurring event.
                    var recurringEvents = AdminProcessHelper.AdminEntityP.GetAdminEntityAssociations(AdminDataType.Event, storyEvent.NetsportId, storyLanguage, AdminDataType.RecurringEvent);
                    if (recurringEvents != null && recurringEvents.Length > 0)
                    {
                        storyRecurringEvent = recurringEvents[0].Entity;
                        recurringEventNetsportId = storyRecurringEvent.NetsportId.ToString();
                    }
                }

                // Topic and agency follow the same rule: the first association's id, or -1.
                var topics = AdminProcessHelper.AdminEntityP.GetAdminEntityAssociations(AdminDataType.Story, storyNetsportId, storyLanguage, AdminDataType.Topic);
                if (topics != null && topics.Length > 0)
                {
                    topicNetsportId = topics[0].Entity.NetsportId.ToString();
                }

                // Only the first agency is used.
                var agencies = AdminProcessHelper.AdminEntityP.GetAdminEntityAssociations(AdminDataType.Story, storyNetsportId, storyLanguage, AdminDataType.Agency);
                if (agencies != null && agencies.Length > 0)
                {
                    agencyNetsportId = agencies[0].Entity.NetsportId.ToString();
                }

                // Seven filter elements, one per filter type. Provider and language are keyed by
                // their enum names; the others by id or -1. A template matches only if it has an
                // equal entry for every one of them.
                filterElements.Add(new FilterElement(TemplateFilterType.rev) { Key = recurringEventNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.evt) { Key = eventNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.spo) { Key = sportNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.top) { Key = topicNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.pvd) { Key = provider.ToString() });
                filterElements.Add(new FilterElement(TemplateFilterType.wag) { Key = agencyNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.lan) { Key = storyLanguage.ToString() });

                // The real story id is passed on, so partners the story already has are
                // pre-selected in the result.
                return GetPublicationTemplates(storyLanguage, storyType, provider, filterElements, storyNetsportId, storyFamily, storyRecurringEvent, storyEvent);
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.GetPublicationTemplates", exception);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.GetPublicationTemplates - TimeTaken {0}", stopWatch.Elapsed);
            }
        }
        /// <summary>
        /// This function manages the selection of the templates to use for the display of the settings page
        /// of the publication wizard. It allows the search by criteria instead of IAdminReference as parameter.
        /// For more details, look at the private version.
        /// </summary>
        /// <param name="storyLanguage"></param>
        /// <param name="storyType"></param>
        /// <param name="provider"></param>
        /// <param name="sportId"></param>
        /// <param name="eventId"></param>
        /// <param name="topicId"></param>
        /// <param name="agencyId"></param>
        /// <returns></returns>
        public AdminPublicationTemplate[] GetPublicationTemplates(AdminLanguage storyLanguage, AdminDataType storyType, AdminDataProvider provider, int sportId, int eventId, int topicId, int agencyId)
        {
            // Does not start with a Log.Info of its arguments, unlike the story-id overload.
            var stopWatch = Stopwatch.StartNew();
            AdminPublicationTemplate[] adminPublicationTemplates = null;
            try
            {
                IAdminLocalized storyFamily = null;
                IAdminLocalized storyRecurringEvent = null;
                IAdminLocalized storyEvent = null;
                IAdminLocalized sport = null;
                IAdminLocalized agency = null;
                IAdminLocalized topic = null;

                List<FilterElement> filterElements = new List<FilterElement>();
                string eventNetsportId = (-1).ToString();
                string recurringEventNetsportId = (-1).ToString();
                string sportNetsportId = (-1).ToString();
                string topicNetsportId = (-1).ToString();
                string agencyNetsportId = (-1).ToString();

                // Extract information according to input parameters
                sport = AdminProcessHelper.AdminEntityP.GetAdminEntityLocalized(AdminDataType.Sport, sportId, storyLanguage);
                // sportId is always looked up and its NetsportId read, so it must resolve to an
                // entity; -1 is not treated as "none" for sport.
                sportNetsportId = sport.NetsportId.ToString();

                // -1 means no event; the event and recurring-event keys then stay at -1.
                if (eventId != -1)
                {
                    storyEvent = AdminProcessHelper.AdminEntityP.GetAdminEntityLocalized(AdminDataType.Event, eventId, storyLanguage);
                    // An id that resolves to nothing leaves the key at -1, the same as passing -1.
                    if (storyEvent != null)
                    {
                        eventNetsportId = storyEvent.NetsportId.ToString();
                        var recurringEvents = AdminProcessHelper.AdminEntityP.GetAdminEntityAssociations(AdminDataType.Event, storyEvent.NetsportId, storyLanguage, AdminDataType.RecurringEvent);
                        if (recurringEvents != null && recurringEvents.Length > 0)
                        {
                            storyRecurringEvent = recurringEvents[0].Entity;
                            recurringEventNetsportId = storyRecurringEvent.NetsportId.ToString();
                        }
                    }
                }

                // Topic and agency follow the same -1 rule as the event.
                if (topicId != -1)
                {
                    topic = AdminProcessHelper.AdminEntityP.GetAdminEntityLocalized(AdminDataType.Topic, topicId, storyLanguage);
                    if (topic != null)
                    {
                        topicNetsportId = topic.NetsportId.ToString();
                    }
                }

                if (agencyId != -1)
                {
                    agency = AdminProcessHelper.AdminEntityP.GetAdminEntityLocalized(AdminDataType.Agency, agencyId, storyLanguage);
                    if (agency != null)
                    {
                        agencyNetsportId = agency.NetsportId.ToString();
                    }
                }


                // Same seven filter elements in the same key format as the story-id overload, so
                // both overloads match templates the same way.
                filterElements.Add(new FilterElement(TemplateFilterType.rev) { Key = recurringEventNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.evt) { Key = eventNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.spo) { Key = sportNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.top) { Key = topicNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.pvd) { Key = provider.ToString() });
                filterElements.Add(new FilterElement(TemplateFilterType.wag) { Key = agencyNetsportId });
                filterElements.Add(new FilterElement(TemplateFilterType.lan) { Key = storyLanguage.ToString() });

                // -1 stops existing priorities from being loaded. storyFamily stays null here, so
                // the Family priority is always hidden from these results.
                return GetPublicationTemplates(storyLanguage, storyType, provider, filterElements, -1, storyFamily, storyRecurringEvent, storyEvent);
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.GetPublicationTemplates", exception);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.GetPublicationTemplates - TimeTaken {0}", stopWatch.Elapsed);
            }
        }
        /// <summary>
        /// This function manages the selection of the templates to use for the display of the settings page
        /// of the publication wizard.
        /// Searching is done with filters passed in a collection as parameters, and a sorting/hiding logical rules
        /// defined in the private baseType.
        /// </summary>
        /// <param name="storyLanguage"></param>
        /// <param name="storyType"></param>
        /// <param name="provider"></param>
        /// <param name="storyFilterElements"></param>
        /// <param name="storyNetsportId"></param>
        /// <param name="storyFamily"></param>
        /// <param name="storyRecurringEvent"></param>
        /// <param name="storyEvent"></param>
        /// <returns></returns>
        private AdminPublicationTemplate[] GetPublicationTemplates(AdminLanguage storyLanguage, AdminDataType storyType, AdminDataProvider provider, List<FilterElement> storyFilterElements, int storyNetsportId, IAdminLocalized storyFamily, IAdminLocalized storyRecurringEvent, IAdminLocalized storyEvent)
        {
            // Selects templates for the story type from the cached configuration. It merges in
            // partners the story already has and drops page priorities that do not apply to the
            // story. Templates left with no priority are removed.
            var stopWatch = Stopwatch.StartNew();
            AdminPublicationTemplate[] adminPublicationTemplates = null;

            try
            {
                // The template configuration is read from a singleton cache; a null section yields
                // an empty array.
                TemplateSection templateSection = ((TemplateConfigCache)(SingletonHelper<TemplateConfigCache>.Instance)).Value;
                List<AdminPublicationTemplate> templateList = new List<AdminPublicationTemplate>();
                List<AdminPublicationTemplatePartnerPriorityPair> alreadyChosenPartners = new List<AdminPublicationTemplatePartnerPriorityPair>();

                // Only a real story id loads existing priorities; -1 leaves alreadyChosenPartners
                // empty, and the partner merge below is skipped.
                if (storyNetsportId != -1)
                {
                    var priorities = GetEntityAdminPublicationPriorities(storyLanguage, storyNetsportId, AdminDataType.Story);
                    if (priorities != null && priorities.Length > 0)
                    {
                        // Each existing partner/priority pair is marked checked, so the wizard
                        // shows it as already selected.
                        foreach (var priority in priorities)
                            alreadyChosenPartners.Add(new AdminPublicationTemplatePartnerPriorityPair(priority.AdminPartner, priority.PagePriority, true));
                    }
                }

                if (templateSection != null)
                {
                    // Every type element matching storyType adds to the same templateList.
                    foreach (TemplateTypeElement templateTypeElement in templateSection.TemplatesTypes)
                    {
                        if (templateTypeElement.Type == storyType)
                        {
                            TemplateCollection templateElements = templateTypeElement.Templates;
                            // Exact match first: every filter element must find an equal type and
                            // key among the template's filters.
                            FillTemplateList(storyFilterElements, templateList, templateElements);
                            // Because the list is shared, the widening fallback runs only when
                            // nothing has matched yet, including matches from earlier type
                            // elements.
                            if (templateList.Count == 0)
                            {
                                FillTemplateListWithFilterTypesPatterns(storyFilterElements, templateList, templateElements);
                            }
                        }
                    }
                    // Index-based loop, because each template is changed and then written back
                    // into the list.
                    for (int i = 0; i < templateList.Count; i++)
                    {
                        AdminPublicationTemplate templateElement = templateList[i];
                        // Without existing priorities, the template's partners keep the checked
                        // flags from configuration.
                        if (alreadyChosenPartners.Count > 0)
                        {
                            // Insert Already Checked Partner into TemplateList
                            List<AdminPublicationTemplatePartnerPriorityPair> templatePartners = new List<AdminPublicationTemplatePartnerPriorityPair>();

                            foreach (AdminPublicationTemplatePartnerPriorityPair templatePartner in templateElement.Partners)
                            {
                                // Partners are compared by reference or by their own equality
                                // operator. Only the first existing pair for a partner is used.
                                AdminPublicationTemplatePartnerPriorityPair alreadyChosenPartner = alreadyChosenPartners.FirstOrDefault(p => p.Partner == templatePartner.Partner);
                                // No match leaves FirstOrDefault's default value, whose Partner is
                                // null. The template's own pair is then used and shown unchecked.
                                if (alreadyChosenPartner.Partner == null)
                                {
                                    alreadyChosenPartner = templatePartner;
                                    // When the story has existing priorities, configured partners
                                    // it lacks are always shown unchecked, whatever the
                                    // configuration says.
                                    alreadyChosenPartner.IsChecked = false;
                                }
                                templatePartners.Add(alreadyChosenPartner);
                            }

                            // Matched partners carry the story's current page priority, not the
                            // template default. The order of partners follows the template.
                            templateElement.Partners = templatePartners.ToArray();
                        }

                        List<AdminTemplatePriority> templatePriorities = new List<AdminTemplatePriority>();
                        // Example: a story with an event whose recurring event is real keeps
                        // RecurringEvent and hides Event. With no recurring event, or one named
                        // "None", it keeps Event. Family is kept only when a Link association
                        // exists.
                        foreach (AdminTemplatePriority templatePriority in templateElement.Priorities)
                        {
                            // Story does not have Family, "Family" priority should not be displayed
                            if (templatePriority.Priority == AdminPagePriority.Family && storyFamily == null)
                                continue;

                            // Story does not have Recurring Event, "Recurring Event" priority should not be displayed
                            if (templatePriority.Priority == AdminPagePriority.RecurringEvent && (storyRecurringEvent == null || storyRecurringEvent.LocalizedName == "None"))
                                continue;

                            // Story does not have Event, "Event" priority should not be displayed
                            if (templatePriority.Priority == AdminPagePriority.Event && (storyEvent == null || (storyRecurringEvent != null && storyRecurringEvent.LocalizedName != "None")))
                                continue;

                            // Priorities that pass all three rules keep their configured order and
                            // default flag.
                            templatePriorities.Add(templatePriority);
                        }
                        templateElement.Priorities = templatePriorities.ToArray();
                        // Writing the element back keeps the change whether
                        // AdminPublicationTemplate is a value or a reference type.
                        templateList[i] = templateElement;
                    }
                    // A template whose priorities were all filtered out cannot be offered, so it
                    // is removed.
                    templateList.RemoveAll(source => source.Priorities.Length == 0);
                }


                adminPublicationTemplates = templateList.ToArray();
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.GetPublicationTemplates", exception);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.GetPublicationTemplates - TimeTaken {0}", stopWatch.Elapsed);
            }

            return adminPublicationTemplates;
        }

        /// <summary>
        /// Looks up a partner by code, lower-casing it first so the code's casing does not matter.
        /// A null code throws, and the exception is logged and rethrown.
        /// </summary>
        public AdminPartner GetAdminPartner(string partnerCode)
        {
            Log.Info("AdminPublicationProcess.GetAdminPartner()");
            var stopWatch = Stopwatch.StartNew();
            AdminPartner adminPartner = null;

            try
            {
                adminPartner = AdminPublicationFactory.AdminPartners[partnerCode.ToLower()];
            }
            catch (Exception exception)
            {
                Log.Error("AdminPublicationProcess.GetAdminPartner", exception);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPublicationProcess.GetAdminPartner - TimeTaken {0}", stopWatch.Elapsed);
            }

            return adminPartner;
        }

        /// <summary>
        /// Fallback search. It first widens along the sorted filter types alone. If that finds
        /// nothing, it tries every combination of the unsorted filter types, smallest first, and
        /// stops at the first combination that yields a template.
        /// </summary>
        private static void FillTemplateListWithFilterTypesPatterns(List<FilterElement> filterElements, List<AdminPublicationTemplate> templateList, TemplateCollection templateElements)
        {
            // A null pattern resets no unsorted type, so this call runs only the sorted widening
            // on the original filters.
            FillTemplateListWithUnsortedFilterTypePattern(null, filterElements, templateList, templateElements);
            if (templateList.Count == 0)
            {
                // UnsortedTemplateFilterTypes comes from application settings. Each combination is
                // tried with fresh copies of the filters.
                foreach (List<TemplateFilterType> unsortedFilterTypesPattern in GetFilterTypesPatterns(Properties.Settings.Default.UnsortedTemplateFilterTypes.ToArray()))
                {
                    FillTemplateListWithUnsortedFilterTypePattern(unsortedFilterTypesPattern, filterElements, templateList, templateElements);
                    if (templateList.Count > 0)
                        break;
                }
            }
        }
        /// <summary>
        /// Resets the key of every filter type in the pattern to -1 on copied filters. It tries an
        /// exact match on them, then the sorted widening.
        /// </summary>
        private static void FillTemplateListWithUnsortedFilterTypePattern(List<TemplateFilterType> unsortedFilterTypesPattern, List<FilterElement> filterElements, List<AdminPublicationTemplate> templateList, TemplateCollection templateElements)
        {
            // Fresh FilterElement objects are built, so setting Key here leaves the caller's list
            // unchanged for the next pattern.
            List<FilterElement> filterElementsCopy = new List<FilterElement>();
            foreach (var modifedFilterElement in filterElements)
            {
                filterElementsCopy.Add(new FilterElement(modifedFilterElement));
            }
            // null means no unsorted type is reset.
            if (unsortedFilterTypesPattern != null)
            {
                foreach (FilterElement modifedFilterElement in filterElementsCopy)
                {
                    if (unsortedFilterTypesPattern.Contains(modifedFilterElement.Type))
                    {
                        // -1 is the same key used for a missing association, so this matches
                        // templates configured for "none" of that type.
                        modifedFilterElement.Key = (-1).ToString();
                    }
                }
            }

            // An exact match on the partly reset filters is tried before any sorted type is reset.
            FillTemplateList(filterElementsCopy, templateList, templateElements);
            if (templateList.Count == 0)
            {
                // Sorted widening runs on the already reset copy, so both kinds of reset apply
                // together.
                FillTemplateListWithSortedFilterTypesIteration(filterElementsCopy, templateList, templateElements);
            }
        }
        /// <summary>
        /// Resets filter types to -1 one at a time, in the order of SortedTemplateFilterTypes. The
        /// resets build on each other, and the loop stops at the first step that yields a template.
        /// </summary>
        private static void FillTemplateListWithSortedFilterTypesIteration(List<FilterElement> filterElements, List<AdminPublicationTemplate> templateList, TemplateCollection templateElements)
        {
            List<FilterElement> filterElementsCopy = new List<FilterElement>();
            foreach (var modifedFilterElement in filterElements)
            {
                filterElementsCopy.Add(new FilterElement(modifedFilterElement));
            }
            // Example: with sorted types rev, evt, spo, the tries reset rev, then rev and evt,
            // then rev, evt and spo. Earlier resets are never undone.
            foreach (TemplateFilterType sortedFilterType in Properties.Settings.Default.SortedTemplateFilterTypes)
            {
                foreach (FilterElement modifedFilterElement in filterElementsCopy)
                {
                    if (modifedFilterElement.Type == sortedFilterType)
                    {
                        modifedFilterElement.Key = (-1).ToString();
                    }
                }
                // Matches are appended to the shared templateList, so the caller sees them through
                // its Count check.
                FillTemplateList(filterElementsCopy, templateList, templateElements);
                if (templateList.Count > 0)
                    break;
            }
        }
        /// <summary>
        /// Returns every non-empty subset of the given types, ordered by size. Example: [a, b, c]
        /// gives a, b, c, ab, ac, bc, abc, which is 7 patterns, or 2^n - 1 for n types.
        /// </summary>
        private static List<List<TemplateFilterType>> GetFilterTypesPatterns(TemplateFilterType[] unSortedTypes)
        {
            var filterTypesPatterns = new List<List<TemplateFilterType>>();
            
            var currentFilterTypes = new List<TemplateFilterType>();
            // The depth limit equals the number of types, so it never cuts a subset short; the
            // recursion ends when the index runs past the array.
            var profMax = unSortedTypes.Count();
            FillFilterTypesPatterns(unSortedTypes, profMax, 0, filterTypesPatterns, currentFilterTypes, 0);

            // OrderBy is stable, so subsets of equal size keep the order in which they were
            // generated.
            return filterTypesPatterns.OrderBy(x => x.Count).ToList<List<TemplateFilterType>>();
        }
        /// <summary>
        /// At each level it adds prefix plus one later type, for every type from rang on. It then
        /// recurses with each such list as the new prefix, starting just after the type added.
        /// Indices only increase, so each subset is produced once.
        /// </summary>
        private static void FillFilterTypesPatterns(TemplateFilterType[] UnSortedTypes, int profMax, int profCourante, List<List<TemplateFilterType>> filterTypesPatterns, List<TemplateFilterType> previousTypes, int rang)
        {
            if (profCourante < profMax)
            {
                List<TemplateFilterType> oneFilterTypesPatterns;

                // First pass: record every one-type extension of the current prefix.
                for (int i = rang; i < UnSortedTypes.Length; i++)
                {
                    oneFilterTypesPatterns = new List<TemplateFilterType>(previousTypes);
                    oneFilterTypesPatterns.Add(UnSortedTypes[i]);
                    filterTypesPatterns.Add(oneFilterTypesPatterns);
                }

                // Second pass: extend the same lists further. Starting at i + 1 avoids both
                // repeats and reorderings.
                for (int i = rang; i < UnSortedTypes.Length; i++)
                {
                    oneFilterTypesPatterns = new List<TemplateFilterType>(previousTypes);
                    oneFilterTypesPatterns.Add(UnSortedTypes[i]);
                    FillFilterTypesPatterns(UnSortedTypes, profMax, profCourante + 1, filterTypesPatterns, oneFilterTypesPatterns, i + 1);
                }
            }
        }
        /// <summary>
        /// Adds one template for each configured element whose filters cover all the given filter
        /// elements. Nothing is removed from templateList, so earlier results stay.
        /// </summary>
        private static void FillTemplateList(List<FilterElement> filterElements, List<AdminPublicationTemplate> templateList, TemplateCollection templateElements)
        {
            foreach (TemplateElement templateElt in templateElements)
            {
                if (IsFilterElementsMatchingTemplate(filterElements, templateElt))
                {
                    AdminPublicationTemplate adminPublicationTemplate = BuildAdminPublicationTemplateFromTemplateElement(templateElt);
                    templateList.Add(adminPublicationTemplate);
                }
            }
        }

        /// <summary>
        /// True when every filter element has a template filter with the same type and an equal
        /// key; the template may also have extra filters. Keys are compared as strings with ==,
        /// which is ordinal and case-sensitive. An empty filter list matches any template.
        /// </summary>
        private static bool IsFilterElementsMatchingTemplate(List<FilterElement> filterElements, TemplateElement templateElt)
        {
            bool result = false;

            // result is reset for each filter element, so one match cannot carry over to the next
            // element.
            foreach (FilterElement filterElement in filterElements)
            {
                result = false;
                foreach (TemplateFilterElement templateFilter in templateElt.Filters)
                {
                    if (filterElement.Type == templateFilter.Type && filterElement.Key == templateFilter.Key)
                    {
                        result = true;
                        break;
                    }
                }
                // The first filter element with no equal template filter rejects the template at
                // once.
                if (result == false)
                {
                    return result;
                }
            }

            // Reached only when every filter element was matched.
            return true;
        }

        /// <summary>
        /// Copies a configuration element into a new AdminPublicationTemplate, keeping the
        /// configured order of partners and priorities.
        /// </summary>
        private static AdminPublicationTemplate BuildAdminPublicationTemplateFromTemplateElement(TemplateElement templateElt)
        {
            AdminPublicationTemplate adminPublicationTemplate = new AdminPublicationTemplate();

            adminPublicationTemplate.Name = templateElt.Name;

            int i = 0;
            // The arrays are sized from the configuration collections and filled by index in one
            // pass.
            adminPublicationTemplate.Partners = new AdminPublicationTemplatePartnerPriorityPair[templateElt.Partners.Count];
            foreach (PublicationPartnerElement adminPartner in templateElt.Partners)
            {
                // Partner keys are resolved through GetAdminPartner, so their casing does not
                // matter. The configured default priority and checked flag are copied as they are.
                adminPublicationTemplate.Partners[i++] = new AdminPublicationTemplatePartnerPriorityPair(AdminProcessHelper.AdminPublicationP.GetAdminPartner(adminPartner.Key), adminPartner.DefaultPriority, adminPartner.IsChecked);
            }

            i = 0;
            adminPublicationTemplate.Priorities = new AdminTemplatePriority[templateElt.Priorities.Count];
            foreach (PublicationPriorityElement templatePriorityElement in templateElt.Priorities)
            {
                adminPublicationTemplate.Priorities[i++] = new AdminTemplatePriority(templatePriorityElement.Priority, templatePriorityElement.IsDefault);
            }
            return adminPublicationTemplate;
        }

        #region Actions before/after publish/unpublish

        /// <summary>
        /// Reads each distinct story id once, in the call's language, before any change is saved.
        /// Example: three modifications on stories 5, 5 and 8 read stories 5 and 8.
        /// </summary>
        private static object BeforeSaveAdminPublicationPriorites(IEnumerable<AdminPublicationPriorityModification> priorityModifications, AdminLanguage language)
        {
            var list = new List<AdminStoryEntity>();
            // Distinct keeps a story with several modified priorities from being read more than
            // once.
            foreach (var info in priorityModifications.Select(priority => priority.PublicationPriority.NetsportStoryId).Distinct()) 
            {
                list.Add(AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(info, language));
            }
            return list.ToArray();
        }

        private static void AfterSaveAdminPublicationPriorites(IEnumerable<AdminPublicationPriorityModification> priorityModifications, AdminLanguage language, object before)
        {
            // The cast works because the Before helper returned an AdminStoryEntity[] typed as
            // object.
            AdminProcessHelper.AdminSitemapP.SaveSitemapStory((AdminStoryEntity[])before);
        }

        /// <summary>
        /// Reads each story in its own language. The result is typed object[], but the array behind
        /// it is an AdminStoryEntity[].
        /// </summary>
        private static object[] BeforePublish(AdminPublicationWizardStoryInfos[] storyPublicationInfos)
        {
            List<AdminStoryEntity> stories = new List<AdminStoryEntity>();
            // Each entry is packed as a pair of story id and language cast to int, then unpacked
            // below.
            foreach (var info in storyPublicationInfos.Select(priority => new int[] { priority.StoryId, (int)priority.Language })) 
            {
                stories.Add(AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(info[0], (AdminLanguage)info[1]));
            }
            // Duplicate entries are not removed here, unlike BeforeSaveAdminPublicationPriorites.
            return stories.ToArray();
        }

        /// <summary>
        /// Sends notifications and updates sitemaps only when no story was locked, that is, when
        /// the publish ran.
        /// </summary>
        private static void AfterPublish(Dictionary<IAdminLocalized, AdminLock> returns, AdminPublicationWizardStoryInfos[] storyPublicationInfos, object[] before)
        {
            // A null dictionary is also treated as no locks.
            if (returns == null || returns.Count <= 0)
            {
                AdminProcessHelper.AdminNotificationP.SaveNotificationStory(storyPublicationInfos);
                // The cast back from object[] works because the array was created as
                // AdminStoryEntity[].
                AdminProcessHelper.AdminSitemapP.SaveSitemapStory((AdminStoryEntity[])before);
            }
        }

        /// <summary>
        /// Reads a single story before unpublishing; AfterUnPublish casts the result back to
        /// AdminStoryEntity.
        /// </summary>
        private static object BeforeUnPublish(int storyId, AdminLanguage language)
        {
            return AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(storyId, language);
        }

        /// <summary>
        /// Picks the sitemap removal by the type of the story's associated entity.
        /// </summary>
        private static void AfterUnPublish(int storyId, AdminLanguage language, object before)
        {
            // The associated entity is read after the unpublish has committed.
            var entity = AdminFactoryHelper.AdminStoryF.GetAssociatedEntity(storyId);
            // A slideshow is removed by its own id, without the language or the story read
            // beforehand.
            if (entity != null && entity.DataType == AdminDataType.Slideshow)
            {
                AdminProcessHelper.AdminSitemapP.RemoveSitemapSlideshow(entity.NetsportId);
            }
            else if (entity != null && entity.DataType == AdminDataType.Video)
            {
                // A video passes its own id along with the story read beforehand.
                AdminProcessHelper.AdminSitemapP.RemoveSitemapStory(language, entity.NetsportId, (AdminStoryEntity)before);
            }
            else if (entity == null)
            {
                // With no associated entity, -1 is passed as the id. An entity of any other type
                // leaves the sitemap unchanged.
                AdminProcessHelper.AdminSitemapP.RemoveSitemapStory(language, -1, (AdminStoryEntity)before);
            }
        }
        #endregion
    }
}
