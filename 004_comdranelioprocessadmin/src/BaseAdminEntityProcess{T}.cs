/*
 * Wraps the admin factory calls for one entity type in the same envelope each time: a log line
 * with the arguments, a stopwatch, error logging that rethrows, and the elapsed time logged in
 * finally. Each public method looks up its factory through AdminFactoryHelper on every call.
 * Overloads that carry additional-info values use GetAddInfoFactory<T>, and the rest use
 * GetFactory<T>, so the class keeps no state of its own. Saves and deletes run in a fixed order:
 * the Before hook, then an association check (saves only), then the factory write inside a new
 * TransactionScope, then the After hook, which receives whatever the Before hook returned. The
 * default external-entity hooks forward to the T-based hooks, so a subclass that overrides only
 * the T versions sees every save.
 */
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.factory.admin;
using System.Diagnostics;
using System;
using com.dranelio.toolkit;
using System.Collections.Generic;
using com.dranelio.factory.admin.utils;
using System.Transactions;

namespace com.dranelio.process.admin
{
    /// <summary>
    /// T must implement IAdminEntity, which is what lets the save overloads read NetsportId on any
    /// entity passed to them.
    /// </summary>
    public class BaseAdminEntityProcess<T> : BaseAdminEntityProcess where T : IAdminEntity
    {
        /// <summary>
        /// Fetches by internal id and then runs AfterGetAdminEntity on the result. Because the hook
        /// sits inside the try, an exception it throws is logged and rethrown like a factory
        /// failure, and the logged time covers both steps.
        /// </summary>
        public T GetAdminEntity(int netsportId, AdminLanguage language)
        {
            Log.Debug("AdminEntityProcess.GetAdminEntity<{0}>(int netsportId {1}, AdminLanguage language {2})", typeof(T).Name, netsportId, language);

            // The stopwatch starts before the try so that the finally block can always stop it and
            // log the time, whether the call succeeded or threw.
            Stopwatch sw = Stopwatch.StartNew();

            try
            {
                var bef = AdminFactoryHelper.GetFactory<T>().Get(netsportId, language);
                AfterGetAdminEntity(netsportId, language, bef);
                return bef;
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.GetAdminEntity", exc);
                // A bare throw rethrows the original exception with its stack trace intact, so the
                // caller still sees the factory failure after it has been logged here.
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetAdminEntity - TimeTaken {0}", sw.Elapsed);
            }
        }

        /// <summary>
        /// Looks the entity up by a numeric external id and provider and returns the external
        /// wrapper. No After hook runs on this path, unlike the lookup by netsportId.
        /// </summary>
        public AdminExternalEntity<T> GetAdminEntity(int externalId, AdminDataProvider provider, AdminLanguage language)
        {
            Log.Debug("AdminEntityProcess.GetAdminEntity<{0}>(int externalId {1}, AdminDataProvider provider {2}, AdminLanguage language {3})", typeof(T).Name, externalId, provider, language);

            Stopwatch sw = Stopwatch.StartNew();
            // The null start value only satisfies definite assignment; since the catch always
            // rethrows, the return below is reached only after the factory call has assigned the
            // result.
            AdminExternalEntity<T> objectReturn = null;

            try
            {
                objectReturn = AdminFactoryHelper.GetFactory<T>().Get(externalId, provider, language);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.GetAdminEntity", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetAdminEntity - TimeTaken {0}", sw.Elapsed);
            }

            return objectReturn;
        }

        /// <summary>
        /// Same as the numeric external lookup, but for providers whose ids are strings; the
        /// factory's string overload does the lookup.
        /// </summary>
        public AdminExternalEntity<T> GetAdminEntity(string externalId, AdminDataProvider provider, AdminLanguage language)
        {
            Log.Debug("AdminEntityProcess.GetAdminEntity<{0}>(string externalId {1}, AdminDataProvider provider {2}, AdminLanguage language {3})", typeof(T).Name, externalId, provider, language);

            Stopwatch sw = Stopwatch.StartNew();
            AdminExternalEntity<T> objectReturn = null;

            try
            {
                objectReturn = AdminFactoryHelper.GetFactory<T>().Get(externalId, provider, language);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.GetAdminEntity", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetAdminEntity - TimeTaken {0}", sw.Elapsed);
            }

            return objectReturn;
        }

        /// <summary>
        /// Maps an external id from the given provider to the internal netsport id, using the
        /// factory resolved for T.
        /// </summary>
        public int GetNetsportId(int externalId, AdminDataProvider externalProvider)
        {
            Log.Debug("AdminEntityProcess.GetNetsportId<{0}>(int externalId {1}, AdminDataProvider externalProvider {2})", typeof(T).Name, externalId, externalProvider);

            Stopwatch sw = Stopwatch.StartNew();
            // The -1 start value is never returned by this method on its own; the catch rethrows,
            // so the result is always whatever the factory produced.
            int netsportId = -1;

            try
            {
                netsportId = AdminFactoryHelper.GetFactory<T>().GetNetsportId(externalId, externalProvider);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.GetNetsportId", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetNetsportId - TimeTaken {0}", sw.Elapsed);
            }

            return netsportId;
        }

        /// <summary>
        /// String-keyed variant of the external-to-internal id mapping, with the same envelope and
        /// error handling.
        /// </summary>
        public int GetNetsportId(string externalId, AdminDataProvider externalProvider)
        {
            Log.Debug("AdminEntityProcess.GetNetsportId<{0}>(string externalId {1}, AdminDataProvider externalProvider {2})", typeof(T).Name, externalId, externalProvider);

            Stopwatch sw = Stopwatch.StartNew();
            int netsportId = -1;

            try
            {
                netsportId = AdminFactoryHelper.GetFactory<T>().GetNetsportId(externalId, externalProvider);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.GetNetsportId", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetNetsportId - TimeTaken {0}", sw.Elapsed);
            }

            return netsportId;
        }

        public T SaveAdminEntity(T adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            Log.Info("AdminEntityProcess.SaveAdminEntity<{0}>(T adminEntity {1}, List<IBaseAdminAssociationInfo> addedAssociations {2}, List<IBaseAdminAssociationInfo> removedAssociations {3}, AdminUserListable user {4}, bool checkModificationInfo {5}, bool resetTranslations {6})", typeof(T).Name, adminEntity, StringUtil.ArrayToString(addedAssociations), StringUtil.ArrayToString(removedAssociations), user, checkModificationInfo, resetTranslations);

            Stopwatch sw = Stopwatch.StartNew();
            T retVal = default(T);

            try
            {
                // This overload has no additional-info values, so it passes null for them. The
                // object the hook returns is handed unchanged to AfterSaveAdminEntity, which lets
                // a subclass carry state across the save.
                var before = BeforeSaveAdminEntity(adminEntity, addedAssociations, removedAssociations, null, user, checkModificationInfo, resetTranslations);

                // Computed from the entity as submitted, before the factory runs, so the After
                // hook learns whether this was an insert or an update; for example, NetsportId -1
                // gives isUpdate false, an insert.
                var isUpdate = adminEntity.NetsportId != -1;

                var factory = AdminFactoryHelper.GetFactory<T>();
                // Associations are checked before the transaction is opened, so a rejected change
                // throws before any write begins.
                factory.CheckAssociations(adminEntity, addedAssociations, removedAssociations);

                // RequiresNew always opens a fresh transaction apart from any ambient one the
                // caller holds. If Save throws, Complete is skipped and disposing the scope rolls
                // the write back.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    retVal = factory.Save(adminEntity, addedAssociations, removedAssociations, user, checkModificationInfo, resetTranslations);
                    scope.Complete();
                }

                // The After hook runs after the scope is disposed, so the write is already
                // committed. If the hook throws, the save stays in place, but the exception is
                // logged and rethrown and retVal is not returned.
                AfterSaveAdminEntity(retVal, addedAssociations, removedAssociations, null, user, checkModificationInfo, resetTranslations, isUpdate, before);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.SaveAdminEntity", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.SaveAdminEntity - TimeTaken {0}", sw.Elapsed);
            }

            return retVal;
        }

        /// <summary>
        /// Writes only association changes for an entity already stored under netsportId. It calls
        /// no hooks and does not run CheckAssociations, just SaveAssociations inside its own new
        /// transaction.
        /// </summary>
        public void SaveAdminEntityAssociations(int netsportId, AdminLanguage language, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            Log.Info("AdminEntityProcess.SaveAdminEntityAssociations<{0}>(int netsportId {1}, AdminLanguage language {2}, List<IBaseAdminAssociationInfo> addedAssociations {3}, List<IBaseAdminAssociationInfo> removedAssociations {4}, AdminUserListable user {5})", typeof(T).Name, netsportId, language, StringUtil.ArrayToString(addedAssociations), StringUtil.ArrayToString(removedAssociations), user);

            Stopwatch sw = Stopwatch.StartNew();

            try
            {
                var factory = AdminFactoryHelper.GetFactory<T>();

                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    factory.SaveAssociations(netsportId, language, addedAssociations, removedAssociations, user);
                    scope.Complete();
                }
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.SaveAdminEntityAssociations", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.SaveAdminEntityAssociations - TimeTaken {0}", sw.Elapsed);
            }
        }

        /// <summary>
        /// Saves an external-id wrapper and passes isTranslation to both the Before hook and the
        /// factory. The step order is the same as for the plain entity save.
        /// </summary>
        public AdminExternalEntity<T> SaveAdminEntity(AdminExternalEntity<T> adminExternalEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, bool isTranslation, AdminUserListable user)
        {
            Log.Info("AdminEntityProcess.SaveAdminEntity<{0}>(AdminExternalEntity<T> adminExternalEntity {1}, List<IBaseAdminAssociationInfo> addedAssociations {2}, List<IBaseAdminAssociationInfo> removedAssociations {3}, bool isTranslation {4}, AdminUserListable user {5})", typeof(T).Name, adminExternalEntity, StringUtil.ArrayToString(addedAssociations), StringUtil.ArrayToString(removedAssociations), isTranslation, user);

            Stopwatch sw = Stopwatch.StartNew();
            AdminExternalEntity<T> retVal = null;

            try
            {
                // With the default hook, a null adminExternalEntity fails here when .Entity is
                // read; that exception is logged and rethrown before any write happens.
                var before = BeforeSaveAdminEntity(adminExternalEntity, addedAssociations, removedAssociations, null, isTranslation, user);

                // Read from the wrapped entity because the wrapper carries the NetsportId only
                // through Entity.
                var isUpdate = adminExternalEntity.Entity.NetsportId != -1;

                var factory = AdminFactoryHelper.GetFactory<T>();
                factory.CheckAssociations(adminExternalEntity.Entity, addedAssociations, removedAssociations);

                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    retVal = factory.Save(adminExternalEntity, addedAssociations, removedAssociations, isTranslation, user);
                    scope.Complete();
                }

                // The external After overload takes its flags in a different order from the T
                // overload (isTranslation, isUpdate, user, before), so take care when matching
                // arguments.
                AfterSaveAdminEntity(retVal, addedAssociations, removedAssociations, null, isTranslation, isUpdate, user, before);

            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.SaveAdminEntity", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.SaveAdminEntity - TimeTaken {0}", sw.Elapsed);
            }

            return retVal;
        }

        /// <summary>
        /// Runs the Before hook, then the factory delete in its own new transaction, then the After
        /// hook with the Before result. No association check is done on this path.
        /// </summary>
        public void DeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user)
        {
            Log.Info("AdminEntityProcess.DeleteAdminEntity<{0}>(int netsportId {1}, AdminLanguage language {2}, AdminUserListable user {3})", typeof(T).Name, netsportId, language, user);

            Stopwatch sw = Stopwatch.StartNew();

            try
            {
                var before = BeforeDeleteAdminEntity(netsportId, language, user);

                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.GetFactory<T>().Delete(netsportId, language, user);
                    scope.Complete();
                }

                // Reached only when the delete has committed; a failing hook is still logged and
                // rethrown to the caller.
                AfterDeleteAdminEntity(netsportId, language, user, before);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.DeleteAdminEntity", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.DeleteAdminEntity - TimeTaken {0}", sw.Elapsed);
            }
        }

        /// <summary>
        /// Same sequence as the plain save, except that it goes through the add-info factory. This
        /// factory also receives modifiedAddInfos, and the hooks get them too instead of null.
        /// </summary>
        public T SaveAdminEntity(T adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            Log.Info("AdminEntityProcess.SaveAdminEntity<{0}>(T adminEntity {1}, List<IBaseAdminAssociationInfo> addedAssociations {2}, List<IBaseAdminAssociationInfo> removedAssociations {3}, List<AdminAdditionalInfoValue> modifiedAddInfos {4}, AdminUserListable user {5}, bool checkModificationInfo {6}, bool resetTranslations {7})", typeof(T).Name, adminEntity, StringUtil.ArrayToString(addedAssociations), StringUtil.ArrayToString(removedAssociations), StringUtil.ArrayToString(modifiedAddInfos), user, checkModificationInfo, resetTranslations);

            Stopwatch sw = Stopwatch.StartNew();
            T retVal = default(T);

            try
            {
                var before = BeforeSaveAdminEntity(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations);

                var isUpdate = adminEntity.NetsportId != -1;

                var factory = AdminFactoryHelper.GetAddInfoFactory<T>();
                factory.CheckAssociations(adminEntity, addedAssociations, removedAssociations);

                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    retVal = factory.Save(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations);
                    scope.Complete();
                }

                AfterSaveAdminEntity(retVal, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations, isUpdate, before);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.SaveAdminEntity", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.SaveAdminEntity - TimeTaken {0}", sw.Elapsed);
            }

            return retVal;
        }

        /// <summary>
        /// This external add-info save has no isTranslation parameter. Both hooks are given false
        /// for it, and the factory's Save overload here does not take the flag.
        /// </summary>
        public AdminExternalEntity<T> SaveAdminEntity(AdminExternalEntity<T> adminExternalEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user)
        {
            Log.Info("AdminEntityProcess.SaveAdminEntity<{0}>(AdminExternalEntity<T> adminExternalEntity {1}, List<IBaseAdminAssociationInfo> addedAssociations {2}, List<IBaseAdminAssociationInfo> removedAssociations {3}, List<AdminAdditionalInfoValue> modifiedAddInfos {4}, AdminUserListable user {5})", typeof(T).Name, adminExternalEntity, StringUtil.ArrayToString(addedAssociations), StringUtil.ArrayToString(removedAssociations), StringUtil.ArrayToString(modifiedAddInfos), user);

            Stopwatch sw = Stopwatch.StartNew();
            AdminExternalEntity<T> retVal = null;

            try
            {
                var before = BeforeSaveAdminEntity(adminExternalEntity, addedAssociations, removedAssociations, modifiedAddInfos, false, user);

                var isUpdate = adminExternalEntity.Entity.NetsportId != -1;

                var factory = AdminFactoryHelper.GetAddInfoFactory<T>();
                factory.CheckAssociations(adminExternalEntity.Entity, addedAssociations, removedAssociations);


                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    retVal = factory.Save(adminExternalEntity, addedAssociations, removedAssociations, modifiedAddInfos, user);
                    scope.Complete();
                }

                AfterSaveAdminEntity(retVal, addedAssociations, removedAssociations, modifiedAddInfos, false, isUpdate, user, before);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.SaveAdminEntity", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.SaveAdminEntity - TimeTaken {0}", sw.Elapsed);
            }

            return retVal;
        }


        /// <summary>
        /// Reads one additional-info value for an entity from the add-info factory. It logs at Info
        /// level, where the entity reads above log at Debug.
        /// </summary>
        public AdminAdditionalInfoValue GetAdditionalInfoValue(int netsportId, int infoId, AdminLanguage language)
        {
            Log.Info("AdminEntityProcess.GetAdditionalInfoValue<{0}>(int netsportId {1}, int infoId {2}, AdminLanguage language {3})", typeof(T).Name, netsportId, infoId, language);

            Stopwatch sw = Stopwatch.StartNew();
            AdminAdditionalInfoValue retVal = null;

            try
            {
                retVal = AdminFactoryHelper.GetAddInfoFactory<T>().GetAdditionalInfoValue(netsportId, infoId, language);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.GetAdditionalInfoValue", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.GetAdditionalInfoValue - TimeTaken {0}", sw.Elapsed);
            }

            return retVal;
        }
        /// <summary>
        /// Returns the additional-info types the add-info factory reports for the given language
        /// and sport id.
        /// </summary>
        public AdminAdditionalInfoType[] GetAdditionalInfoTypes(AdminLanguage language, int sportId)
        {
            Log.Info("AdminEntityProcess.GetAdditionalInfoTypes<{0}>(AdminLanguage language {1}, int sportId {2})", typeof(T).Name, language, sportId);

            Stopwatch sw = Stopwatch.StartNew();
            AdminAdditionalInfoType[] retVal = null;

            try
            {
                retVal = AdminFactoryHelper.GetAddInfoFactory<T>().GetAdditionalInfoTypes(language, sportId);
            }
            catch (Exception exc)
            {
                Log.Error("AdminEntityProcess.GetAdditionalInfoTypes", exc);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.GetAdditionalInfoTypes - TimeTaken {0}", sw.Elapsed);
            }

            return retVal;
        }

        /// <summary>
        /// Allows to use easily code before deleting an item
        /// </summary>
        protected virtual object BeforeDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user)
        {
            // Returns null by default, so AfterDeleteAdminEntity gets a null before unless this
            // method is overridden.
            return null;
        }

        /// <summary>
        /// Allows to use easily code before saving an item
        /// </summary>
        protected virtual object BeforeSaveAdminEntity(AdminExternalEntity<T> adminExternalEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, bool isTranslation, AdminUserListable user)
        {
            // Forwards to the T-based hook with the unwrapped entity, drops isTranslation and
            // passes false for checkModificationInfo and resetTranslations. Overriding only the T
            // overload therefore also covers external saves.
            return BeforeSaveAdminEntity(adminExternalEntity.Entity, addedAssociations, removedAssociations, modifiedAddInfos, user, false, false);
        }

        /// <summary>
        /// Allows to use easily code before saving an item
        /// </summary>
        protected virtual object BeforeSaveAdminEntity(T adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            // Returns null by default, so every After save hook gets a null before unless an
            // override supplies something.
            return null;
        }

        /// <summary>
        /// Allows to use easily code after saving an item
        /// </summary>
        /// <param name="adminExternalEntity"></param>
        protected virtual void AfterSaveAdminEntity(AdminExternalEntity<T> adminExternalEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, bool isTranslation, bool isUpdate, AdminUserListable user, object before)
        {
            // Unwraps the saved result and forwards to the T-based hook, keeping isUpdate and
            // before, dropping isTranslation and passing false for the other two flags.
            AfterSaveAdminEntity(adminExternalEntity.Entity, addedAssociations, removedAssociations, modifiedAddInfos, user, false, false, isUpdate, before);
        }

        /// <summary>
        /// Allows to use easily code after saving an item
        /// </summary>
        /// <param name="adminEntity"></param>
        protected virtual void AfterSaveAdminEntity(T adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
        }

        /// <summary>
        /// Allows to use easily code after deleting an item
        /// </summary>
        protected virtual void AfterDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user, object before)
        {
        }

        /// <summary>
        /// Despite its name, before receives the entity that was just fetched. It is called only by
        /// the GetAdminEntity overload that takes a netsportId.
        /// </summary>
        protected virtual void AfterGetAdminEntity(int netsportId, AdminLanguage language, T before)
        {
        }
    }
}
