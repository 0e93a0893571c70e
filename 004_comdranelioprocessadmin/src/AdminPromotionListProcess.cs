/*
 * Adds two promotion container lookups to the generic admin entity process for promotion lists.
 * Each passes its argument straight to the promotion list factory and returns the result. Each
 * logs on entry, logs and rethrows errors, and stops its stopwatch in a finally block, so the time
 * taken is logged on both success and failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;


namespace com.dranelio.process.admin
{
    public class AdminPromotionListProcess : BaseAdminEntityProcess<AdminPromotionListEntity>
    {

        #region Public Methods

        /// <summary>
        /// The nullable parent is forwarded as is, so a null parent reaches the factory unchanged
        /// and the factory decides what it selects.
        /// </summary>
        public List<AdminPromotionContainer> GetAdminPromotionContainer(int? parent)
        {
            Log.Info("AdminPromotionListProcess.GetAdminPromotionContainer()");
            var swatch = Stopwatch.StartNew();
            List<AdminPromotionContainer> containers = null;

            try
            {

                containers = AdminFactoryHelper.AdminPromotionListF.GetAdminPromotionContainer(parent);

                return containers;

            }
            catch (Exception ex)
            {
                Log.Error("AdminPromotionListProcess.GetAdminPromotionContainer", ex);
                throw;
            }
            finally
            {
                swatch.Stop();
                Log.Info("AdminPromotionListProcess.GetAdminPromotionContainer - TimeTaken {0}", swatch.Elapsed);

            }
        }

        /// <summary>
        /// Returns whatever the factory gives for one promotion list id, without checking the
        /// result.
        /// </summary>
        public AdminPromotionContainer GetAdminPromotionListContainer(int promotionList)
        {
            Log.Info("AdminPromotionListProcess.GetAdminPromotionListContainer()");
            var swatch = Stopwatch.StartNew();
            AdminPromotionContainer containers = null;

            try
            {

                containers = AdminFactoryHelper.AdminPromotionListF.GetAdminPromotionListContainer(promotionList);

                return containers;

            }
            catch (Exception ex)
            {
                Log.Error("AdminPromotionListProcess.GetAdminPromotionListContainer", ex);
                throw;
            }
            finally
            {
                swatch.Stop();
                Log.Info("AdminPromotionListProcess.GetAdminPromotionListContainer - TimeTaken {0}", swatch.Elapsed);

            }
        }

        #endregion
    }
}
