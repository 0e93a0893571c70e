/*
 * Fetches the admin geo-blocking list from the factory layer and returns it unchanged. The call is
 * logged on entry, any failure is logged and rethrown, and the elapsed time is logged in every
 * case. The class holds no state, so each call is independent.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using com.dranelio.factory.admin.utils;
using com.dranelio.business.admin;
using com.dranelio.logging;

namespace com.dranelio.process.admin
{
    public class AdminGeoBlockingProcess
    {

        //
        // --- PUBLIC METHODS
        //

        #region Public Methods

        public ObservableCollection<AdminGeoBlocking> GetAdminGeoBlocking()
        {
            Log.Info("AdminGeoBlockingProcess.GetAdminGeoBlocking()");
            var swatch = Stopwatch.StartNew();
            ObservableCollection<AdminGeoBlocking> geoBlockings = null;

            try
            {

                geoBlockings = AdminFactoryHelper.AdminGeoBlockingF.GetAdminGeoBlockings();

                return geoBlockings;

            }
            catch (Exception ex)
            {
                Log.Error("AdminGeoBlockingProcess.GetAdminGeoBlockings", ex);
                // A bare throw keeps the original stack trace, so callers get the factory's
                // exception after it has been logged.
                throw;
            }
            finally
            {
                swatch.Stop();
                Log.Info("AdminGeoBlockingProcess.GetAdminGeoBlockings - TimeTaken {0}", swatch.Elapsed);

            }
        }

        #endregion

    }
}
