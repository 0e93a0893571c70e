/*
 * Runs the live box sorter reads and writes through the admin live box factory, each inside a
 * fresh transaction, with entry, error and timing logs. Both methods use the same shape: log the
 * call, start a stopwatch, do the factory call in a RequiresNew scope, log and rethrow any
 * exception, and log the elapsed time in finally, so timing is written whether the call succeeds
 * or fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using System.Transactions;

namespace com.dranelio.process.admin
{
    public class AdminLiveBoxProcess
    {
        public List<AdminLiveBoxSorter> GetAdminLiveBoxSorters(AdminEntityLocalized entity, AdminLanguage language)
        {
            Log.Info("AdminLiveBoxProcess.GetAdminLiveBoxSorters(AdminEntityLocalized entity {0}, AdminLanguage language {1})", entity, language);

            Stopwatch watch = Stopwatch.StartNew();
            List<AdminLiveBoxSorter> liveBoxSorters = null;

            try
            {
                // RequiresNew gives the read its own transaction rather than joining any ambient
                // one the caller holds.
                using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    liveBoxSorters = AdminFactoryHelper.AdminLiveBoxF.GetAdminLiveBoxSorters(entity, language);
                    // Complete is reached only if the factory call returns, so an exception leaves
                    // the scope uncommitted when it is disposed.
                    scope.Complete();
                }
            }
            catch (Exception e)
            {
                Log.Error("AdminLiveBoxProcess.GetAdminLiveBoxSorters", e);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminLiveBoxProcess.GetAdminLiveBoxSorters - TimeTaken {0}", watch.Elapsed);
            }

            // The result is whatever the factory returned, null included.
            return liveBoxSorters;
        }

        public void SaveAdminLiveBoxSorters(List<AdminLiveBoxSorter> liveBoxSorters, AdminLanguage language)
        {
            Log.Info("AdminLiveBoxProcess.SaveAdminLiveBoxSorters(List<AdminLiveBoxSorter> liveBoxSorters {0}, AdminLanguage language {1})", liveBoxSorters, language);

            Stopwatch watch = Stopwatch.StartNew();

            try
            {
                // As in the read, the save commits only when Complete runs; an exception in the
                // factory call rolls this transaction back without touching a caller's
                // transaction.
                using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminLiveBoxF.SaveAdminLiveBoxSorters(liveBoxSorters, language);
                    scope.Complete();
                }
            }
            catch (Exception e)
            {
                Log.Error("AdminLiveBoxProcess.SaveAdminLiveBoxSorters", e);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminLiveBoxProcess.SaveAdminLiveBoxSorters - TimeTaken {0}", watch.Elapsed);
            }
        }
    }
}
