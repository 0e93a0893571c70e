/*
 * Sport live-box settings are read and saved by passing calls through to the sport factory. Each
 * call logs its arguments, times itself, logs and rethrows any error, and logs the elapsed time in
 * a finally block. The save runs in a new transaction of its own, while the two reads use none.
 */
using System.Diagnostics;
using System.Transactions;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.toolkit;
using System;


namespace com.dranelio.process.admin
{
    /// <summary>
    /// AdminSport Process class
    /// </summary>
    public class AdminSportProcess : BaseAdminEntityProcess<AdminSportEntity>
    {
        ///<summary>
        ///GetLiveboxSport
        ///</summary>
        ///<param name="language">language</param>
        ///<param name="sportId">sportId</param>
        public AdminSportLivebox GetLiveboxSport(AdminLanguage language, int sportId)
        {
            Log.Info("AdminSportProcess.GetLiveboxSport(AdminLanguage language {0}, int sportId {1})", language, sportId);
            Stopwatch stopWatch = Stopwatch.StartNew();
            // Remains null only when the factory throws, and then the return is never reached.
            AdminSportLivebox ret = null;
            try
            {
                ret = AdminFactoryHelper.AdminSportF.GetLiveboxSport(language, sportId);
            }
            catch (Exception e)
            {
                Log.Error("AdminSportProcess.GetLiveboxSport", e);
                // Rethrown with the original stack trace after logging.
                throw;
            }
            finally
            {
                // Stopped and logged on both success and failure.
                stopWatch.Stop();
                Log.Info("AdminSportProcess.GetLiveboxSport - TimeTaken {0}", stopWatch.Elapsed);
            }

            return ret;
        }

        ///<summary>
        ///GetLiveboxSports
        ///</summary>
        ///<param name="language">language</param>
        public AdminSportLivebox[] GetLiveboxSports(AdminLanguage language)
        {
            Log.Info("AdminSportProcess.GetLiveboxSports(AdminLanguage language {0})", language);
            Stopwatch stopWatch = Stopwatch.StartNew();
            AdminSportLivebox[] ret = null;
            try
            {
                ret = AdminFactoryHelper.AdminSportF.GetLiveboxSports(language);
            }
            catch (Exception e)
            {
                Log.Error("AdminSportProcess.GetLiveboxSports", e);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminSportProcess.GetLiveboxSports - TimeTaken {0}", stopWatch.Elapsed);
            }

            return ret;
        }

        ///<summary>
        ///SaveLiveboxSports
        ///</summary>
        ///<param name="sports">sports</param>
        public void SaveLiveboxSports(AdminSportLivebox[] sports)
        {
            // The array is logged through StringUtil.ArrayToString, because formatting an array
            // directly would give only its type name.
            Log.Info("AdminSportProcess.SaveLiveboxSports(AdminSportLivebox[] sports {0})", StringUtil.ArrayToString(sports));
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // RequiresNew gives the save its own transaction, apart from any the caller has
                // open, so the factory's writes commit only if it returns normally.
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminSportF.SaveLiveboxSports(sports);
                    // Without this call the scope rolls back on dispose, so an exception before it
                    // leaves the save uncommitted.
                    ts.Complete();
                }
            }
            catch (Exception e)
            {
                Log.Error("AdminSportProcess.SaveLiveboxSports", e);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminSportProcess.SaveLiveboxSports - TimeTaken {0}", stopWatch.Elapsed);
            }
        }
    }
}
