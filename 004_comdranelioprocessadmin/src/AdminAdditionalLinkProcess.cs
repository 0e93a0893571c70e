/*
 * Each public method here passes a call to the additional-link factory while logging its arguments
 * at Info, timing it with a Stopwatch, logging any exception before rethrowing it, and logging the
 * elapsed time in the finally block. The per-entity link lookup runs inside its own new
 * transaction scope. The list of link types is read straight from a static field on the factory,
 * with no transaction.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Transactions;
using com.dranelio.business.admin;
using com.dranelio.factory.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;

namespace com.dranelio.process.admin
{
    public class AdminAdditionalLinkProcess
    {
        public ObservableCollection<AdminAdditionalLink> GetAdminAdditionalLinks(IAdminReference entity, AdminLanguage language, AdminAdditionalLinkType type)
        {
            Log.Info("AdminAdditionalLinkProcess.GetAdminAdditionalLinks(IAdminReference entity {0}, AdminLanguage language {1}, AdminAdditionalLinkType type {2})", entity, language, type);
            Stopwatch watch = Stopwatch.StartNew();
            ObservableCollection<AdminAdditionalLink> adminAdditionalLinks = null;

            try
            {
                // RequiresNew gives this read its own transaction, separate from any ambient one
                // the caller holds; Complete runs only after the factory returns, so an exception
                // leaves the scope uncommitted when it is disposed.
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    adminAdditionalLinks = AdminFactoryHelper.AdminAdditionalLinkF.GetAdminAdditionalLinks(entity, language, type);
                    transaction.Complete();                    
                }
                // The return comes after the scope is disposed, so the collection reaches the
                // caller only once the transaction has ended.
                return adminAdditionalLinks;                
            }
            catch (Exception ex)
            {
                Log.Error("AdminAdditionalLinkProcess.GetAdminAdditionalLinks", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminAdditionalLinkProcess.GetAdminAdditionalLinks - TimeTaken {0}", watch.Elapsed);
            }
        }

        public AdminAdditionalLinkType[] GetAdminAdditionalLinkTypes()
        {
            Log.Info("AdminAdditionalLinkProcess.GetAdminAdditionalLinkTypes()");
            Stopwatch watch = Stopwatch.StartNew();
            AdminAdditionalLinkType[] adminAdditionalLinkTypes = null;

            try
            {                
                // The local gets the same array reference the static factory field holds, so a
                // caller that changes the returned elements changes what every later caller sees.
                adminAdditionalLinkTypes = AdminAdditionalLinkFactory.adminAdditionalLinkTypes;
                return adminAdditionalLinkTypes;
            }
            catch (Exception ex)
            {
                Log.Error("AdminAdditionalLinkProcess.GetAdminAdditionalLinkTypes", ex);
                throw;
            }
            finally
            {
                watch.Stop();
                Log.Info("AdminAdditionalLinkProcess.GetAdminAdditionalLinkTypes - TimeTaken {0}", watch.Elapsed);
            }
        }
    } 
}
