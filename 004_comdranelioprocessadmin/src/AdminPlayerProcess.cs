/*
 * Player saves and deletes are hooked to keep sitemap references in step with the stored player.
 * Each hook pair reads a sitemap snapshot of the player from the factory before the base operation
 * and hands it, as the before object, to the after step. After a save, the snapshot's associations
 * and modification date go to AddSiteMapReference. After a delete, the snapshot goes to
 * RemoveSiteMapReference. Honour inserts and deletes are passed to the factory inside their own
 * new transaction, with the same logging, timing and rethrow pattern as the other process classes.
 */
using System.Diagnostics;
using System.Transactions;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;
using System;
using System.Collections.Generic;


namespace com.dranelio.process.admin
{
    /// <summary>
    /// AdminPlayer Process class
    /// </summary>
    public class AdminPlayerProcess : BaseAdminEntityProcess<AdminPlayerEntity>
    {
        ///<summary>
        ///BeforeSaveAdminEntity
        ///</summary>
        ///<param name="addedAssociations">addedAssociations</param>
        ///<param name="removedAssociations">removedAssociations</param>
        ///<param name="adminEntity">adminEntity</param>
        ///<param name="modifiedAddInfos">modifiedAddInfos</param>
        ///<param name="user">user</param>
        ///<param name="checkModificationInfo">checkModificationInfo</param>
        ///<param name="resetTranslations">resetTranslations</param>
        protected override object BeforeSaveAdminEntity(AdminPlayerEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            // Reads the stored player by id before the save writes anything, so the snapshot holds
            // the previous associations and date; AfterSaveAdminEntity treats null here as no
            // prior state.
            return AdminFactoryHelper.AdminPlayerF.GetPlayerForSiteMap(adminEntity.NetsportId);
        }
        ///<summary>
        ///AfterSaveAdminEntity
        ///</summary>
        ///<param name="addedAssociations">addedAssociations</param>
        ///<param name="removedAssociations">removedAssociations</param>
        ///<param name="adminEntity">adminEntity</param>
        ///<param name="modifiedAddInfos">modifiedAddInfos</param>
        ///<param name="user">user</param>
        ///<param name="checkModificationInfo">checkModificationInfo</param>
        ///<param name="resetTranslations">resetTranslations</param>
        ///<param name="isUpdate">isUpdate</param>
        ///<param name="before">before</param>
        protected override void AfterSaveAdminEntity(AdminPlayerEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            DateTime? beforeModificationDate = null;
            List<IBaseAdminAssociationInfo> beforeAssociations = null;
            // When the snapshot is null, both prior values stay null and the reference is added
            // from the current entity alone.
            if (before != null)
            {
                // The snapshot must be an AdminPlayerEntity, since the hard cast throws for any
                // other type.
                beforeModificationDate = ((AdminPlayerEntity)before).ModificationInfo.Date;
                beforeAssociations = ((AdminPlayerEntity)before).Associations;
            }
            // Both the new and the previous date are handed to the sitemap helper.
            DateTime? actualModifDate = adminEntity.ModificationInfo.Date;

            AdminProcessHelper.AdminSitemapP.AddSiteMapReference(adminEntity, beforeAssociations, actualModifDate, beforeModificationDate);
        }

        ///<summary>
        ///BeforeDeleteAdminEntity
        ///</summary>
        ///<param name="netsportId">netsportId</param>
        ///<param name="language">language</param>
        ///<param name="user">user</param>
        protected override object BeforeDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user)
        {
            // Taken while the player still exists, so its sitemap data is available to
            // AfterDeleteAdminEntity after the delete.
            return AdminFactoryHelper.AdminPlayerF.GetPlayerForSiteMap(netsportId);
        }
        ///<summary>
        ///AfterDeleteAdminEntity
        ///</summary>
        ///<param name="netsportId">netsportId</param>
        ///<param name="language">language</param>
        ///<param name="user">user</param>
        ///<param name="before">before</param>
        protected override void AfterDeleteAdminEntity(int netsportId, AdminLanguage language, AdminUserListable user, object before)
        {
            // A null snapshot casts to a null player without error and is passed on as is.
            AdminProcessHelper.AdminSitemapP.RemoveSiteMapReference(netsportId, AdminDataType.Player, (AdminPlayerEntity)before);
        }

        ///<summary>
        ///DeletePlayerHonour
        ///</summary>
        ///<param name="playerId">playerId</param>
        ///<param name="recurringEventId">recurringEventId</param>
        ///<param name="seasonId">seasonId</param>
        ///<param name="disciplineId">disciplineId</param>
        ///<param name="genderId">genderId</param>
        ///<param name="classId">classId</param>
        public void DeletePlayerHonour(int playerId, int recurringEventId, int seasonId, int? disciplineId, int? genderId, int classId)
        {
            Log.Info("AdminPlayerProcess.DeletePlayerHonour(int playerId {0}, int recurringEventId {1}, int seasonId {2}, int? disciplineId {3}, int? genderId {4}, int classId {5})", playerId, recurringEventId, seasonId, disciplineId, genderId, classId);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // RequiresNew starts a transaction independent of any ambient one, so this delete
                // commits or rolls back on its own even if the caller's transaction later fails.
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminPlayerF.DeletePlayerHonour(playerId, recurringEventId, seasonId, disciplineId, genderId, classId);
                    // Complete marks the scope to commit when it is disposed; if the factory call
                    // throws, Complete is skipped and disposing the scope rolls the work back.
                    ts.Complete();
                }
            }
            catch (Exception e)
            {
                // Logged and rethrown unchanged, so callers still see the original exception.
                Log.Error("AdminPlayerProcess.DeletePlayerHonour", e);
                throw;
            }
            finally
            {
                // Timing is logged whether the call succeeded or failed.
                stopWatch.Stop();
                Log.Info("AdminPlayerProcess.DeletePlayerHonour - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        ///<summary>
        ///InsertPlayerHonour
        ///</summary>
        ///<param name="playerId">playerId</param>
        ///<param name="sportId">sportId</param>
        ///<param name="recurringEventId">recurringEventId</param>
        ///<param name="competitionId">competitionId</param>
        ///<param name="seasonId">seasonId</param>
        ///<param name="disciplineId">disciplineId</param>
        ///<param name="genderId">genderId</param>
        ///<param name="classId">classId</param>
        ///<param name="rank">rank</param>
        ///<param name="rankSort">rankSort</param>
        ///<param name="teamId">teamId</param>
        ///<param name="position">position</param>
        public void InsertPlayerHonour(int playerId, int sportId, int recurringEventId, int competitionId, int seasonId, int? disciplineId, int? genderId, int classId, string rank, int rankSort, int? teamId, int? position)
        {
            // disciplineId, genderId, teamId and position may be null and are logged and passed on
            // as such.
            Log.Info("AdminPlayerProcess.InsertPlayerHonour(int playerId {0}, int sportId {1}, int recurringEventId {2}, int competitionId {3}, int seasonId {4}, int? disciplineId {5}, int? genderId {6}, int classId {7}, string rank {8}, int rankSort {9}, int? teamId {10}, int? position {11})", playerId, sportId, recurringEventId, competitionId, seasonId, disciplineId, genderId, classId, rank, rankSort, teamId, position);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // Same own-transaction pattern as DeletePlayerHonour: the insert commits only when
                // the factory call returns without throwing.
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    AdminFactoryHelper.AdminPlayerF.InsertPlayerHonour(playerId, sportId, recurringEventId, competitionId, seasonId, disciplineId, genderId, classId, rank, rankSort, teamId, position);
                    ts.Complete();
                }
            }
            catch (Exception e)
            {
                Log.Error("AdminPlayerProcess.InsertPlayerHonour", e);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminPlayerProcess.InsertPlayerHonour - TimeTaken {0}", stopWatch.Elapsed);
            }
        }
    }
}
