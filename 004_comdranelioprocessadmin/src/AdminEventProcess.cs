/*
 * Saves of event entities get two extra steps around the base save. Before saving, each round
 * association flagged as modified is queued in both the removed and added lists, and the entity's
 * translation flag is returned as the value that reaches the after-save step. After an insert, the
 * event gets a sitemap reference. If that flag is true, the sitemap is also regenerated for the
 * event and its sport.
 */
using com.dranelio.business.admin;
using com.dranelio.process.admin.utils;
using System;
using System.Collections.Generic;


namespace com.dranelio.process.admin
{
    /// <summary>
    /// AdminEvent Process class
    /// </summary>
    public class AdminEventProcess : BaseAdminEntityProcess<AdminEventEntity>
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
        protected override object BeforeSaveAdminEntity(AdminEventEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            // A null association list means there is nothing to queue, and looping over it would
            // throw.
            if (adminEntity.Associations != null)
            {
                foreach (IBaseAdminAssociationInfo association in adminEntity.Associations)
                {
                    // The as-cast yields null for other association kinds, so only round
                    // associations pass the check below.
                    EventRoundAssociationInfo eventRoundAssociation = association as EventRoundAssociationInfo;
                    if (eventRoundAssociation != null && eventRoundAssociation.IsModified)
                    {
                        // Putting the same object in both lists makes the change appear as a
                        // removal plus an addition of that round association.
                        addedAssociations.Add(eventRoundAssociation);
                        removedAssociations.Add(eventRoundAssociation);
                    }
                }
            }

            // AfterSaveAdminEntity unboxes its before argument with a bool cast, so this return
            // must stay a bool.
            return adminEntity.WasTranslated;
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
        protected override void AfterSaveAdminEntity(AdminEventEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            // Updates skip all sitemap work; only a newly inserted event gets a reference.
            if (isUpdate == false)
            {
                // A new event has no prior associations or prior date, so nulls are passed for
                // those and the entity's own date fills the date slot.
                DateTime? oldModifDate = adminEntity.ModificationInfo.Date;
                AdminProcessHelper.AdminSitemapP.AddSiteMapReference(adminEntity, null, oldModifDate, null);
                if ((bool)before)
                {
                    // Needs at least one association whose entity is a Sport, and the first match
                    // supplies the sport id; with none, Find returns null and the dereference
                    // throws.
                    int sportId = ((IAdminIdentifier)adminEntity.Associations.Find(delegate (IBaseAdminAssociationInfo ass)
                    {
                        return ass.Entity.DataType == AdminDataType.Sport;
                    }).Entity).NetsportId;
                    AdminProcessHelper.AdminSitemapP.RegenerateSitemap(adminEntity.NetsportId, sportId);
                }
            }
        }
    }
}
