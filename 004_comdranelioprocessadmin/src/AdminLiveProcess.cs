/*
 * Handles live coverage. It creates or reuses a live for an entity, reads lives, comments and
 * icons, saves and deletes comments, turns a live comment into a saved story, and cleans HTML,
 * mostly by delegating to AdminFactoryHelper.AdminLiveF. Writes that make several factory calls
 * run them inside one transaction scope, so they commit or roll back together. CreateLive reuses
 * an existing live only for Infostrada entities; otherwise it creates one and rereads it through
 * GetLive after the transaction commits. Entry is logged at Info and elapsed time at Debug.
 */
using System;
using System.Transactions;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using System.Diagnostics;
using System.Collections.Generic;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
	public class AdminLiveProcess
	{
		/// <summary>
		/// Used as the NetsportId of the agency association that ConvertToStoryAndSave attaches to
		/// a new story.
		/// </summary>
		private const int DRANELIO_AGENCY = 16;

		public AdminLiveReference CreateLive(IAdminReference entity, AdminLanguage language, AdminUserListable user)
		{
            Log.Info("AdminLiveProcess.CreateLive(IAdminReference entity {0}, AdminLanguage language {1}, AdminUserListable user {2})", entity, language, user);
			Stopwatch watch = Stopwatch.StartNew();
		    AdminLiveReference adminLive = null;

			try
			{
				// Only Infostrada entities look for an existing live; every other data type always
				// gets a newly created one.
				if (entity.DataType == AdminDataType.Infostrada)
				{
					AdminLiveReference[] adminLives = AdminFactoryHelper.AdminLiveF.GetLives(entity, language);
					if ((adminLives != null) && (adminLives.Length > 0))
					{
						// When several lives exist, the first element the factory returns is
						// reused.
						adminLive = adminLives[0];
					}
				}

				if (adminLive == null)
				{
					// If the factory's CreateLive throws, the exception leaves before GetLive
					// runs, so the -1 default is never used for a lookup.
					int liveId = -1;
					using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew))
					{
						liveId = AdminFactoryHelper.AdminLiveF.CreateLive(entity, user, language);
						transaction.Complete();
					}

					// GetLive runs after the scope is disposed, so the new live is read back
					// outside the creation transaction, with its own logging and timing.
					adminLive = GetLive(liveId, language);
				}
				return adminLive;
			}
			catch (Exception ex)
			{
				Log.Error("AdminLiveProcess.CreateLive", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Debug("AdminLiveProcess.CreateLive - TimeTaken {0}", watch.Elapsed);
			}
		}

        public bool DeleteComment(AdminLiveComment comment, AdminLiveReference live, AdminLanguage language, AdminUserListable user)
        {
            Log.Info("AdminLiveProcess.DeleteComment(AdminLiveComment comment {0}, AdminLanguage language {1}, AdminUserListable user {2})", comment, language, user);
            Stopwatch watch = Stopwatch.StartNew();
            bool deleted = false;

            try
            {
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // The comment's element is deleted before the comment itself. Both steps share
                    // the transaction, so a failing DeleteComment also rolls back the element
                    // delete.
                    if (comment.Element != null)
                    {
                        AdminFactoryHelper.AdminLiveF.DeleteCommentElement(comment.NetsportId);
                    }
                    deleted = AdminFactoryHelper.AdminLiveF.DeleteComment(comment.NetsportId, user);
                    transaction.Complete();
                }

                // The factory's result is passed on unchanged; false can come back without any
                // exception.
                return deleted;
            }
            catch (Exception ex)
            {
                Log.Error("AdminLiveProcess.DeleteComment", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Debug("AdminLiveProcess.DeleteComment - TimeTaken {0}", watch.Elapsed);
            }
        }

		public AdminLiveComment[] GetComments(int liveId, AdminLanguage language)
		{
            Log.Info("AdminLiveProcess.GetComments(int liveId {0}, AdminLanguage language {1})", liveId, language);
			Stopwatch watch = Stopwatch.StartNew();

			try
			{
				return AdminFactoryHelper.AdminLiveF.GetComments(liveId, language);
			}
			catch (Exception ex)
			{
				Log.Error("AdminLiveProcess.GetComments", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Debug("AdminLiveProcess.GetComments - TimeTaken {0}", watch.Elapsed);
			}
		}

		public AdminLiveIcon[] GetIcons(IAdminReference sport)
		{
            Log.Info("AdminLiveProcess.GetIcons(IAdminReference sport {0})", sport);
			Stopwatch watch = Stopwatch.StartNew();

			try
			{
				return AdminFactoryHelper.AdminLiveF.GetIcons(sport);
			}
			catch (Exception ex)
			{
				Log.Error("AdminLiveProcess.GetIcons", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Debug("AdminLiveProcess.GetIcons - TimeTaken {0}", watch.Elapsed);
			}
		}

		public AdminLiveReference GetLive(int liveId, AdminLanguage language)
		{
            Log.Info("AdminLiveProcess.GetLive(int liveId {0}, AdminLanguage language {1})", liveId, language);
			Stopwatch watch = Stopwatch.StartNew();

			try
			{
				return AdminFactoryHelper.AdminLiveF.GetLive(liveId, language);
			}
			catch (Exception ex)
			{
				Log.Error("AdminLiveProcess.GetLive", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Debug("AdminLiveProcess.GetLive - TimeTaken {0}", watch.Elapsed);
			}
		}

        /// <summary>
        /// Gets the lives.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="language">The language.</param>
        /// <returns>AdminLive</returns>
		public AdminLiveReference[] GetLives(IAdminReference entity, AdminLanguage language)
		{
            Log.Info("AdminLiveProcess.GetLives(IAdminReference entity {0}, AdminLanguage language {1})", entity, language);
			Stopwatch watch = Stopwatch.StartNew();
            AdminLiveReference[] refs = null;

			try
			{
				refs = AdminFactoryHelper.AdminLiveF.GetLives(entity, language);
			}
			catch (Exception ex)
			{
				Log.Error("AdminLiveProcess.GetLives", ex);
				throw;
			}
			finally
			{
				watch.Stop();
				Log.Debug("AdminLiveProcess.GetLives - TimeTaken {0}", watch.Elapsed);
			}

			return refs;
		}

        public AdminLiveComment SaveComment(AdminLiveComment comment, AdminLiveReference live, AdminLanguage language, AdminUserListable user)
        {
            Log.Info("AdminLiveProcess.SaveComment(AdminLiveComment comment {0}, AdminLiveReference live {1}, AdminLanguage language {2}, AdminUserListable user {3})", comment, live, language, user);
            Stopwatch watch = Stopwatch.StartNew();
            AdminLiveComment savedComment = null;

            try
            {
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // A NetsportId other than -1 is treated as an existing comment, and its
                    // element is deleted in the same transaction before the factory saves the
                    // comment again.
                    if (comment.NetsportId != -1)
                    {
                        AdminFactoryHelper.AdminLiveF.DeleteCommentElement(comment.NetsportId);
                    }
                    // The save uses live.NetsportId, so a null live throws here and the
                    // transaction is rolled back.
                    savedComment = AdminFactoryHelper.AdminLiveF.SaveComment(comment, live.NetsportId, language, user);
                    transaction.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminLiveProcess.SaveComment", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Debug("AdminLiveProcess.SaveComment - TimeTaken {0}", watch.Elapsed);
            }

            return savedComment;
        }

        public AdminEntityReference ConvertToStoryAndSave(int liveCommentId, int sportId, AdminLanguage language, AdminUserContactable user)
        {
            Log.Info("AdminLiveProcess.ConvertToStoryAndSave(int liveId {0}, int sportId {1}, AdminLanguage language {2}, AdminUserListable user {3})", liveCommentId, sportId, language, user);
            Stopwatch watch = Stopwatch.StartNew();

            try
            {
                AdminStoryEntity adminStory = null;
                // The comment is fetched before the transaction opens, so this read is not part of
                // the story-saving transaction.
                var liveAdminComment = AdminFactoryHelper.AdminLiveF.GetComment(liveCommentId, language);
                // The parameterless TransactionScope constructor uses Required, which joins an
                // ambient transaction if the caller has one, unlike the RequiresNew scopes
                // elsewhere in this class.
                using (var transaction = new TransactionScope())
                {
                    var story = AdminFactoryHelper.AdminStoryF.BuildStoryFromLiveComment(liveAdminComment, language, user);
                    // The list collects three associations for the story: a citation entity, the
                    // agency, and the sport given by sportId.
                    var asssociateLanguage = new List<IBaseAdminAssociationInfo>(liveAdminComment.AuthorizedAssociations.Length + 1);

                    //language citation
                    int language_networksport_id = 100;//networksport_id for citation provider
                    // The citation association uses the localized AdminCitation entity fetched for
                    // id 100 in the story's language, with the Dranelio provider.
                    asssociateLanguage.Add(new BaseAdminAssociationInfo(AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.AdminCitation, language_networksport_id, language, false), AdminDataProvider.Dranelio));

                    //language agency
                    var agency = new AdminEntityLocalized(AdminDataType.Agency, language) { NetsportId = DRANELIO_AGENCY };
                    asssociateLanguage.Add(new BaseAdminAssociationInfo(agency, AdminDataProvider.Dranelio));

                    //language sport
                    asssociateLanguage.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Sport, language) { NetsportId = sportId }, AdminDataProvider.Dranelio));

                    // The story is saved together with the three associations inside the scope;
                    // Complete commits only if this save returns.
                    adminStory = com.dranelio.process.admin.utils.AdminProcessHelper.AdminStoryP.SaveAdminEntity(story, asssociateLanguage, null, user, false, false);
                    transaction.Complete();
                }
                // Only a Story reference carrying the saved story's NetsportId is returned, not
                // the saved entity itself.
                return new AdminEntityReference(AdminDataType.Story) { NetsportId = adminStory.NetsportId };
            }
            catch (Exception ex)
            {
                Log.Error("AdminLiveProcess.ConvertToStoryAndSave", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Debug("AdminLiveProcess.ConvertToStoryAndSave - TimeTaken {0}", watch.Elapsed);
            }
        }

        public string CleaningHtml(string htmlText)
        {
            // The HTML text is not written to the log, unlike the arguments of the other methods.
            Log.Info("AdminLiveProcess.CleaningHtml()");
            Stopwatch watch = Stopwatch.StartNew();

            try
            {
                return AdminFactoryHelper.AdminLiveF.CleaningHtml(htmlText);
            }
            catch (Exception ex)
            {
                Log.Error("AdminLiveProcess.CleaningHtml", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Debug("AdminLiveProcess.CleaningHtml - TimeTaken {0}", watch.Elapsed);
            }
        }
    }
}
