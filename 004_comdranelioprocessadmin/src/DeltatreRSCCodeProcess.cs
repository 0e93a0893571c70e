/*
 * Looks up RSC codes for a discipline code and a day through a new factory created on each call
 * and returns the result unchanged. Entry, errors and elapsed time are logged around the lookup.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using com.dranelio.factory.admin;
using com.dranelio.business.admin;
using com.dranelio.logging;

namespace com.dranelio.process.admin
{
    public class DeltatreRSCCodeProcess
    {

        //
        // --- PUBLIC METHODS
        //

        #region Public Methods

        public ObservableCollection<RSCCode> GetDeltatreRSCCodes(
            string discipline_code, int day)
        {
            Log.Info("DeltatreRSCCodeProcess.GetDeltatreRSCCodes()");
            var swatch = Stopwatch.StartNew();
            ObservableCollection<RSCCode> deltatreRSCCodes = null;

            try
            {

                // discipline_code and day are forwarded without checks, so null or out-of-range
                // values are left for the factory to handle.
                deltatreRSCCodes = new DeltatreRSCCodeFactory().GetDeltatreRSCCodes(discipline_code, day);

                return deltatreRSCCodes;

            }
            catch (Exception ex)
            {
                Log.Error("DeltatreRSCCodeProcess.GetDeltatreRSCCodes", ex);
                throw;
            }
            finally
            {
                swatch.Stop();
                Log.Info("DeltatreRSCCodeProcess.GetDeltatreRSCCodes - TimeTaken {0}", swatch.Elapsed);

            }
        }

        #endregion

    }
}
