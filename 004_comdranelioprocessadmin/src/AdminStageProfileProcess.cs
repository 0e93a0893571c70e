/*
 * Wraps the admin factory's stage-profile delete, save and fetch calls with logging and timing.
 * Each method logs its arguments at Info, starts a stopwatch, calls
 * AdminFactoryHelper.AdminStageProfileF, logs and rethrows any exception, and logs the elapsed
 * time at Debug in a finally block, so timing is recorded on success and on failure. Delete and
 * save each run in a new transaction scope, while fetch runs outside one.
 */
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using System;
using System.Diagnostics;
using System.Transactions;

namespace com.dranelio.process.admin
{
    public class AdminStageProfileProcess
    {
        public bool DeleteStageProfile(AdminStageProfile stageProfile, AdminLanguage language, AdminUserListable user)
        {
            Log.Info("AdminStageProfileProcess.DeleteStageProfile(AdminStageProfile stageProfile {0}, AdminLanguage language {1}, AdminUserListable user {2})", stageProfile, language, user);
            var sw = Stopwatch.StartNew();
            bool isDeleted = false;

            try
            {
                // RequiresNew starts a transaction apart from any ambient one, so this delete
                // commits or rolls back on its own rather than with the caller's transaction.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // Only the NetsportId is passed on; language and user are logged but not used,
                    // and a null stageProfile throws here and goes through the catch.
                    isDeleted = AdminFactoryHelper.AdminStageProfileF.DeleteStageProfile(stageProfile.NetsportId);

                    // If Complete is not reached, disposing the scope rolls the work back.
                    scope.Complete();
                }

            }
            catch (Exception ex)
            {
                Log.Error("AdminStageProfileProcess.DeleteStageProfile", ex);
                // A bare throw keeps the original stack trace, and isDeleted is never returned on
                // failure.
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminStageProfileProcess.DeleteStageProfile - TimeTaken {0}", sw.Elapsed);
            }

            return isDeleted;
        }

        public AdminStageProfile SaveStageProfile(AdminStageProfile stageProfile, AdminLanguage language, AdminUserListable user)
        {
            Log.Info("AdminStageProfileProcess.SaveStageProfile(AdminStageProfile stageProfile {0}, AdminLanguage language {1}, AdminUserListable user {2})", stageProfile, language, user);
            var sw = Stopwatch.StartNew();
            AdminStageProfile savedStage = null;

            try
            {
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    savedStage = AdminFactoryHelper.AdminStageProfileF.SaveStageProfile(stageProfile,language, user);

                    scope.Complete();
                }

            }
            catch (Exception ex)
            {
                Log.Error("AdminStageProfileProcess.SaveStageProfile", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminStageProfileProcess.SaveStageProfile - TimeTaken {0}", sw.Elapsed);
            }

            return savedStage;
        }

        public AdminStageProfile GetStageProfile(int stageProfileId, AdminLanguage language)
        {
            Log.Info("AdminStageProfileProcess.GetStageProfile(int stageProfileId {0}, AdminLanguage language {1})", stageProfileId, language);
            var sw = Stopwatch.StartNew();


            try
            {
                // Returning inside try still runs the finally block, so the timing is logged
                // before the caller gets the profile.
                return AdminFactoryHelper.AdminStageProfileF.GetStageProfile(stageProfileId, language);

            }
            catch (Exception ex)
            {
                Log.Error("AdminStageProfileProcess.GetStageProfile", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminStageProfileProcess.GetStageProfile - TimeTaken {0}", sw.Elapsed);
            }


        }
    }
}
