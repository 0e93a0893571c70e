/*
 * Passes promotion operations for a container through to
 * AdminFactoryHelper.AdminPromotionPublicationF: listing its partners, listing a partner's
 * promotions in a language, and saving a set of promotions. Each method logs its arguments and
 * elapsed time at Info, and it logs then rethrows any exception. No transaction scope is opened
 * here, so any transaction around the save belongs to the factory or the caller.
 */
using System;
using com.dranelio.logging;
using System.Diagnostics;
using System.Collections.Generic;
using com.dranelio.toolkit;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;

namespace com.dranelio.process.admin
{
    public class AdminPromotionPublicationProcess
    {
        public AdminPromotionPartner[] GetAdminPromotionPartners(AdminPromotionContainer container)
        {
            Log.Info("AdminPromotionPublicationProcess.GetAdminPromotionPartners(AdminPromotionContainer container {0})", container);
            Stopwatch watch = Stopwatch.StartNew();
            AdminPromotionPartner[] partners = null;

            try
            {
                partners = AdminFactoryHelper.AdminPromotionPublicationF.GetAdminPromotionPartners(container);
                // Returning inside the try block still runs the finally block, so the elapsed time
                // is logged before the value reaches the caller.
                return partners;
            }
            catch (Exception ex)
            {
                Log.Error("AdminPromotionPublicationProcess.GetAdminPromotionPartners", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminPromotionPublicationProcess.GetAdminPromotionPartners - TimeTaken {0}", watch.Elapsed);
            }
        }

        public AdminPublicationPromotion[] GetAdminPublicationPromotions(AdminPromotionContainer container, AdminLanguage language, AdminPartner partnerCode)
        {
            Log.Info("AdminPromotionPublicationProcess.GetAdminPublicationPromotions(AdminPromotionContainer container {0}, AdminLanguage language {1}, AdminPartner partnerCode {2})", container, language, partnerCode);
            Stopwatch watch = Stopwatch.StartNew();
            AdminPublicationPromotion[] promotions = null;

            try
            {
                // The arguments go in the order container, language, partner.
                promotions = AdminFactoryHelper.AdminPromotionPublicationF.GetAdminPublicationPromotions(container, language, partnerCode);
                return promotions;
            }
            catch (Exception ex)
            {
                Log.Error("AdminPromotionPublicationProcess.GetAdminPublicationPromotions", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminPromotionPublicationProcess.GetAdminPublicationPromotions - TimeTaken {0}", watch.Elapsed);
            }
        }

        public void SaveAdminPublicationPromotions(AdminPromotionContainer container, AdminPartner partnerCode, AdminLanguage language, IEnumerable<AdminPublicationPromotion> promotions)
        {
            // The promotions are passed through StringUtil.ArrayToString only to build the log
            // message.
            Log.Info("AdminPromotionPublicationProcess.SaveAdminPublicationPromotions(AdminPromotionContainer container {0}, AdminPartner partnerCode {1}, AdminLanguage language {2}, IEnumerable<AdminPublicationPromotion> promotions {3})", container, partnerCode, language, StringUtil.ArrayToString(promotions));
            Stopwatch watch = Stopwatch.StartNew();

            try
            {
                // The save takes its arguments in the order container, partner, language, which
                // differs from the read method's order. Check the order when editing either call.
                AdminFactoryHelper.AdminPromotionPublicationF.SaveAdminPublicationPromotions(container, partnerCode, language, promotions);
            }
            catch (Exception ex)
            {
                Log.Error("AdminPromotionPublicationProcess.SaveAdminPublicationPromotions", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminPromotionPublicationProcess.SaveAdminPublicationPromotions - TimeTaken {0}", watch.Elapsed);
            }
        }
    }
}
