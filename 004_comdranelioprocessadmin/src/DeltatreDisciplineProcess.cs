/*
 * Reads the list of disciplines through a new factory created on each call and returns it
 * unchanged. Entry and elapsed time are logged, and errors are logged and then rethrown. The class
 * keeps no state between calls.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;

using com.dranelio.charon;
using com.dranelio.factory.admin;
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
    public class DeltatreDisciplineProcess
    {

        //
        // --- PUBLIC METHODS
        //

        #region Public Methods

        public ObservableCollection<Discipline> GetDeltatreDisciplines()
        {
            Log.Info("DeltatreDisciplineProcess.GetDeltatreDisciplines()");
            var swatch = Stopwatch.StartNew();
            ObservableCollection<Discipline> deltatreDisciplines = null;

            try
            {

                // A new factory per call means nothing is cached here; every request goes back to
                // the factory.
                deltatreDisciplines = new DeltatreDisciplineFactory().GetDeltatreDisciplines();

                return deltatreDisciplines;
                 
            }
            catch (Exception ex)
            {
                Log.Error("DeltatreDisciplineProcess.GetDeltatreDisciplines", ex);
                throw;
            }
            finally
            {
                swatch.Stop();
                Log.Info("DeltatreDisciplineProcess.GetDeltatreDiscipline - TimeTaken {0}", swatch.Elapsed);

            }
        }

        #endregion

    }
}
