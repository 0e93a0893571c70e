/*
 * Wraps admin entity operations in a thin process layer. Most methods follow one pattern: log the
 * arguments, start a Stopwatch, delegate to AdminFactoryHelper.AdminEntityF, log and rethrow any
 * exception, and log the elapsed time in a finally block. The search methods first pass the
 * caller's associations through AssociationHelper.FilterImpossibleAssociations with the same
 * data-type filter. Lock and Unlock run their factory call inside a new transaction scope, and the
 * additional-info lookups dispatch on AdminDataType to typed processes. The class has no fields,
 * and a region of obsolete generic methods forwards straight to AdminProcessHelper.GetProcess<T>()
 * with no logging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using com.dranelio.business.admin;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.process.admin
{
    /// <summary>
    /// Declares no fields and reads everything through static helpers (AdminFactoryHelper,
    /// AdminProcessHelper, AssociationHelper), so any instance behaves like any other and calls
    /// need no particular order or setup.
    /// </summary>
    public class BaseAdminEntityProcess
    {
        /// <summary>
        /// Searches entities by text, narrowed by data type, last modifying user and language, and
        /// capped at numberOfResult; restrictProviders is passed through unchanged. The association
        /// list is filtered before the factory sees it, and the factory's array is returned as is.
        /// </summary>
        public IAdminSearchable[] FindAdminEntitySearchable(IAdminReference[] associations, string searchString, AdminDataType dataTypeFilter, AdminUserListable lastModificationUser, AdminLanguage language, Int16 numberOfResult, bool restrictProviders)
        {
            // StringUtil.ArrayToString renders the association array for the log line. It runs
            // before the try, so a failure while formatting the arguments is neither logged by the
            // catch nor timed by the finally.
            Log.Info("AdminEntityProcess.FindAdminEntitySearchable(IAdminReference[] associations {0}, string searchString {1}, AdminDataType dataTypeFilter {2}, AdminUserListable lastModificationUser {3}, AdminLanguage language {4}, short numberOfResult {5}, bool restrictProviders {6})", StringUtil.ArrayToString(associations), searchString, dataTypeFilter, lastModificationUser, language, numberOfResult, restrictProviders);
            // Starting the stopwatch before the try means the elapsed time covers both the
            // association filtering and the factory search.
            var sw = Stopwatch.StartNew();

            IAdminSearchable[] result = null;
            try
            {
                // Only the filtered associations reach the factory; the raw argument is used only
                // in the log line. An association that the helper drops for this dataTypeFilter
                // therefore never constrains the search.
                var newAssociations = AssociationHelper.FilterImpossibleAssociations(associations, dataTypeFilter);

                // Searching Entity
                result = AdminFactoryHelper.AdminEntityF.FindAdminEntitySearchable(newAssociations, searchString, dataTypeFilter, lastModificationUser, language, numberOfResult, restrictProviders);
            }
            catch (Exception ex)
            {
                // Logged once here with the exception attached, then rethrown so the caller still
                // receives the failure.
                Log.Error("AdminEntityProcess.FindAdminEntitySearchable", ex);
                // A bare throw keeps the original exception object and its stack trace, so callers
                // can see where in the factory it failed.
                throw;
            }
            finally
            {
                sw.Stop();
                // Runs after a normal return and after the rethrow alike, so every call that
                // reaches the try leaves one TimeTaken entry at Info level.
                Log.Info("AdminEntityProcess.FindAdminEntitySearchable - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Follows the same flow as FindAdminEntitySearchable, including the association filtering,
        /// but asks the factory for thumbnail-searchable results. If the filtering rule in one of
        /// these two methods changes without the other, the two searches will narrow associations
        /// differently.
        /// </summary>
        public IAdminThumbnailSearchable[] FindAdminEntityThumbnailable(IAdminReference[] associations, string searchString, AdminDataType dataTypeFilter, AdminUserListable lastModificationUser, AdminLanguage language, Int16 numberOfResult, bool restrictProviders)
        {
            Log.Info("AdminEntityProcess.FindAdminEntityThumbnailable(IAdminReference[] associations {0}, string searchString {1}, AdminDataType dataTypeFilter {2}, AdminUserListable lastModificationUser {3}, AdminLanguage language {4}, short numberOfResult {5}, bool restrictProviders {6})", StringUtil.ArrayToString(associations), searchString, dataTypeFilter, lastModificationUser, language, numberOfResult, restrictProviders);
            var sw = Stopwatch.StartNew();

            IAdminThumbnailSearchable[] result = null;
            try
            {
                // The same filter and the same dataTypeFilter as the plain search, so both
                // searches see an identical association set for identical input.
                var newAssociations = AssociationHelper.FilterImpossibleAssociations(associations, dataTypeFilter);

                // Searching Entity
                result = AdminFactoryHelper.AdminEntityF.FindAdminEntityThumbnailable(newAssociations, searchString, dataTypeFilter, lastModificationUser, language, numberOfResult, restrictProviders);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.FindAdminEntityThumbnailable", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.FindAdminEntityThumbnailable - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Takes no associations, text, user or result cap, so no filtering step runs; only the
        /// data type and language go to the factory.
        /// </summary>
        public IAdminSearchable[] FindAdminEntityToTranslate(AdminDataType dataTypeFilter, AdminLanguage language)
        {
            Log.Info("AdminEntityProcess.FindAdminEntityToTranslate(AdminDataType dataTypeFilter {0}, AdminLanguage language {1})", dataTypeFilter, language);
            var sw = Stopwatch.StartNew();

            IAdminSearchable[] result = null;
            try
            {
                // Searching Entity
                result = AdminFactoryHelper.AdminEntityF.FindAdminEntityToTranslate(dataTypeFilter, language);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.FindAdminEntityToTranslate", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.FindAdminEntityToTranslate - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Accepts an ICollection instead of an array, and the same collection is both logged and
        /// filtered. No text, user, language or result cap applies to this listing.
        /// </summary>
        public IAdminListable[] FindAdminEntityListable(ICollection<IAdminReference> associations, AdminDataType dataTypeFilter)
        {
            Log.Info("AdminEntityProcess.FindAdminEntityListable(ICollection<IAdminReference> associations {0}, AdminDataType dataTypeFilter {1})", StringUtil.ArrayToString(associations), dataTypeFilter);
            var sw = Stopwatch.StartNew();

            IAdminListable[] result = null;
            try
            {
                // Same association filter as the searches, here applied to a collection; only its
                // output is given to the factory.
                var newAssociations = AssociationHelper.FilterImpossibleAssociations(associations, dataTypeFilter);

                // Searching Entity
                result = AdminFactoryHelper.AdminEntityF.FindAdminEntityListable(newAssociations, dataTypeFilter);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.FindAdminEntityListable", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.FindAdminEntityListable - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Returns the associations of one entity, keyed by dataType and netsportId, whose other
        /// side has associationDataType. Like the other single-entity reads it logs entry and
        /// timing at Debug rather than Info, while errors still go to Log.Error.
        /// </summary>
        public IBaseAdminAssociationInfo[] GetAdminEntityAssociations(AdminDataType dataType, int netsportId, AdminLanguage language, AdminDataType associationDataType)
        {
            Log.Debug("AdminEntityProcess.GetAdminEntityAssociations(AdminDataType dataType {0}, int netsportId {1}, AdminLanguage language {2}, AdminDataType associationDataType {3})", dataType, netsportId, language, associationDataType);
            var sw = Stopwatch.StartNew();

            IBaseAdminAssociationInfo[] result = null;
            try
            {
                result = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(dataType, netsportId, language, associationDataType);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.GetAdminEntityAssociations", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetAdminEntityAssociations - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Narrows the previous lookup to one associated entity, identified by associationDataType
        /// together with associationNetsportId, and returns the single association info the factory
        /// produces.
        /// </summary>
        public IBaseAdminAssociationInfo GetAdminEntityAssociation(AdminDataType dataType, int netsportId, AdminLanguage language, AdminDataType associationDataType, int associationNetsportId)
        {
            Log.Debug("AdminEntityProcess.GetAdminEntityAssociation(AdminDataType dataType {0}, int netsportId {1}, AdminLanguage language {2}, AdminDataType associationDataType {3}, int associationNetsportId {4})", dataType, netsportId, language, associationDataType, associationNetsportId);
            var sw = Stopwatch.StartNew();

            IBaseAdminAssociationInfo result = null;
            try
            {
                result = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociation(dataType, netsportId, language, associationDataType, associationNetsportId);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.GetAdminEntityAssociation", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetAdminEntityAssociation - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Fetches the language-specific view of one entity keyed by dataType and netsportId; the
        /// wrapper adds only Debug logging, timing and error logging around the factory call.
        /// </summary>
        public IAdminLocalized GetAdminEntityLocalized(AdminDataType dataType, int netsportId, AdminLanguage language)
        {
            Log.Debug("AdminEntityProcess.GetAdminEntityLocalized(AdminDataType dataType {0}, int netsportId {1}, AdminLanguage language {2})", dataType, netsportId, language);
            var sw = Stopwatch.StartNew();

            IAdminLocalized result = null;
            try
            {
                result = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(dataType, netsportId, language);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.GetAdminEntityLocalized", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetAdminEntityLocalized - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Uses the same key and language as GetAdminEntityLocalized, but returns the embedded view
        /// from the factory.
        /// </summary>
        public IAdminEmbedded GetAdminEntityEmbedded(AdminDataType dataType, int netsportId, AdminLanguage language)
        {
            Log.Debug("AdminEntityProcess.GetAdminEntityEmbedded(AdminDataType dataType {0}, int netsportId {1}, AdminLanguage language {2})", dataType, netsportId, language);
            var sw = Stopwatch.StartNew();

            IAdminEmbedded result = null;
            try
            {
                result = AdminFactoryHelper.AdminEntityF.GetAdminEntityEmbedded(dataType, netsportId, language);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.GetAdminEntityEmbedded", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetAdminEntityEmbedded - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Unlike the localized and embedded reads it takes no language, so the factory is keyed
        /// only by data type and id.
        /// </summary>
        public IAdminThumbnailable GetAdminEntityThumbnailable(AdminDataType dataType, int netsportId)
        {
            Log.Debug("AdminEntityProcess.GetAdminEntityThumbnailable(AdminDataType dataType {0}, int netsportId {1})", dataType, netsportId);
            var sw = Stopwatch.StartNew();

            IAdminThumbnailable result = null;
            try
            {
                result = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable(dataType, netsportId);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.GetAdminEntityThumbnailable", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.GetAdminEntityThumbnailable - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }

        /// <summary>
        /// Walks two association hops, match to competition and then competition to sport, and
        /// converts the sport association's NetsportId to the Sport enum. For example, if match
        /// 42's first competition association has NetsportId 7 and competition 7's first sport
        /// association has NetsportId 3, the result is (Sport)3. There is no logging, timing or
        /// try/catch here, so factory exceptions reach the caller unlogged.
        /// </summary>
        public Sport GetSportFromMatch(int matchId)
        {
            // -1 is the only value treated as no match. It skips both lookups and returns
            // (Sport)0, the enum's zero value.
            if (matchId != -1)
            {
                // Uses the three-argument overload, which takes no language. Index 0 is read
                // without a length check, so each hop needs at least one association; an empty
                // result makes the [0] access throw.
                var associatedSports = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, AdminDataType.Competition);
                var associatedSportsFromCompet = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Competition, associatedSports[0].NetsportId, AdminDataType.Sport);

                return (Sport)(associatedSportsFromCompet[0].NetsportId);
            }
            return (Sport)0;
        }

        /// <summary>
        /// Acquires the lock for one entity on behalf of user and returns the AdminLock the factory
        /// yields, logging at Info level.
        /// </summary>
        public AdminLock Lock(AdminDataType dataType, int netsportId, AdminUserContactable user)
        {
            Log.Info("AdminEntityProcess.Lock(AdminDataType dataType {0}, int netsportId {1}, AdminUserContactable user {2})", dataType, netsportId, user);
            var sw = Stopwatch.StartNew();

            AdminLock result = null;
            try
            {
                // RequiresNew starts a transaction that is independent of any ambient transaction
                // the caller holds. The lock write therefore commits or rolls back on its own and
                // is not undone by a later rollback of the caller's transaction.
                using (var ctx = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.RequiresNew))
                {
                    result = AdminFactoryHelper.AdminEntityF.Lock(dataType, netsportId, user);
                    // Complete must be called before the using block disposes the scope, or
                    // disposal rolls back. If the factory throws, Complete is skipped, the scope
                    // rolls back on dispose, and only then does the catch log the exception.
                    ctx.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.Lock", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.Lock - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Mirrors Lock with the same key, user and RequiresNew scope, and returns whatever
        /// AdminLock the factory's Unlock produces.
        /// </summary>
        public AdminLock Unlock(AdminDataType dataType, int netsportId, AdminUserContactable user)
        {
            Log.Info("AdminEntityProcess.Unlock(AdminDataType dataType {0}, int netsportId {1}, AdminUserContactable user {2})", dataType, netsportId, user);
            var sw = Stopwatch.StartNew();

            AdminLock result = null;
            try
            {
                using (var ctx = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.RequiresNew))
                {
                    // Completing the scope only after the factory returns ties the commit to a
                    // successful unlock, in the same way as Lock.
                    result = AdminFactoryHelper.AdminEntityF.Unlock(dataType, netsportId, user);
                    ctx.Complete();
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.Unlock", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.Unlock - TimeTaken {0}", sw.Elapsed);
            }
            return result;
        }

        /// <summary>
        /// Checks associationToAdd against the entity's current associations and returns the
        /// association info the type's factory gives back. One Match-with-Team combination is
        /// answered with null before any factory is consulted.
        /// </summary>
        public IBaseAdminAssociationInfo CheckAssociationConsistency(AdminDataType entityType, List<IBaseAdminAssociationInfo> associations, IBaseAdminAssociationInfo associationToAdd)
        {
            Log.Info("AdminEntityProcess.CheckAssociationConsistency(AdminDataType entityType {0}, List<IBaseAdminAssociationInfo> associations {1}, IBaseAdminAssociationInfo associationToAdd {2})", entityType, StringUtil.ArrayToString(associations), associationToAdd);
            // The early return below comes after the stopwatch starts but before the try. A
            // Match-with-Team call therefore returns null with no TimeTaken entry, and an
            // exception raised while reading associationToAdd.Entity is not logged by the catch.
            var sw = Stopwatch.StartNew();

            // workaround: On ajoute 1 side dans 1 equipe = on a bien l'association match/ team mais on ajoute pas la team aux parents du match
            if (entityType == AdminDataType.Match && associationToAdd.Entity.DataType == AdminDataType.Team)
                return null;

            IBaseAdminAssociationInfo result = null;
            try
            {
                // GetFactory(entityType) selects a factory by the entity's own type, unlike most
                // methods here, which go through AdminEntityF. The consistency rule therefore
                // depends on which factory is registered for that type.
                result = AdminFactoryHelper.GetFactory(entityType).CheckAssociationConsistency(associations, associationToAdd);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.CheckAssociationConsistency", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.CheckAssociationConsistency - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }

        /// <summary>
        /// Reports whether netsportId of dataType already has a mapping for externalProvider. False
        /// is only the initial value: a failing lookup is rethrown, not turned into false.
        /// </summary>
        public bool HasExternalMapping(int netsportId, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            Log.Debug("AdminEntityProcess.HasExternalMapping(int netsportId {0}, AdminDataType dataType {1}, AdminDataProvider externalProvider {2})", netsportId, dataType, externalProvider);
            var sw = Stopwatch.StartNew();

            bool result = false;
            try
            {
                result = AdminFactoryHelper.AdminEntityF.HasExternalMapping(netsportId, dataType, externalProvider);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.HasExternalMapping", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.HasExternalMapping - TimeTaken {0}", sw.Elapsed);
            }
            return result;
        }

        /// <summary>
        /// Stores a mapping from an integer external id of externalProvider to the internal
        /// netsportId for dataType. Nothing is returned, so a failure shows only as the rethrown
        /// exception.
        /// </summary>
        public void SaveExternalMapping(int externalId, int netsportId, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            Log.Debug("AdminEntityProcess.SaveExternalMapping(int externalId {0}, int netsportId {1}, AdminDataType dataType {2}, AdminDataProvider externalProvider {3})", externalId, netsportId, dataType, externalProvider);
            var sw = Stopwatch.StartNew();

            try
            {
                AdminFactoryHelper.AdminEntityF.SaveExternalMapping(externalId, netsportId, dataType, externalProvider);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.SaveExternalMapping", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.SaveExternalMapping - TimeTaken {0}", sw.Elapsed);
            }
        }

        /// <summary>
        /// String-keyed counterpart of the integer overload. The logging, timing and rethrow are
        /// identical; only the type of externalId handed to the factory differs.
        /// </summary>
        public void SaveExternalMapping(string externalId, int netsportId, AdminDataType dataType, AdminDataProvider externalProvider)
        {
            Log.Debug("AdminEntityProcess.SaveExternalMapping(string externalId {0}, int netsportId {1}, AdminDataType dataType {2}, AdminDataProvider externalProvider {3})", externalId, netsportId, dataType, externalProvider);
            var sw = Stopwatch.StartNew();

            try
            {
                AdminFactoryHelper.AdminEntityF.SaveExternalMapping(externalId, netsportId, dataType, externalProvider);
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.SaveExternalMapping", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Debug("AdminEntityProcess.SaveExternalMapping - TimeTaken {0}", sw.Elapsed);
            }
        }

        /// <summary>
        /// Resolves the additional-info type list for a data type chosen at run time. Match,
        /// Competition and any other type return null without calling anything, so a null result
        /// does not by itself show whether the type was unsupported.
        /// </summary>
        public AdminAdditionalInfoType[] GetAdditionalInfoTypes(AdminLanguage language, AdminDataType dataType, int sportId)
        {
            Log.Info("AdminEntityProcess.GetAdditionalInfoTypes(AdminLanguage language {0}, AdminDataType dataType {1}, int sportId {2})", language, dataType, sportId);
            var sw = Stopwatch.StartNew();

            AdminAdditionalInfoType[] result = null;
            try
            {
                // equivalent à GetAdminEntity<T>(language, sportId).GetAdditionalInfoTypes();
                // Dans le cas ou on ne peut pas connaitre au préalable le type... ex : association parent / fils -> requete attributInfo  ...
                switch (dataType)
                {
                    case AdminDataType.Player:
                        // For example, dataType Team with sportId 5 calls
                        // AdminTeamP.GetAdditionalInfoTypes(language, 5). This method uses the
                        // named AdminProcessHelper properties, whereas GetAdditionalInfoValue
                        // reaches the processes through GetProcess<T>().
                        result = AdminProcessHelper.AdminPlayerP.GetAdditionalInfoTypes(language, sportId);
                        break;
                    case AdminDataType.Team:
                        result = AdminProcessHelper.AdminTeamP.GetAdditionalInfoTypes(language, sportId);
                        break;
                    case AdminDataType.Venue:
                        result = AdminProcessHelper.AdminVenueP.GetAdditionalInfoTypes(language, sportId);
                        break;
                    case AdminDataType.Story:
                        result = AdminProcessHelper.AdminStoryP.GetAdditionalInfoTypes(language, sportId);
                        break;
                    // Match and Competition fall through to the default branch, so they yield null
                    // just like types that are not listed.
                    case AdminDataType.Match:
                    case AdminDataType.Competition:
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.GetAdditionalInfoTypes", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.GetAdditionalInfoTypes - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }
        /// <summary>
        /// Supports the same four types as GetAdditionalInfoTypes but looks up one value, by
        /// infoId, for one entity. A type added to one of these switches and not the other makes
        /// the two methods disagree about which types have additional info.
        /// </summary>
        public AdminAdditionalInfoValue GetAdditionalInfoValue(int netsportId, AdminDataType dataType, int infoId, AdminLanguage language)
        {
            Log.Info("AdminEntityProcess.GetAdditionalInfoValue(int netsportId {0}, AdminDataType dataType {1}, int infoId {2}, AdminLanguage language {3})", netsportId, dataType, infoId, language);
            var sw = Stopwatch.StartNew();

            AdminAdditionalInfoValue result = null;
            try
            {
                switch (dataType)
                {
                    case AdminDataType.Player:
                
                        // The generic argument selects the process by entity class, so the pairing
                        // of each enum value with its entity class exists only in this switch. For
                        // example, Player maps to GetProcess<AdminPlayerEntity>().
                        result = AdminProcessHelper.GetProcess<AdminPlayerEntity>().GetAdditionalInfoValue(netsportId, infoId, language);
                        break;
                    case AdminDataType.Team:

                        result = AdminProcessHelper.GetProcess<AdminTeamEntity>().GetAdditionalInfoValue(netsportId, infoId, language);
                        break;
                    case AdminDataType.Venue:

                        result = AdminProcessHelper.GetProcess<AdminVenueEntity>().GetAdditionalInfoValue(netsportId, infoId, language);
                        break;
                    case AdminDataType.Story:

                        result = AdminProcessHelper.GetProcess<AdminStoryEntity>().GetAdditionalInfoValue(netsportId, infoId, language);
                        break;
                    // Any other data type leaves result null, and the finally still logs the time
                    // taken.
                    case AdminDataType.Match:
                    case AdminDataType.Competition:
                    default:
                        
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminEntityProcess.GetAdditionalInfoValue", ex);
                throw;
            }
            finally
            {
                sw.Stop();
                Log.Info("AdminEntityProcess.GetAdditionalInfoValue - TimeTaken {0}", sw.Elapsed);
            }

            return result;
        }

        #region obsolete
        /// <summary>
        /// Each method in this region is a one-line pass-through to the typed process from
        /// AdminProcessHelper.GetProcess&lt;T&gt;(). None of them has the logging, timing or catch
        /// used elsewhere in this class, so exceptions reach the caller directly. This overload
        /// passes videoId as the id for whatever T is.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public T GetAdminEntity<T>(int videoId, AdminLanguage language) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().GetAdminEntity(videoId, language);
        }
        /// <summary>
        /// Looks up an entity by an integer id from an external provider and returns the
        /// AdminExternalEntity&lt;T&gt; that the typed process builds.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public AdminExternalEntity<T> GetAdminEntity<T>(int externalId, AdminDataProvider provider, AdminLanguage language) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().GetAdminEntity(externalId, provider, language);
        }
        /// <summary>
        /// String-id counterpart of the integer external lookup above; only the type of externalId
        /// differs.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public AdminExternalEntity<T> GetAdminEntity<T>(string externalId, AdminDataProvider provider, AdminLanguage language) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().GetAdminEntity(externalId, provider, language);
        }
        /// <summary>
        /// Returns the int the typed process gives for the integer external id and
        /// externalProvider.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public int GetNetsportId<T>(int externalId, AdminDataProvider externalProvider) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().GetNetsportId(externalId, externalProvider);
        }
        /// <summary>
        /// String-id counterpart of GetNetsportId; the result comes unchanged from the typed
        /// process.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public int GetNetsportId<T>(string externalId, AdminDataProvider externalProvider) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().GetNetsportId(externalId, externalProvider);
        }
        /// <summary>
        /// Hands the entity, the added and removed association lists, the user and both flags
        /// (checkModificationInfo, resetTranslations) unchanged to the typed process's save, and
        /// returns its result.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public T SaveAdminEntity<T>(T adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user, bool checkModificationInfo, bool resetTranslations) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().SaveAdminEntity(adminEntity, addedAssociations, removedAssociations, user, checkModificationInfo, resetTranslations);
        }
        /// <summary>
        /// Saves only association changes for an existing entity identified by netsportId and
        /// language; the entity itself is not passed.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public void SaveAdminEntityAssociations<T>(int netsportId, AdminLanguage language, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user) where T : IAdminEntity
        {
            AdminProcessHelper.GetProcess<T>().SaveAdminEntityAssociations(netsportId, language, addedAssociations, removedAssociations, user);
        }
        /// <summary>
        /// External-entity save, where isTranslation is passed through and no additional-info list
        /// is taken.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public AdminExternalEntity<T> SaveAdminEntity<T>(AdminExternalEntity<T> adminExternalEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, bool isTranslation, AdminUserListable user) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().SaveAdminEntity(adminExternalEntity, addedAssociations, removedAssociations, isTranslation, user);
        }
        /// <summary>
        /// Like the first SaveAdminEntity overload, but also forwards modifiedAddInfos, the list of
        /// additional-info values changed with the entity.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public T SaveAdminEntity<T>(T adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().SaveAdminEntity(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations);
        }
        /// <summary>
        /// External-entity save that forwards modifiedAddInfos and drops the isTranslation flag of
        /// the other external overload.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public AdminExternalEntity<T> SaveAdminEntity<T>(AdminExternalEntity<T> adminExternalEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().SaveAdminEntity(adminExternalEntity, addedAssociations, removedAssociations, modifiedAddInfos, user);
        }
        /// <summary>
        /// Generic form of the switch-based GetAdditionalInfoValue. Here T chooses the process
        /// directly, so it is not limited to the four types that switch handles; which types work
        /// is decided by GetProcess&lt;T&gt;().
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public AdminAdditionalInfoValue GetAdditionalInfoValue<T>(int netsportId, int infoId, AdminLanguage language) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().GetAdditionalInfoValue(netsportId, infoId, language);
        }
        /// <summary>
        /// Generic form of the switch-based GetAdditionalInfoTypes; the same remark about T
        /// applies.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]
        public AdminAdditionalInfoType[] GetAdditionalInfoTypes<T>(AdminLanguage language, int sportId) where T : IAdminEntity
        {
            return AdminProcessHelper.GetProcess<T>().GetAdditionalInfoTypes(language, sportId);
        }
        /// <summary>
        /// Deletes through the typed process for T, passing netsportId, language and user
        /// unchanged.
        /// </summary>
        [Obsolete("Utiliser les process typés ou AdminProcessHelper.GetProcess<T>() et non l'entityProcess")]       
        public void DeleteAdminEntity<T>(int netsportId, AdminLanguage language, AdminUserListable user) where T : IAdminEntity
        {
            AdminProcessHelper.GetProcess<T>().DeleteAdminEntity(netsportId, language, user);
        }
        #endregion
    }
}
