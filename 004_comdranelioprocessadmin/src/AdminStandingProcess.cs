/*
 * Standing results are deleted, and goal scorer standings generated, by passing each request to
 * the standing factory inside its own new transaction. Both methods share the pattern of logging
 * arguments, timing, logging and rethrowing errors, and logging elapsed time.
 */
using System.Diagnostics;
using System.Transactions;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using System;


namespace com.dranelio.process.admin
{
    /// <summary>
    /// AdminStanding Process class
    /// </summary>
    public class AdminStandingProcess : BaseAdminEntityProcess<AdminStandingEntity>
    {
        ///<summary>
        ///DeleteStandingResult
        ///</summary>
        ///<param name="externalId">externalId</param>
        public void DeleteStandingResult(int externalId)
        {
            Log.Info("AdminStandingProcess.DeleteStandingResult(int externalId {0})", externalId);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // RequiresNew isolates the delete from any ambient transaction; it commits only
                // when Complete runs before dispose.
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminStandingF.DeleteStandingResult(externalId);
                    // Skipped when the factory throws, so disposing the scope rolls the delete
                    // back.
                    ts.Complete();
                }
            }
            catch (Exception e)
            {
                Log.Error("AdminStandingProcess.DeleteStandingResult", e);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStandingProcess.DeleteStandingResult - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        ///<summary>
        ///GenerateGoalScorerStanding
        ///</summary>
        ///<param name="eventId">eventId</param>
        ///<param name="user">user</param>
        public void GenerateGoalScorerStanding(int eventId, AdminUserContactable user)
        {
            // The user object is logged through its own string form.
            Log.Info("AdminStandingProcess.GenerateGoalScorerStanding(int eventId {0}, AdminUserContactable user {1})", eventId, user);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // Generation runs in its own transaction, so its writes commit only if the factory
                // call returns normally.
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminStandingF.GenerateGoalScorerStanding(eventId, user);
                    ts.Complete();
                }
            }
            catch (Exception e)
            {
                Log.Error("AdminStandingProcess.GenerateGoalScorerStanding", e);
                // Rethrown unchanged after logging, so the caller sees the original failure.
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminStandingProcess.GenerateGoalScorerStanding - TimeTaken {0}", stopWatch.Elapsed);
            }
        }
    }
}
