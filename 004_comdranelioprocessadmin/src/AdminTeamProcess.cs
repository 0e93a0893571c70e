/*
 * Team saves and deletes are hooked to keep sitemap references matching the stored team, in the
 * same way as for players. Before a save or delete, a sitemap snapshot of the team is read from
 * the factory and returned as the before object. After the save, the snapshot's associations and
 * modification date go to AddSiteMapReference; after the delete, the snapshot goes to
 * RemoveSiteMapReference. Team honours are inserted and deleted through the factory with logging,
 * timing and rethrow, but without a transaction scope of their own.
 */
using System.Diagnostics;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using com.dranelio.process.admin.utils;
using System;
using System.Collections.Generic;


namespace com.dranelio.process.admin
{
    /// <summary>
    /// AdminTeam Process class
    /// </summary>
    public class AdminTeamProcess : BaseAdminEntityProcess<AdminTeamEntity>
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
        protected override object BeforeSaveAdminEntity(AdminTeamEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            // Read before the save writes, so it reflects the team as stored; AfterSaveAdminEntity
            // treats null as no prior state.
            return AdminFactoryHelper.AdminTeamF.GetTeamForSiteMap(adminEntity.NetsportId);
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
        protected override void AfterSaveAdminEntity(AdminTeamEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            DateTime? beforeModificationDate = null;
            List<IBaseAdminAssociationInfo> beforeAssociations = null;
            // With no snapshot, prior associations and date stay null and only the current team is
            // described to the sitemap helper.
            if (before != null)
            {
                // The cast requires the snapshot returned by BeforeSaveAdminEntity to be an
                // AdminTeamEntity; any other type throws.
                beforeModificationDate = ((AdminTeamEntity)before).ModificationInfo.Date;
                beforeAssociations = ((AdminTeamEntity)before).Associations;
            }
            DateTime? actualModifDate = adminEntity.ModificationInfo.Date;

            // The helper receives the current team together with its prior associations and both
            // dates.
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
            // Read while the team still exists, so AfterDeleteAdminEntity has its data after the
            // delete.
            return AdminFactoryHelper.AdminTeamF.GetTeamForSiteMap(netsportId);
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
            // AdminDataType.Team tells the shared sitemap helper which kind of reference to
            // remove; a null snapshot is passed through as null.
            AdminProcessHelper.AdminSitemapP.RemoveSiteMapReference(netsportId, AdminDataType.Team, (AdminTeamEntity)before);
        }

        ///<summary>
        ///DeleteTeamHonour
        ///</summary>
        ///<param name="teamId">teamId</param>
        ///<param name="recurringEventId">recurringEventId</param>
        ///<param name="seasonId">seasonId</param>
        public void DeleteTeamHonour(int teamId, int recurringEventId, int seasonId)
        {
            Log.Info("AdminTeamProcess.DeleteTeamHonour(int teamId {0}, int recurringEventId {1}, int seasonId {2})", teamId, recurringEventId, seasonId);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // Unlike the player honour methods, no TransactionScope is opened, so the factory
                // call runs in whatever transaction context the caller has, if any.
                AdminFactoryHelper.AdminTeamF.DeleteTeamHonour(teamId, recurringEventId, seasonId);
            }
            catch (Exception e)
            {
                // Logged and rethrown with the original stack trace.
                Log.Error("AdminTeamProcess.DeleteTeamHonour", e);
                throw;
            }
            finally
            {
                stopWatch.Stop();
                Log.Info("AdminTeamProcess.DeleteTeamHonour - TimeTaken {0}", stopWatch.Elapsed);
            }
        }

        ///<summary>
        ///InsertTeamHonour
        ///</summary>
        ///<param name="teamId">teamId</param>
        ///<param name="sportId">sportId</param>
        ///<param name="recurringEventId">recurringEventId</param>
        ///<param name="competitionId">competitionId</param>
        ///<param name="seasonId">seasonId</param>
        ///<param name="disciplineId">disciplineId</param>
        ///<param name="genderId">genderId</param>
        ///<param name="rank">rank</param>
        ///<param name="rankSort">rankSort</param>
        public void InsertTeamHonour(int teamId, int sportId, int recurringEventId, int competitionId, int seasonId, int disciplineId, int genderId, string rank, int rankSort)
        {
            // Here disciplineId and genderId are plain ints, so callers must supply values,
            // whereas the player version accepts null for both.
            Log.Info("AdminTeamProcess.InsertTeamHonour(int teamId {0}, int sportId {1}, int recurringEventId {2}, int competitionId {3}, int seasonId {4}, int disciplineId {5}, int genderId {6}, string rank {7}, int rankSort {8})", teamId, sportId, recurringEventId, competitionId, seasonId, disciplineId, genderId, rank, rankSort);
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                // Also called without a scope of its own, unlike InsertPlayerHonour.
                AdminFactoryHelper.AdminTeamF.InsertTeamHonour(teamId, sportId, recurringEventId, competitionId, seasonId, disciplineId, genderId, rank, rankSort);
            }
            catch (Exception e)
            {
                Log.Error("AdminTeamProcess.InsertTeamHonour", e);
                throw;
            }
            finally
            {
                // Elapsed time is logged on both success and failure.
                stopWatch.Stop();
                Log.Info("AdminTeamProcess.InsertTeamHonour - TimeTaken {0}", stopWatch.Elapsed);
            }
        }
    }
}
