/*
 * Resolves a URL into a link object through the link factory, logging the URL and the elapsed time
 * and logging then rethrowing any failure. Unlike the write paths in sibling processes, it opens
 * no transaction.
 */
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using System;
using System.Diagnostics;

namespace com.dranelio.process.admin
{
    public class AdminLinkProcess
    {
        public BaseAdminLink GetLinkFromUrl(string url)
        {
            Log.Info("AdminLinkProcess.GetLinkFromUrl(string url {0})", url);
            Stopwatch watch = Stopwatch.StartNew();
            BaseAdminLink link = null;

            try
            {
                // The URL is not checked here; a null or empty value goes to the factory as it is.
                link = AdminFactoryHelper.AdminLinkF.GetLinkFromUrl(url); 
            }
            catch (Exception ex)
            {
                Log.Error("AdminLinkProcess.GetLinkFromUrl", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminLinkProcess.GetLinkFromUrl - TimeTaken {0}", watch.Elapsed);
            }

            return link;
        }
    }
}
