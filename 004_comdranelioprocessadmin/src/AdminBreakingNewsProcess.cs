/*
 * Serves breaking news per language. Both read methods first look up, in the static
 * AdminPublicationFactory.AdminPartnersWithBreakingNews dictionary, which partners have breaking
 * news enabled for that language. When the language has no partners there, they return null.
 * SaveBreakingNews calls UpdateBreakingNews and then InsertBreakingNews for the given partners
 * inside one new transaction, so both steps commit or roll back together. DeleteBreakingNews runs
 * that same update call by itself in its own transaction. Every method logs its arguments and
 * elapsed time, and it logs then rethrows failures.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.factory.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using System.Transactions;
using com.dranelio.toolkit;

namespace com.dranelio.process.admin
{
    public class AdminBreakingNewsProcess
    {
        public AdminBreakingNewsEntity[] GetBreakingNews(AdminLanguage adminLanguage)
        {
            Log.Info("AdminBreakingNewsProcess.GetBreakingNews(AdminLanguage adminLanguage {0})", adminLanguage);
            Stopwatch watch = Stopwatch.StartNew();
            AdminBreakingNewsEntity[] breakingNews = null;
            try
            {
                List<AdminPartner> listAdminPartnersWithBreakingNews;
                // TryGetValue sets the out list to null when the language key is absent, so the
                // null check below covers a missing language and a language mapped to a null list
                // the same way.
                AdminPublicationFactory.AdminPartnersWithBreakingNews.TryGetValue(adminLanguage, out listAdminPartnersWithBreakingNews);

                if (listAdminPartnersWithBreakingNews != null)
                {
                    // ToArray hands the factory a new array of the partners, so the factory never
                    // holds the shared dictionary list itself.
                    breakingNews = AdminFactoryHelper.AdminBreakingNewsF.GetBreakingNews(adminLanguage, listAdminPartnersWithBreakingNews.ToArray());
                }
                // When no partners are configured for the language, this returns null, not an
                // empty array, and callers must check for it.
                return breakingNews;
            }
            catch (Exception ex)
            {
                Log.Error("AdminBreakingNewsProcess.GetBreakingNews", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminBreakingNewsProcess.GetBreakingNews - TimeTaken {0}", watch.Elapsed);
            }
        }

        public AdminPartner[] GetPartnersWithBreakingNewsEnable(AdminLanguage adminLanguage)
        {
            // The log entries in this method carry the AdminPublicationProcess prefix, so search
            // the logs under that name to find them.
            Log.Info("AdminPublicationProcess.GetPartnersWithBreakingNewsEnable(AdminLanguage adminLanguage {0})", adminLanguage);
            Stopwatch watch = Stopwatch.StartNew();
            AdminPartner[] listPartner = null;
            try
            {
                List<AdminPartner> listAdminPartnersWithBreakingNews;
                AdminPublicationFactory.AdminPartnersWithBreakingNews.TryGetValue(adminLanguage, out listAdminPartnersWithBreakingNews);
                if (listAdminPartnersWithBreakingNews != null)
                {
                    // The copy from ToArray means that changes a caller makes to the returned
                    // array leave the shared per-language list untouched.
                    listPartner = listAdminPartnersWithBreakingNews.ToArray();
                }
                return listPartner;
            }
            catch (Exception ex)
            {
                Log.Error("AdminPublicationProcess.GetPartnersWithBreakingNewsEnable", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminPublicationProcess.GetPartnersWithBreakingNewsEnable - TimeTaken {0}", watch.Elapsed);
            }
        }

        public void SaveBreakingNews(AdminBreakingNewsEntity breakingNewsEntity, AdminLanguage adminLanguage, AdminPartner[] partners)
        {
            Log.Info("AdminBreakingNewsProcess.SaveBreakingNews(AdminBreakingNewsEntity breakingNewsEntity {0}, AdminLanguage adminLanguage {1}, AdminPartner[] partners {2})", breakingNewsEntity, adminLanguage, StringUtil.ArrayToString(partners));
            Stopwatch watch = Stopwatch.StartNew();

            try
            {
                // Update and insert share one RequiresNew scope: if the insert throws, Complete is
                // never reached and the update is rolled back with it.
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // This is the same call DeleteBreakingNews makes, and it runs before the
                    // insert. A save therefore applies the delete step to the language and
                    // partners before it adds the new entity.
                    AdminFactoryHelper.AdminBreakingNewsF.UpdateBreakingNews(adminLanguage, partners);
                    AdminFactoryHelper.AdminBreakingNewsF.InsertBreakingNews(breakingNewsEntity, adminLanguage, partners);
                    transaction.Complete();
                }
            }
            catch (Exception ex)
            {
                // The error is logged under the AdminNotificationProcess prefix, not this class's
                // name.
                Log.Error("AdminNotificationProcess.SaveBreakingNews", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminBreakingNewsProcess.SaveBreakingNews - TimeTaken {0}", watch.Elapsed);
            }
        }

        public void DeleteBreakingNews(AdminLanguage adminLanguage, AdminPartner[] partners)
        {
            Log.Info("AdminBreakingNewsProcess.DeleteBreakingNews(AdminLanguage adminLanguage {0}, AdminPartner[] partners {1})", adminLanguage, StringUtil.ArrayToString(partners));
            Stopwatch watch = Stopwatch.StartNew();

            try
            {
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // A delete is carried out only through UpdateBreakingNews for the language and
                    // partners; no separate delete call is made.
                    AdminFactoryHelper.AdminBreakingNewsF.UpdateBreakingNews(adminLanguage, partners);
                    transaction.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminBreakingNewsProcess.DeleteBreakingNews", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminBreakingNewsProcess.DeleteBreakingNews - TimeTaken {0}", watch.Elapsed);
            }
        }
    }
}
