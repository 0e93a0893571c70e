/*
 * Wraps the admin notification data calls for match scores and stories, logging each call's entry,
 * any error and the elapsed time, and rethrowing every exception after logging it. Story saves run
 * through a chain of overloads: the array overload filters publication-wizard entries by partner
 * code, the id overload loads the story for a language, and the entity overload does the work.
 * That overload acts only on published stories that have a listed mobile partner. It gathers the
 * story's associations and two ids inside a new transaction before handing everything to the
 * notification save.
 */
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Transactions;
using com.dranelio.toolkit;


namespace com.dranelio.process.admin
{
    /// <summary>
    /// manage Notification.
    /// </summary>
    public class AdminNotificationProcess
    {
        /// <summary>
        /// Association types fetched for a story, in this order, with each fetch's results appended
        /// to the single list passed to the save; Discipline and SiteHome are fetched separately
        /// because they supply ids rather than list entries.
        /// </summary>
        private static AdminDataType[] assocationsNeededForStory = { AdminDataType.Sport, AdminDataType.Urlset, AdminDataType.Language, AdminDataType.Site };

        /// <summary>
        /// Partner codes that qualify a story for notification, shared by the entity overload and
        /// mustPartnerBeNotified; matching uses Enumerable.Contains with default string equality,
        /// so it is exact and case-sensitive ("MOB" does not match "mob").
        /// </summary>
        private static string[] mobilePartnersWhichMustBeNotified =
        {
            "mob",
            "mbr",
            "mes",
            "mdu",
            "tim",
        };


        /// <summary>
        /// Search a match score in admin, to send in notification.
        /// </summary>
        /// <returns>A list of matchscore entity</returns>
        public AdminNotificationMatchScore[] GetNotificationMatchScores()
        {
            Log.Info("AdminNotificationProcess.GetNotificationMatchScores()");

            var stopwatch = Stopwatch.StartNew();

            // Stays null only if the factory returns null, since any exception is rethrown rather
            // than swallowed.
            AdminNotificationMatchScore[] result = null;

            try
            {
                result = AdminFactoryHelper.AdminNotificationF.GetNotificationMatchScores();
            }
            catch (Exception ex)
            {
                Log.Error("AdminNotificationProcess.GetNotificationMatchScores", ex);
                // A bare throw keeps the original stack trace; the finally block still logs the
                // elapsed time before the exception leaves.
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Info("AdminNotificationProcess.GetNotificationMatchScores - TimeTaken {0}", stopwatch.Elapsed);
            }

            return result;
        }

        /// <summary>
        /// Search a match score in admin, to send in notification.
        /// </summary>
        /// <returns>A list of matchscore entity</returns>
        public AdminNotificationMatchScore[] GetNotificationMatchScoresSince(DateTime startDate)
        {
            Log.Info("AdminNotificationProcess.GetNotificationMatchScoresSince()");

            var stopwatch = Stopwatch.StartNew();

            AdminNotificationMatchScore[] result = null;

            try
            {
                // startDate is passed on unchecked; any range handling happens in the factory.
                result = AdminFactoryHelper.AdminNotificationF.GetNotificationMatchScoresSince(startDate);
            }
            catch (Exception ex)
            {
                Log.Error("AdminNotificationProcess.GetNotificationMatchScoresSince", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Info("AdminNotificationProcess.GetNotificationMatchScoresSince - TimeTaken {0}", stopwatch.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Reset a notification to be sure it will be resent the match score notification on the next occurence.
        /// </summary>
        /// <param name="matchId"></param>
        public void ResetNotificationMatchScores(int matchId)
        {
            Log.Info("AdminNotificationProcess.ResetNotificationMatchScores({0})", matchId);

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // matchId is not validated here; an unknown id is left to the factory to handle.
                AdminFactoryHelper.AdminNotificationF.ResetNotificationMatchScores(matchId);
            }
            catch (Exception ex)
            {
                Log.Error("AdminNotificationProcess.ResetNotificationMatchScores", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Info("AdminNotificationProcess.ResetNotificationMatchScores - TimeTaken {0}", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Search a story in admin, to send in notification.
        /// </summary>
        /// <returns>A list of story entity</returns>
        public AdminNotificationStory[] GetNotificationStories()
        {
            Log.Info("AdminNotificationProcess.GetNotificationStories()");

            var stopwatch = Stopwatch.StartNew();

            AdminNotificationStory[] result = null;

            try
            {
                result = AdminFactoryHelper.AdminNotificationF.GetNotificationStories();
            }
            catch (Exception ex)
            {
                Log.Error("AdminNotificationProcess.GetNotificationStories", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Info("AdminNotificationProcess.GetNotificationStories - TimeTaken {0}", stopwatch.Elapsed);
            }

            return result;
        }

        /// <summary>
        /// Search stories in admin, to send in notification.
        /// </summary>
        /// <returns>A list of story entity</returns>
        public AdminNotificationStory[] GetNotificationStoriesSince(DateTime startDate)
        {
            Log.Info("AdminNotificationProcess.GetNotificationStoriesSince()");

            var stopwatch = Stopwatch.StartNew();

            AdminNotificationStory[] result = null;

            try
            {
                result = AdminFactoryHelper.AdminNotificationF.GetNotificationStoriesSince(startDate);
            }
            catch (Exception ex)
            {
                Log.Error("AdminNotificationProcess.GetNotificationStoriesSince", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Info("AdminNotificationProcess.GetNotificationStoriesSince - TimeTaken {0}", stopwatch.Elapsed);
            }

            return result;
        }

        /// <summary>
        /// Reset a notification to be sure it will be resent the story notification on the next occurence.
        /// </summary>
        /// <param name="storyId"></param>
        public void ResetNotificationStories(int storyId)
        {
            Log.Info("AdminNotificationProcess.ResetNotificationStories({0})", storyId);

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // storyId is forwarded unchecked, as with the match-score reset.
                AdminFactoryHelper.AdminNotificationF.ResetNotificationStories(storyId);
            }
            catch (Exception ex)
            {
                Log.Error("AdminNotificationProcess.ResetNotificationStories", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Info("AdminNotificationProcess.ResetNotificationStories - TimeTaken {0}", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Save a story in admin  to validate an admin notification.
        /// </summary>
        public void SaveNotificationStory(AdminStoryEntity story)
        {
            // A null story gets past this log call but then fails on IsPublished inside the try,
            // so it is logged as an error and rethrown.
            Log.Info("AdminNotificationProcess.SaveNotificationStory(AdminStoryEntity story {0})", story);

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // An unpublished story returns quietly with nothing saved and no error.
                if (story.IsPublished)
                {
                    var associations = new List<IAdminReference>();
                    var adminPartners = new List<AdminPartner>();
                    // A partner appearing in several priorities is added once per priority, so two
                    // priorities coded "mob" give two entries in adminPartners.
                    foreach (var priority in story.Priorities)
                    {
                        if(mobilePartnersWhichMustBeNotified.Contains(priority.AdminPartner.Code))
                        {
                            adminPartners.Add(priority.AdminPartner);
                        }
                    }

                    // With no matching partner, no transaction is opened and none of the
                    // association lookups run.
                    if (adminPartners.Count > 0)
                    {
                        // RequiresNew starts an independent transaction even when the caller
                        // already has an ambient one, so this story's lookups and save commit or
                        // roll back apart from any surrounding work.
                        using (var trans = new TransactionScope(TransactionScopeOption.RequiresNew))
                        {
                            // Four lookups, one per listed type, concatenated in Sport, Urlset,
                            // Language, Site order.
                            foreach (var assocationTypeNeeded in assocationsNeededForStory)
                            {
                                associations.AddRange(AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.NetsportId, assocationTypeNeeded));
                            }

                            // The association lists come back already unwrapped. An article with
                            // no Discipline association passes -1, the id that stands for "no
                            // association".
                            var disciplineId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.NetsportId, AdminDataType.Discipline).FirstOrDefault()?.NetsportId ?? -1;
                            // The SiteHome association supplies the value passed on as urlSetId.
                            // It is separate from the Urlset association already added to the list
                            // above, and it is -1 the same way when none exists.
                            var urlSetId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Story, story.NetsportId, AdminDataType.SiteHome).FirstOrDefault()?.NetsportId ?? -1;

                            // Receives the combined association list, the filtered partners and
                            // both derived ids, -1 standing for a missing Discipline or SiteHome
                            // association.
                            AdminFactoryHelper.AdminNotificationF.SaveNotificationStory(story, associations, adminPartners, disciplineId, urlSetId);
                            // Must be the last step in the scope; if any lookup or the save throws
                            // first, disposing the scope without Complete rolls the transaction
                            // back.
                            trans.Complete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminNotificationProcess.SaveNotificationStory", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Info("AdminNotificationProcess.SaveNotificationStory - TimeTaken {0}", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Save a story in admin  to validate an admin notification.
        /// </summary>
        public void SaveNotificationStory(int storyId, AdminLanguage language)
        {
            Log.Info("AdminNotificationProcess.SaveNotificationStory(int storyId {0})", storyId);

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The loaded story goes straight to the entity overload, so a null result fails
                // there and its error is logged twice, once by each overload's catch.
                var story = AdminFactoryHelper.AdminStoryF.GetStoryForNotifications(storyId,language);
                SaveNotificationStory(story);
            }
            catch (Exception ex)
            {
                Log.Error("AdminNotificationProcess.SaveNotificationStory", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Info("AdminNotificationProcess.SaveNotificationStory - TimeTaken {0}", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Save stories in admin  to validate an admin notification.
        /// </summary>
        /// <remarks>
        /// It doesn't send the notification right away, but only keep it on future process to send it
        /// </remarks>
        public void SaveNotificationStory(AdminPublicationWizardStoryInfos[] adminPublicationWizardStoryInfos)
        {
            // The whole input array is rendered into the log line before any work begins.
            Log.Info("AdminNotificationProcess.SaveNotificationStory(StoryPublicationInfo[] storyPublicationInfos {0})", StringUtil.ArrayToString(adminPublicationWizardStoryInfos));

            var stopwatch = Stopwatch.StartNew();

            try
            {
                // An empty array does nothing and a null one throws. An exception stops the loop,
                // but stories saved earlier in the loop stay committed, because each one ran in
                // its own RequiresNew transaction.
                foreach (var adminPublicationWizardStoryInfo in adminPublicationWizardStoryInfos)
                {
                    // This pre-check uses the wizard entry's priorities, while the entity overload
                    // checks again against the priorities of the story it loads, so both sets need
                    // a listed partner for a save to happen.
                    if (containsPartnerWhichMustBeNotified(adminPublicationWizardStoryInfo.Priorities))
                    {
                        SaveNotificationStory(adminPublicationWizardStoryInfo.StoryId, adminPublicationWizardStoryInfo.Language);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminNotificationProcess.SaveNotificationStory", ex);
                throw;
            }
            finally
            {
                stopwatch.Stop();
                Log.Info("AdminNotificationProcess.SaveNotificationStory - TimeTaken {0}", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Returns true at the first matching priority and false for an empty sequence; a null
        /// sequence or a priority with a null partner throws.
        /// </summary>
        private bool containsPartnerWhichMustBeNotified(IEnumerable<AdminEntityPriority> priorities)
        {
            foreach (var priority in priorities)
            {
                if (mustPartnerBeNotified(priority.AdminPartner))
                    return true;
            }
            return false;
        }

        private bool mustPartnerBeNotified(AdminPartner partner)
        {
            // The same list and matching rule as the inline check in the entity overload, so
            // changing the codes affects both paths.
            return mobilePartnersWhichMustBeNotified.Contains(partner.Code);
        }

    }
}
