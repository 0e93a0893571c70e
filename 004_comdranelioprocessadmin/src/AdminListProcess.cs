/*
 * Read-only lookups over lists are passed through to the list factory, each wrapped in the same
 * pattern. The pattern logs the arguments, times the call, logs and rethrows any error, and always
 * logs the elapsed time. No transaction is opened for these reads.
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
    /// AdminList Process class
    /// </summary>
    public class AdminListProcess : BaseAdminEntityProcess<AdminListEntity>
    {
        ///<summary>
        ///GetBrokenLists
        ///</summary>
        ///<param name="language">language</param>
        public IAdminLocalized[] GetBrokenLists(AdminLanguage language)
        {
            Log.Info("AdminListProcess.GetBrokenLists(AdminLanguage language {0})", language);
            Stopwatch stopWatch = Stopwatch.StartNew();
            // Stays null only if the factory throws, and in that case the method never reaches the
            // return.
            IAdminLocalized[] ret = null;
            try
            {
                ret = AdminFactoryHelper.AdminListF.GetBrokenLists(language);
            }
            catch (Exception e)
            {
                Log.Error("AdminListProcess.GetBrokenLists", e);
                // The bare throw rethrows the original exception with its stack trace after
                // logging.
                throw;
            }
            finally
            {
                // Runs on success and failure, so the timing line is logged even when the call
                // throws.
                stopWatch.Stop();
                Log.Info("AdminListProcess.GetBrokenLists - TimeTaken {0}", stopWatch.Elapsed);
            }

            return ret;
        }

        ///<summary>
        ///GetEntityForList
        ///</summary>
        ///<param name="listId">listId</param>
        ///<param name="entity">entity</param>
        ///<param name="language">language</param>
        public IAdminLocalized GetEntityForList(int listId, IAdminReference entity, AdminLanguage language)
        {
            Log.Info("AdminListProcess.GetEntityForList(int listId {0}, IAdminReference entity {1}, AdminLanguage language {2})", listId, entity, language);
            Stopwatch stopWatch = Stopwatch.StartNew();
            IAdminLocalized ret = null;
            try
            {
                // The arguments go unchanged to the factory, which is left to handle a null
                // entity.
                ret = AdminFactoryHelper.AdminListF.GetEntityForList(listId, entity, language);
            }
            catch (Exception e)
            {
                Log.Error("AdminListProcess.GetEntityForList", e);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminListProcess.GetEntityForList - TimeTaken {0}", stopWatch.Elapsed);
            }

            return ret;
        }
    }
}
