/*
 * Saves, loads and deletes VOD groups, whose content is a list of videos that are themselves
 * saved, fetched and deleted through the video factory. A save first resolves the group's sport
 * and family associations. It then saves each video with its own copy of the group's association
 * changes and gathers the video associations. Only after that does it create the group row or
 * reconcile the stored video links against the list. Loading and deleting both read the group's
 * video rows from one select procedure and then fetch or delete each video in its row's language.
 */
using com.dranelio.business.admin;
using com.dranelio.data;

using System;
using System.Collections.Generic;
using System.Data;

using com.dranelio.factory.admin.utils;

namespace com.dranelio.factory.admin
{
    public class AdminVodGroupFactory : BaseAdminEntityFactory<AdminVodGroupEntity>
    {
        #region Constants
        /// <summary>
        /// The select returns one row per video of the group with its id and LAN_ID; the insert
        /// takes no input and returns the new group id.
        /// </summary>
        private const string PS_ADMIN_VODGROUP = "V6PS_ADMIN_VODGROUP";
        private const string PI_ADMIN_VODGROUP = "V6PI_ADMIN_VODGROUP";
        #endregion

        #region Public overriden methods

        protected override AdminVodGroupEntity SaveAdminObject(AdminVodGroupEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // save family association
            int sportId = AssociationHelper.GetMandatoryUniqueAssociationId(adminObject, AdminDataType.Sport, addedAssociations, removedAssociations, isUpdate);

            // GetMandatoryUniqueAssociationId takes the sport from the pending changes.
            // ManageFamilyAssocQuery then works from that sport and, through ref, may change both
            // association lists.
            QueryHelper.ManageFamilyAssocQuery(sportId, adminObject, ref addedAssociations, ref removedAssociations, isUpdate);

            for (int i = 0; i < adminObject.Videos.Count; i++)
            {
                AdminVideoEntity videoEntity = adminObject.Videos[i];
                // Each video gets its own copy of the added list so that its extra entries stay
                // out of the group's list. The removed list is shared by reference until it is
                // cleared below.
                List<IBaseAdminAssociationInfo> videoAddedAssociations = null;
                if (addedAssociations != null)
                {
                    videoAddedAssociations = new List<IBaseAdminAssociationInfo>(addedAssociations);
                }
                else
                {
                    videoAddedAssociations = new List<IBaseAdminAssociationInfo>();
                }
                List<IBaseAdminAssociationInfo> videoRemovedAssociations = removedAssociations;
                // A new video (-1) in an existing group gets the group's stored sport associations
                // read from the database, because an unchanged sport need not appear in the
                // pending changes. Pending removals are taken out of that list, and the removed
                // list is dropped, since a new video has nothing to remove.
                if (videoEntity.NetsportId == -1 && isUpdate)
                {
                    videoAddedAssociations.AddRange(AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminObject.DataType, adminObject.NetsportId, adminObject.Language, AdminDataType.Sport));
                    if (videoRemovedAssociations != null)
                    {
                        videoAddedAssociations.RemoveAll(addedAssoc => videoRemovedAssociations.Contains(addedAssoc));
                        videoRemovedAssociations = null;
                    }
                }
                // Both lists pass through AssociationHelper.FilterAssociations with the Video type
                // before the video is saved, and the results are copied into new lists.
                videoAddedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.FilterAssociations(videoAddedAssociations, new[] { AdminDataType.Video, AdminDataType.Video }));
                if (videoRemovedAssociations != null)
                {
                    videoRemovedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.FilterAssociations(videoRemovedAssociations, new[] { AdminDataType.Video, AdminDataType.Video }));
                }
                // The entity returned by Save is written back into Videos at the end of the
                // iteration, so a new video carries its assigned id into the association steps
                // below.
                videoEntity = AdminFactoryHelper.AdminVideoF.Save(videoEntity, videoAddedAssociations, videoRemovedAssociations, user, false, false);

                // Video associations from this video's list are merged into the group's added
                // list, skipping any whose type and id are already there. If the list already
                // holds Video 42 and this one holds 42 and 57, only 57 is appended.
                foreach (IBaseAdminAssociationInfo assoc in videoAddedAssociations)
                {
                    if (assoc.Entity.DataType == AdminDataType.Video)
                    {
                        bool addAssoc = true;
                        foreach (IBaseAdminAssociationInfo addedGroupedVideoAssoc in addedAssociations)
                        {
                            if (addedGroupedVideoAssoc.Entity.DataType == assoc.Entity.DataType && addedGroupedVideoAssoc.Entity.NetsportId == assoc.Entity.NetsportId)
                            {
                                addAssoc = false;
                                break;
                            }
                        }
                        if (addAssoc)
                        {
                            addedAssociations.Add(assoc);
                        }
                    }
                }
                adminObject.Videos[i] = videoEntity;
            }

            // All videos are saved before the group row is inserted, so on creation each video
            // already has an id when its association to the new group is added.
            if (!isUpdate)
            {
                Query query = new Query();
                query.CreateOutputParameter("@" + QueryHelper.GetTypeString(AdminDataType.VodGroup), DbType.Int32);
                query.ExecuteProcedure(Database.Admin, PI_ADMIN_VODGROUP);
                adminObject.NetsportId = (int)query.OutputParams["@" + QueryHelper.GetTypeString(AdminDataType.VodGroup)].Value;
                foreach (AdminVideoEntity video in adminObject.Videos)
                {
                    addedAssociations.Add(new BaseAdminAssociationInfo(video, AdminDataProvider.Dranelio));
                }
            }
            else
            {

                // On update, stored video links are matched against Videos by NetsportId. Stored
                // videos missing from the list are deleted through the video factory, and listed
                // videos not yet stored get an added association. With 10 and 11 stored and a list
                // holding 11 and a new video saved as 12, video 10 is deleted, 12 is added and 11
                // is left as it is.
                IAdminReference[] actualVideosList = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminObject.DataType, adminObject.NetsportId, AdminDataType.Video);
                foreach (IAdminReference actualVideo in actualVideosList)
                {
                    bool isVideoPresent = false;
                    foreach (AdminVideoEntity videoEntity in adminObject.Videos)
                    {
                        if (videoEntity.NetsportId == actualVideo.NetsportId)
                        {
                            isVideoPresent = true;
                            break;
                        }
                    }
                    if (!isVideoPresent)
                    {
                        AdminFactoryHelper.AdminVideoF.Delete(actualVideo.NetsportId, default(AdminLanguage), user);
                    }
                }
                foreach (AdminVideoEntity videoEntity in adminObject.Videos)
                {
                    bool isVideoPresent = false;
                    foreach (IAdminReference actualVideo in actualVideosList)
                    {
                        if (videoEntity.NetsportId == actualVideo.NetsportId)
                        {
                            isVideoPresent = true;
                            break;
                        }
                    }
                    if (!isVideoPresent)
                    {
                        addedAssociations.Add(new BaseAdminAssociationInfo(videoEntity, AdminDataProvider.Dranelio));
                    }
                }

            }

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // The family and videos of a VOD group are saved with it; the generic associations are saved by the base class.
        }

        /// <summary>
        /// Deletes each video listed for the group, each in its own row's language.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.VodGroup), netsportId);
            DataRowCollection rows = query.GetRowsFromSP(Database.Admin, PS_ADMIN_VODGROUP);
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    AdminFactoryHelper.AdminVideoF.Delete((int)row[QueryHelper.GetTypeString(AdminDataType.Video)], (AdminLanguage)(int)row["LAN_ID"], user);
                }
            }
        }

        /// <summary>
        /// Appends each listed video, fetched through the video factory in its row's language, to
        /// Videos. A null or empty result leaves Videos as it was.
        /// </summary>
        protected override void FillAdminObject(AdminVodGroupEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.VodGroup), adminObject.NetsportId);
            DataRowCollection rows = query.GetRowsFromSP(Database.Admin, PS_ADMIN_VODGROUP);
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    adminObject.Videos.Add(AdminFactoryHelper.AdminVideoF.Get((int)row[QueryHelper.GetTypeString(AdminDataType.Video)], (AdminLanguage)row["LAN_ID"]));
                }
            }
        }

        #endregion

        #region Public properties

        public override AdminDataType DataType
        {
            get { return AdminDataType.VodGroup; }
        }

        protected override AdminVodGroupEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminVodGroupEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        protected override bool DeleteTranslations
        {
            get { return true; }
        }

        /// <summary>
        /// isUpdate is not used: the complete name list is returned as translated for both creation
        /// and update.
        /// </summary>
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminVodGroupEntity entity, bool isUpdate)
        {
            return GetCompleteNameListAsTranslated(entity);
        }

        #endregion
    }
}
