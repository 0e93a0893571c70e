/*
 * Handles admin operations on matches: results and their rows, actions, group time gaps,
 * sub-matches, livebox entries, period times and pictures. Each operation forwards to
 * AdminFactoryHelper.AdminMatchF. Nearly every public method follows one pattern: it logs its
 * arguments on entry and starts a Stopwatch before the try. It logs and rethrows any exception,
 * then logs the elapsed time in a finally block, so the timing line is written whether the call
 * succeeds or fails. Most writes run inside a TransactionScope with RequiresNew that commits only
 * when Complete is reached. SaveMatchResult and SaveMatchAction do follow-up work after their
 * commit, and the AfterSaveAdminEntity override adds a sitemap reference for a newly created
 * match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Transactions;
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;
using com.dranelio.process.admin.utils;
using com.dranelio.process.admin.Properties;

namespace com.dranelio.process.admin
{
    /// <summary>
    /// The match entity <see cref="AdminMatchEntity"/> process.
    /// </summary>
    public class AdminMatchProcess : BaseAdminEntityProcess<AdminMatchEntity>
    {
        #region Result - MatchResult

        /// <summary>
        /// Gets the match result properties.
        /// </summary>
        /// <param name="matchId">The identifier.</param>
        public AdminMatchResultProperties GetMatchResultProperties(int matchId)
        {
            // This is a read, so no TransactionScope is opened. The factory's result, including a
            // null, is returned to the caller unchanged.
            Log.Info("AdminMatchProcess.GetMatchResultProperties(int matchId {0})", matchId);
            // The watch starts before the try so the finally block can always stop it. If the
            // factory call takes 250 ms and then throws, the error entry is written first and the
            // TimeTaken entry follows with about 00:00:00.25, because finally runs after catch.
            var watch = Stopwatch.StartNew();
            AdminMatchResultProperties result = null;
            try
            {
                // The value is assigned and returned inside the try. The return value is fixed
                // first, then the finally block stops the watch and logs the time before control
                // reaches the caller.
                result = AdminFactoryHelper.AdminMatchF.GetMatchResultProperties(matchId);
                return result;
            }
            catch (Exception ex)
            {
                // A bare throw after logging keeps the original exception and its stack trace.
                // Callers see the factory's exception itself, not a wrapped one, and it has
                // already been logged once here.
                Log.Error("AdminMatchProcess.GetMatchResultProperties", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetMatchResultProperties - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Saves the match result properties.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="matchResultProperties">The match result properties.</param>
        /// <param name="user">The user.</param>
        public void SaveMatchResultProperties(int matchId, AdminMatchResultProperties matchResultProperties, AdminUserListable user)
        {
            // The objects are formatted into the log through their ToString output, so the entry
            // shows whatever those types render for the properties and the user.
            Log.Info("AdminMatchProcess.SaveMatchResultProperties(int matchId {0}, AdminMatchResultProperties matchResultProperties {1}, AdminUserListable user {2})", matchId, matchResultProperties, user);
            var watch = Stopwatch.StartNew();
            try
            {
                // RequiresNew opens a transaction that is independent of any ambient one the
                // caller holds. Leaving the using block without calling Complete disposes the
                // scope uncommitted, so the save rolls back; this happens, for example, when the
                // factory throws.
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.SaveMatchResultProperties(matchId, matchResultProperties, user);
                    // Disposal commits only once this line is reached. An exception before it
                    // leaves the write rolled back, and the catch below logs and rethrows it.
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.SaveMatchResultProperties", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.SaveMatchResultProperties - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Gets the match result.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="language">The language.</param>
        public AdminMatchResult GetMatchResult(int matchId, AdminLanguage language)
        {
            // This follows the same read pattern as GetMatchResultProperties, with the language
            // forwarded unchanged alongside the match id.
            Log.Info("AdminMatchProcess.GetMatchResult(int matchId {0}, AdminLanguage language {1})", matchId, language);
            var watch = Stopwatch.StartNew();
            AdminMatchResult result = null;
            try
            {
                result = AdminFactoryHelper.AdminMatchF.GetMatchResult(matchId, language);
                return result;
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.GetMatchResult", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetMatchResult - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Saves the match result.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="matchResult">The match result.</param>
        /// <param name="user">The user.</param>
        public void SaveMatchResult(int matchId, AdminMatchResult matchResult, AdminUserListable user)
        {
            // Two stages run in a fixed order: the result is committed in its own transaction
            // first, then the score notification is saved.
            Log.Info("AdminMatchProcess.SaveMatchResult(int matchId {0}, AdminMatchResult matchResult {1}, AdminUserListable user {2})", matchId, matchResult, user);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.SaveMatchResult(matchId, matchResult, user);
                    transactionScope.Complete();
                }
                
                // This call runs after the scope has been disposed and committed. If it throws,
                // the saved result stays committed, and the exception is still logged and rethrown
                // to the caller.
                AdminFactoryHelper.AdminNotificationF.SaveNotificationMatchScore(matchId, matchResult);
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.SaveMatchResult", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.SaveMatchResult - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Saves the match result row.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="matchResult">The match result.</param>
        /// <param name="matchResultRow">The match result row.</param>
        /// <param name="user">The user.</param>
        public void SaveMatchResultRow(int matchId, AdminMatchResult matchResult, AdminMatchResultRow matchResultRow, AdminUserListable user)
        {
            // The parent result is passed alongside the single row and the user, the same argument
            // shape that DeleteMatchResultRow uses, inside one RequiresNew transaction.
            Log.Info("AdminMatchProcess.SaveMatchResultRow(int matchId {0}, AdminMatchResult matchResult {1}, AdminMatchResultRow matchResultRow {2}, AdminUserListable user {3})", matchId, matchResult, matchResultRow, user);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.SaveMatchResultRow(matchId, matchResult, matchResultRow, user);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.SaveMatchResultRow", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.SaveMatchResultRow - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Deletes the match result row.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="matchResult">The match result.</param>
        /// <param name="matchResultRow">The match result row.</param>
        /// <param name="user">The user.</param>
        public void DeleteMatchResultRow(int matchId, AdminMatchResult matchResult, AdminMatchResultRow matchResultRow, AdminUserListable user)
        {
            // The arguments mirror SaveMatchResultRow. The delete commits only if the factory
            // returns normally; otherwise the scope is disposed uncompleted and rolled back.
            Log.Info("AdminMatchProcess.DeleteMatchResultRow(int matchId {0}, AdminMatchResult matchResult {1}, AdminMatchResultRow matchResultRow {2}, AdminUserListable user {3})", matchId, matchResult, matchResultRow, user);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.DeleteMatchResultRow(matchId, matchResult, matchResultRow, user);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.DeleteMatchResultRow", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.DeleteMatchResultRow - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Gets the match result row.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="matchResult">The match result.</param>
        /// <param name="matchResultRow">The match result row.</param>
        public AdminMatchResultRow GetMatchResultRow(int matchId, ref AdminMatchResult matchResult, AdminMatchResultRow matchResultRow)
        {
            // The log line is written before the factory call, so it records matchResult as the
            // caller passed it, not any object the factory puts in its place.
            Log.Info("AdminMatchProcess.GetMatchResultRow(int matchId {0}, AdminMatchResult matchResult {1}, AdminMatchResultRow matchResultRow {2})", matchId, matchResult, matchResultRow);
            var watch = Stopwatch.StartNew();
            AdminMatchResultRow result = null;
            try
            {
                // matchResult is forwarded by ref, so an object the factory assigns to it also
                // replaces the caller's variable. The caller gets that object in addition to the
                // returned row.
                result = AdminFactoryHelper.AdminMatchF.GetMatchResultRow(matchId, ref matchResult, matchResultRow);
                return result;
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.GetMatchResultRow", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetMatchResultRow - TimeTaken {0}", watch.Elapsed);
            }
        }
        #endregion

        #region MatchAction

        /// <summary>
        /// Gets the match actions.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="language">The language.</param>
        public AdminMatchAction[] GetMatchActions(int matchId, AdminLanguage language)
        {
            // The third factory argument is null here. That is the only difference from
            // GetFilteredMatchActions, which passes the configured action list in that position.
            Log.Info("AdminMatchProcess.GetMatchActions(int matchId {0}, AdminLanguage language {1})", matchId, language);
            var watch = Stopwatch.StartNew();
            AdminMatchAction[] result = null;
            try
            {
                result = AdminFactoryHelper.AdminMatchF.GetMatchActions(matchId, language, null);
                return result;
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.GetMatchActions", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetMatchActions - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Gets the filtered match actions.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="language">The language.</param>
        public AdminMatchAction[] GetFilteredMatchActions(int matchId, AdminLanguage language)
        {
            Log.Info("AdminMatchProcess.GetFilteredMatchActions(int matchId {0}, AdminLanguage language {1})", matchId, language);
            var watch = Stopwatch.StartNew();
            AdminMatchAction[] result = null;
            try
            {
                // Settings.Default.CommentableActions is read and converted to an array on every
                // call. The filter therefore follows the current settings value, not a value
                // captured earlier.
                result = AdminFactoryHelper.AdminMatchF.GetMatchActions(matchId, language, Settings.Default.CommentableActions.ToArray());
                return result;
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.GetFilteredMatchActions", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetFilteredMatchActions - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Gets the match action.
        /// </summary>
        /// <param name="netsportActionId">The netsport action identifier.</param>
        /// <param name="externalActionId">The external action identifier.</param>
        /// <param name="language">The language.</param>
        public AdminMatchAction GetMatchAction(int? netsportActionId, int? externalActionId, AdminLanguage language)
        {
            // Either of the two nullable identifiers may be supplied. Both are forwarded as given,
            // and the choice between them when both or neither are set is left to the factory.
            Log.Info("AdminMatchProcess.GetMatchAction(int? netsportActionId {0}, int? externalActionId {1}, AdminLanguage language {2})", netsportActionId, externalActionId, language);
            var watch = Stopwatch.StartNew();
            AdminMatchAction result = null;
            try
            {
                result = AdminFactoryHelper.AdminMatchF.GetMatchAction(netsportActionId, externalActionId, language);
                return result;
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.GetMatchAction", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetMatchAction - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Saves the match action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="user">The user.</param>
        public void SaveMatchAction(AdminMatchAction action, AdminUserContactable user)
        {
            // The action is committed in its own transaction before the standing check. A failure
            // while looking up associations or generating the standing leaves the action saved,
            // but it still surfaces to the caller as an exception.
            Log.Info("AdminMatchProcess.SaveMatchAction(AdminMatchAction action {0}, AdminUserContactable user {1})", action, user);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // Only the action goes to the factory save. The user is used later, for the
                    // standing regeneration.
                    AdminFactoryHelper.AdminMatchF.SaveMatchAction(action);
                    transactionScope.Complete();
                }

                // Goal scorers standings
                if ((int)action.Code == 7 || (int)action.Code == 10)
                {
                    // This follows the association from the match to its competition and takes the
                    // first entry. A match associated with competitions A and B uses only A,
                    // whichever the factory returns first, and an empty result throws here, so no
                    // standing is generated.
                    int competitionId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, action.MatchId, AdminDataType.Competition)[0].NetsportId;
                    // From the competition it moves on to its sport, again taking the first
                    // association. Its NetsportId is compared with the Football value of the Sport
                    // enum on the next line.
                    int sportId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Competition, competitionId, AdminDataType.Sport)[0].NetsportId;
                    // The standing is regenerated only when the sport matches Football. For any
                    // other sport both lookups still run, but nothing further happens after them.
                    if (sportId == (int)com.dranelio.enums.Sport.Football)
                        AdminProcessHelper.AdminStandingP.GenerateGoalScorerStanding(competitionId, user);
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.SaveMatchAction", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.SaveMatchAction - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Deletes the match action.
        /// </summary>
        /// <param name="netsportActionId">The netsport action identifier.</param>
        /// <param name="externalActionId">The external action identifier.</param>
        public void DeleteMatchAction(int? netsportActionId, int? externalActionId)
        {
            // The nullable identifier pair is the same as in GetMatchAction. The delete itself is
            // the only step; nothing else runs after the commit.
            Log.Info("AdminMatchProcess.DeleteMatchAction(int? netsportActionId {0}, int? externalActionId {1})", netsportActionId, externalActionId);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.DeleteMatchAction(netsportActionId, externalActionId);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.DeleteMatchAction", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.DeleteMatchAction - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Deletes the match action position.
        /// </summary>
        /// <param name="netsportActionId">The netsport action identifier.</param>
        /// <param name="positionCode">The position code.</param>
        public void DeleteMatchActionPosition(int netsportActionId, int positionCode)
        {
            // Both arguments are non-nullable here, so the caller must already hold the netsport
            // action id, not an external one, plus the position code to remove.
            Log.Info("AdminMatchProcess.DeleteMatchActionPosition(int netsportActionId {0}, int positionCode {1})", netsportActionId, positionCode);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.DeleteMatchActionPosition(netsportActionId, positionCode);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.DeleteMatchActionPosition", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.DeleteMatchActionPosition - TimeTaken {0}", watch.Elapsed);
            }
        }

        #endregion

        #region MatchGroupTimeGap

        /// <summary>
        /// Saves the group time gap.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="matchResultProperties">The match result properties.</param>
        public void SaveGroupTimeGap(AdminGroupTimeGap group, AdminMatchResultProperties matchResultProperties)
        {
            // The group is logged and saved through the factory in its own RequiresNew
            // transaction.
            Log.Info("AdminMatchProcess.SaveGroupTimeGap(AdminGroupTimeGap group {0})", group);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.SaveGroupTimeGap(group);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.SaveGroupTimeGap", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.SaveGroupTimeGap - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Deletes the group time gap.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="groupId">The group identifier.</param>
        /// <param name="groupPersonId">The group person identifier.</param>
        public void DeleteGroupTimeGap(int matchId, int groupId, int groupPersonId)
        {
            // All three ids are forwarded together to the factory inside one new transaction.
            Log.Info("AdminMatchProcess.SaveGroupTimeGap(matchId {0}, groupId {1}, groupPersonId {2})", matchId, groupId, groupPersonId);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.DeleteGroupTimeGap(matchId, groupId, groupPersonId);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.DeleteGroupTimeGap", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.DeleteGroupTimeGap - TimeTaken {0}", watch.Elapsed);
            }
        }
        #endregion

        #region MatchSubMatch
        /// <summary>
        /// Gets the sub match netsport identifier.
        /// </summary>
        /// <param name="externalId">The external identifier.</param>
        public int? GetSubMatchNetsportId(int externalId)
        {
            // The return type is nullable and the factory's value passes through unchanged, so
            // callers must handle a null result.
            Log.Info("AdminMatchProcess.GetSubMatchNetsportId(int externalId {0})", externalId);
            var watch = Stopwatch.StartNew();
            int? result = null;
            try
            {
                result = AdminFactoryHelper.AdminMatchF.GetSubMatchNetsportId(externalId);
                return result;
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.GetSubMatchNetsportId", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetSubMatchNetsportId - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Gets the container match netsport identifier.
        /// </summary>
        /// <param name="netsportSubMatchId">The netsport sub match identifier.</param>
        /// <param name="externalSubMatchId">The external sub match identifier.</param>
        public int? GetContainerMatchNetsportId(int? netsportSubMatchId, int? externalSubMatchId)
        {
            // It accepts either form of the sub-match id, as DeleteSubMatch does. Both nullable
            // arguments and the nullable result pass through without any checks here.
            Log.Info("AdminMatchProcess.GetContainerMatchNetsportId(int? netsportSubMatchId {0}, int? externalSubMatchId {1})", netsportSubMatchId, externalSubMatchId);
            var watch = Stopwatch.StartNew();
            int? result = null;
            try
            {
                result = AdminFactoryHelper.AdminMatchF.GetContainerMatchNetsportId(netsportSubMatchId, externalSubMatchId);
                return result;
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.GetContainerMatchNetsportId", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetContainerMatchNetsportId - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Saves the sub match.
        /// </summary>
        /// <param name="subMatch">The sub match.</param>
        /// <param name="user">The user.</param>
        public void SaveSubMatch(AdminSubMatch subMatch, AdminUserListable user)
        {
            // The sub-match and the user go to the factory inside one RequiresNew transaction,
            // which commits only if the save returns normally.
            Log.Info("AdminMatchProcess.SaveSubMatch(AdminSubMatch subMatch {0}, AdminUserListable user {1})", subMatch, user);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.SaveSubMatch(subMatch, user);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.SaveSubMatch", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.SaveSubMatch - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Deletes the sub match.
        /// </summary>
        /// <param name="netsportSubMatchId">The netsport sub match identifier.</param>
        /// <param name="externalSubMatchId">The external sub match identifier.</param>
        /// <param name="user">The user.</param>
        public void DeleteSubMatch(int? netsportSubMatchId, int? externalSubMatchId, AdminUserListable user)
        {
            // The nullable id pair matches GetContainerMatchNetsportId. The user is forwarded with
            // the delete, and the removal commits only when the factory returns without throwing.
            Log.Info("AdminMatchProcess.DeleteSubMatch(int? netsportSubMatchId {0}, int? externalSubMatchId {1}, AdminUserListable user {2})", netsportSubMatchId, externalSubMatchId, user);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.DeleteSubMatch(netsportSubMatchId, externalSubMatchId, user);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.DeleteSubMatch", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.DeleteSubMatch - TimeTaken {0}", watch.Elapsed);
            }
        }
        #endregion

        #region MatchLivebox

        /// <summary>
        /// Gets the livebox match.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="matchId">The match identifier.</param>
        public AdminMatchLivebox GetLiveboxMatch(AdminLanguage language, int matchId)
        {
            // The parameter order here is language then matchId, the reverse of GetMatchResult.
            // Because the two types differ, a call with swapped arguments fails to compile rather
            // than misbehaving at run time.
            Log.Info("AdminMatchProcess.GetLiveboxMatch(AdminLanguage language {0}, int matchId {1})", language, matchId);
            var watch = Stopwatch.StartNew();
            AdminMatchLivebox result = null;
            try
            {
                result = AdminFactoryHelper.AdminMatchF.GetLiveboxMatch(language, matchId);
                return result;
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.GetLiveboxMatch", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetLiveboxMatch - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Gets the livebox matches.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="date">The date.</param>
        public AdminMatchLivebox[] GetLiveboxMatches(AdminLanguage language, DateTime? date)
        {
            // A null date is forwarded as null; this method applies no default. The array from the
            // factory is returned as is.
            Log.Info("AdminMatchProcess.GetLiveboxMatches(AdminLanguage language {0}, DateTime? date {1})", language, date);
            var watch = Stopwatch.StartNew();
            AdminMatchLivebox[] results = null;
            try
            {
                results = AdminFactoryHelper.AdminMatchF.GetLiveboxMatches(language, date);
                return results;
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.GetLiveboxMatches", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.GetLiveboxMatches - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Saves the livebox matches.
        /// </summary>
        /// <param name="matches">The matches.</param>
        /// <param name="user">The user.</param>
        public void SaveLiveboxMatches(AdminMatchLivebox[] matches, AdminUserListable user)
        {
            // The array is logged through StringUtil.ArrayToString, because an array's own
            // ToString prints only its type name, not its elements.
            Log.Info("AdminMatchProcess.SaveLiveboxMatches(AdminMatchLivebox[] matches {0}, AdminUserListable user {1})", StringUtil.ArrayToString(matches), user);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // The whole array is saved in a single factory call inside one scope. If that
                    // call throws partway, Complete is never reached and the writes made within
                    // this scope roll back together.
                    AdminFactoryHelper.AdminMatchF.SaveLiveboxMatches(matches, user);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.SaveLiveboxMatches", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.SaveLiveboxMatches - TimeTaken {0}", watch.Elapsed);
            }
        }
        #endregion

        /// <summary>
        /// Deletes the match period time.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="statusId">The status identifier.</param>
        public void DeleteMatchPeriodTime(int matchId, int statusId)
        {
            // The period-time entry to remove is addressed by match id and status id. The delete
            // commits in its own transaction.
            Log.Info("AdminMatchProcess.DeleteMatchPeriodTime(int matchId {0}, int statusId {1})", matchId, statusId);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.DeleteMatchPeriodTime(matchId, statusId);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.DeleteMatchPeriodTime", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.DeleteMatchPeriodTime - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Inserts the match period time.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="statusId">The status identifier.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="endTime">The end time.</param>
        /// <param name="currentPeriodTimeNotPlayed">The current period time not played.</param>
        /// <param name="currentPeriodTimePlayed">The current period time played.</param>
        public void InsertMatchPeriodTime(int matchId, int statusId, DateTime? startTime, DateTime? endTime, long? currentPeriodTimeNotPlayed, long? currentPeriodTimePlayed)
        {
            // Every time value is nullable and forwarded unchanged, so any of the start, the end
            // or the two durations can be absent. No unit conversion or range check is applied to
            // the long durations here.
            Log.Info("AdminMatchProcess.InsertMatchPeriodTime(int matchId {0}, int statusId {1}, DateTime? startTime {2}, DateTime? endTime {3}, long? currentPeriodTimeNotPlayed {4}, long? currentPeriodTimePlayed {5})", matchId, statusId, startTime, endTime, currentPeriodTimeNotPlayed, currentPeriodTimePlayed);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.InsertMatchPeriodTime(matchId, statusId, startTime, endTime, currentPeriodTimeNotPlayed, currentPeriodTimePlayed);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.InsertMatchPeriodTime", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.InsertMatchPeriodTime - TimeTaken {0}", watch.Elapsed);
            }
        }


        /// <summary>
        /// Saves the match picture.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="pictureId">The picture identifier.</param>
        /// <param name="language">The language.</param>
        /// <param name="user">The user.</param>
        public void SaveMatchPicture(int matchId, int pictureId, AdminLanguage language, AdminUserListable user)
        {
            // The match, picture and language are forwarded to the factory inside one RequiresNew
            // transaction.
            Log.Info("AdminLiveProcess.SaveMatchPicture(int matchId {0}, int pictureId {1}, AdminLanguage language {2}, AdminUserListable user {3})", matchId, pictureId, language, user);
            var watch = Stopwatch.StartNew();
            try
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminMatchF.SaveMatchPicture(matchId, pictureId, language);
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminLiveProcess.SaveMatchPicture", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Debug("AdminLiveProcess.SaveMatchPicture - TimeTaken {0}", watch.Elapsed);
            }
        }

        /// <summary>
        /// Adds a sitemap reference for a newly created match.
        /// </summary>
        /// <param name="adminEntity">The admin entity.</param>
        /// <param name="addedAssociations">The added associations.</param>
        /// <param name="removedAssociations">The removed associations.</param>
        /// <param name="modifiedAddInfos">The modified add infos.</param>
        /// <param name="user">The user.</param>
        /// <param name="checkModificationInfo">if set to <c>true</c> [check modification information].</param>
        /// <param name="resetTranslations">if set to <c>true</c> [reset translations].</param>
        /// <param name="isUpdate">if set to <c>true</c> [is update].</param>
        protected override void AfterSaveAdminEntity(AdminMatchEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            // The sitemap reference is added only when isUpdate is false, that is, for a new
            // match. An update leaves the sitemap untouched here.
            if (!isUpdate)
            {
                // The sitemap reference uses the entity's modification date, so ModificationInfo
                // must be set by the time this runs. A null ModificationInfo throws before the
                // sitemap call.
                var edoModificationDate = adminEntity.ModificationInfo.Date;
                AdminProcessHelper.AdminSitemapP.AddSiteMapReference(adminEntity, null, edoModificationDate, null);
            }
        }

        #region LINEUP - TMP - LEFTOVER
        /// <summary>
        /// Cleanups the dranelio lineup leftovers.
        /// </summary>
        /// <param name="matchId">The match identifier.</param>
        public void CleanupDranelioLineup(int matchId)
        {
            // No TransactionScope is opened here, unlike the other writes in this class. Any
            // ambient transaction the caller holds stays in effect during the factory call.
            Log.Info("AdminMatchProcess.CleanupDranelioLineup(int matchId {0})", matchId);
            var watch = Stopwatch.StartNew();
            try
            {
                // The cleanup is a single factory call. Its failure is logged and rethrown like
                // the other operations, and nothing is returned.
                AdminFactoryHelper.AdminMatchF.CleanupDranelioLineup(matchId);
            }
            catch (Exception ex)
            {
                Log.Error("AdminMatchProcess.CleanupDranelioLineup", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminMatchProcess.CleanupDranelioLineup - TimeTaken {0}", watch.Elapsed);
            }
        }
        #endregion

        /// <summary>
        /// This is a bare pass-through with no logging, timing or error handling. Exceptions from
        /// the factory reach the caller without an error entry from this class.
        /// </summary>
        public List<AdminAutolinksEntity> GetLinkedMatches(int eventId, AdminDataType type, List<AdminEntityReference> participants, AdminLanguage language)
        {
            return AdminFactoryHelper.AdminMatchF.GetLinkedMatches(eventId, type, participants, language);
        }

        /// <summary>
        /// The delegation is as bare as GetLinkedMatches, and the list from the factory is returned
        /// as is.
        /// </summary>
        public List<int> FindMatchIdsWithoutEvent()
        {
            return AdminFactoryHelper.AdminMatchF.FindMatchIdsWithoutEvent();
        }
    }
}
