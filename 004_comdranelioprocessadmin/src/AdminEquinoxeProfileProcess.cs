/*
 * Read-only queries over profile rights, profiles, features and feature properties, added to the
 * generic entity handling inherited from BaseAdminEntityProcess. Each method hands its work to the
 * factory reached through AdminFactoryHelper.AdminEquinoxeProfileF and wraps that call the same
 * way. It logs entry and starts a stopwatch, then turns a non-empty list into an array or returns
 * null. Any exception is logged and rethrown, and the elapsed time is logged afterwards. The
 * methods keep no fields, so they can be called in any order.
 */
using System;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using System.Linq;
using System.Diagnostics;
using com.dranelio.process.admin.utils;

namespace com.dranelio.process.admin
{
    public class AdminEquinoxeProfileProcess : BaseAdminEntityProcess<AdminEquinoxeProfileEntity>
    {
        /// <summary>
        /// The five nullable ids go to the factory's GetRights unchanged. How a null id widens or
        /// narrows the filter is decided there, not in this method.
        /// </summary>
        public AdminEquinoxeProfileRight[] GetProfileRights(int? profileId, int? featureId, int? featurePropertyId, int? lanId, int? spoId)
        {
            Log.Info("AdminEquinoxeProfileProcess.GetProfileRights");
            Stopwatch sw = Stopwatch.StartNew();
            AdminEquinoxeProfileRight[] pRights = null;

            try
            {
                var list = AdminFactoryHelper.AdminEquinoxeProfileF.GetRights(profileId, featureId, featurePropertyId, lanId, spoId);
                // Callers get null, never an empty array, when the factory returns null or no
                // rows, so they must check for null before iterating. For example, a list with
                // zero items yields null, while a list with three items yields a three-element
                // array.
                pRights = list != null && list.Count > 0 ? list.ToArray() : null;                          
                return pRights;
            }
            catch (Exception ex)
            {
                Log.Error("AdminEquinoxeProfileProcess.GetProfileRights", ex);
                // The bare throw keeps the original stack trace, so the failure is logged here and
                // still reaches the caller unchanged.
                throw;
            }
            finally
            {
                // The finally block runs on both the return path and the rethrow path, so the
                // timing line is logged for failed calls too.
                sw.Stop();
                Log.Info("AdminEquinoxeProfileProcess.GetProfileRights - TimeTaken {0}", sw.Elapsed);
            }

        }      

        /// <summary>
        /// Takes no filter and returns whatever set the factory's GetProfiles yields, or null when
        /// that set is empty.
        /// </summary>
        public AdminEquinoxeProfileEntity[] GetProfiles()
        {
            Log.Info("AdminEquinoxeProfileProcess.GetProfiles");
            Stopwatch sw = Stopwatch.StartNew();
            AdminEquinoxeProfileEntity[] pProfiles = null;

            try
            {
                var list = AdminFactoryHelper.AdminEquinoxeProfileF.GetProfiles();             
                pProfiles = list != null && list.Count > 0 ? list.ToArray() : null;                          
                return pProfiles;
            }
            catch (Exception ex)
            {
                Log.Error("AdminEquinoxeProfileProcess.GetProfiles", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEquinoxeProfileProcess.GetProfiles - TimeTaken {0}", sw.Elapsed);
            }

        }

        /// <summary>
        /// Follows the same convert-or-null and log-and-rethrow steps as the other methods, with no
        /// filter arguments.
        /// </summary>
        public AdminEquinoxeFeature[] GetFeatures()
        {
            Log.Info("AdminEquinoxeProfileProcess.GetFeatures");
            Stopwatch sw = Stopwatch.StartNew();
            AdminEquinoxeFeature[] pFeatures = null;

            try
            {
                var list = AdminFactoryHelper.AdminEquinoxeProfileF.GetFeatures();
                pFeatures = list != null && list.Count > 0 ? list.ToArray() : null;
                return pFeatures;
            }
            catch (Exception ex)
            {
                Log.Error("AdminEquinoxeProfileProcess.GetFeatures", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEquinoxeProfileProcess.GetFeatures - TimeTaken {0}", sw.Elapsed);
            }

        }

        /// <summary>
        /// Unlike the ids in GetProfileRights, featureId is not nullable, so every call must name
        /// one feature.
        /// </summary>
        public AdminEquinoxeFeatureProperty[] GetFeaturesProperties(int featureId)
        {
            Log.Info("AdminEquinoxeProfileProcess.GetFeaturesProperties");
            Stopwatch sw = Stopwatch.StartNew();
            AdminEquinoxeFeatureProperty[] pFeaturesProperties = null;

            try
            {
                var list = AdminFactoryHelper.AdminEquinoxeProfileF.GetFeatureProperties(featureId);
                pFeaturesProperties = list != null && list.Count > 0 ? list.ToArray() : null;
                return pFeaturesProperties;
            }
            catch (Exception ex)
            {
                Log.Error("AdminEquinoxeProfileProcess.GetFeaturesProperties", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEquinoxeProfileProcess.GetFeaturesProperties - TimeTaken {0}", sw.Elapsed);
            }

        }
    }
}
