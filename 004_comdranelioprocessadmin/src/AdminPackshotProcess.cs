/*
 * Builds the list of packshots from the configuration held by the PackshotConfigCache singleton,
 * turning each configured element into an AdminPackshot with its name, path, default flag and
 * language id. Unlike the other processes, it logs errors and swallows them instead of rethrowing.
 */
using System;
using com.dranelio.business.admin;
using System.Collections.ObjectModel;
using com.dranelio.logging;
using System.Diagnostics;
using System.Transactions;
using com.dranelio.factory.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.process.admin.utils.config;
using com.dranelio.toolkit;

namespace com.dranelio.process.admin
{
    public class AdminPackshotProcess
    {      
        public ObservableCollection<AdminPackshot> GetAdminPackshots()
        {
            Log.Info("AdminPackshotProcess.GetAdminPackshots()");
            Stopwatch watch = Stopwatch.StartNew();
            // The collection is created before the try block so the catch block can return it.
            ObservableCollection<AdminPackshot> packshots = new ObservableCollection<AdminPackshot>();
            try
            {
                foreach (PackshotElement item in SingletonHelper<PackshotConfigCache>.Instance.Value.Packshots)
                {
                    packshots.Add(new AdminPackshot(item.Name, item.Path, item.IsDefault, item.LanguageId));
                }

                return packshots;
            }
            catch (Exception ex)
            {
                Log.Error("AdminPackshotProcess.GetAdminPackshots", ex);
                // On failure the partly filled collection is returned; items added before the
                // exception stay in it, and the caller cannot tell the list is incomplete.
                return packshots;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminPackshotProcess.GetAdminPackshots - TimeTaken {0}", watch.Elapsed);
            }
        }
    }
}
