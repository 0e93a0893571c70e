/*
 * Stores, loads and deletes live coverage group records, each holding a channel, a stream slot,
 * start and end dates, a free flag and one live video. The SaveAdminObject override saves the
 * video first through the video factory, because the group row stores the video id. It then writes
 * the group row, whose output parameter gives the group id, and uses that id to reconcile Live
 * associations, push cable-operator EPG data on updates and copy free HLS URLs onto the video. The
 * remaining public methods read slot, stream, broadcast and feed-monitoring data from the PVP
 * database and walk association chains from the group to product groups, products and data
 * providers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.PSGService;
using com.dranelio.factory.admin.utils;
using com.dranelio.logging;
using System.Linq;
using System.Transactions;


namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Entity factory for AdminLiveCoverageGroupEntity; the base class drives the save, fill and
    /// delete overrides below, and CreateFreeLive goes through its Save.
    /// </summary>
    public class AdminLiveCoverageGroupFactory : BaseAdminEntityFactory<AdminLiveCoverageGroupEntity>
    {

        /// <summary>
        /// Procedure names, grouped by use: the first three read, delete and insert/update the
        /// group row in the Sport database, and most of the others run against the PVP database.
        /// </summary>
        private const string PS_ADMIN_LIVECOVERAGEGROUP = "V6PS_ADMIN_LIVECOVERAGEGROUP";
        private const string PD_ADMIN_LIVECOVERAGEGROUP = "V6PD_ADMIN_LIVECOVERAGEGROUP";
        private const string PI_ADMIN_LIVECOVERAGEGROUP = "V6PI_ADMIN_LIVECOVERAGEGROUP";

        /// <summary>
        /// Not referenced by any method in this class.
        /// </summary>
        private const string PS_ADMIN_LIVEVIDEO = "V6PS_ADMIN_LIVEVIDEO_COVERAGE";
        private const string PU_STREAMS_BRODCASTED = "V6PU_ADMIN_STREAMS_BRODCASTED";

        private const string PU_FEEDB_SCREENS_UPDATE = "V6PU_FEEDB_SCREENS_UPDATE";
        private const string PS_FEEDB_SCREENS = "V6PS_FEEDB_SCREENS";

        private const string FEED_BONUS_REPORT = "V6PI_FEED_BONUS_REPORT";

        /// <summary>
        /// Read by FindNearestLiveCoveragesV2; its rows give LIC_ID and LAN_ID pairs.
        /// </summary>
        private const string PS_NEXT_LIVEVIDEO_V2 = "V6PS_NEXT_LIVEVIDEO_COVERAGE_V2";

        private const string PS_IS_PRD_BROADCASTED = "V6PS_IS_PRD_BROADCASTED";

        /// <summary>
        /// Several of these slot and channel procedure names are not referenced here; the all-slots
        /// premium and free lists and the free URL by slot are the ones in use.
        /// </summary>
        private const string PS_SLOT_BY_CHANNEL = "V6-1PS_SLOT_BY_CHANNEL";
        private const string PS_CHANNEL_BY_SLOT = "V6-1PS_CHANNEL_BY_SLOT";
        private const string PS_ALL_SLOTS_PREMIUM = "V6-1PS_ALL_SLOTS";
        private const string PS_ALL_SLOTS_FREE = "V6-1PS_URL_FREE_ALL_SLOTS";
        private const string PS_SLOT_FREELIVE = "V6-1PS_URL_FREE";

        private const string PS_LCG_BY_DATE_AND_CHANNELID = "V6PS_LCG_BY_DATE_AND_CHANNELID";

        private const string PU_LCG_ID_FOR_PRODUCT = "V6PU_LCG_ID_FOR_PRODUCT";
        
        /// <summary>
        /// The order is fixed: video first, then the group row, then associations and side effects.
        /// Each later step needs an id produced by an earlier one. addedAssociations is passed by
        /// ref and appended to, so the caller sees the Slot and Live associations added here.
        /// </summary>
        protected override AdminLiveCoverageGroupEntity SaveAdminObject(AdminLiveCoverageGroupEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // The sport association must be present and unique; its id is handed to the family
            // query so the group's family follows its sport.
            QueryHelper.ManageFamilyAssocQuery(AssociationHelper.GetMandatoryUniqueAssociationId(adminObject, AdminDataType.Sport, addedAssociations, removedAssociations, isUpdate), adminObject, ref addedAssociations, ref removedAssociations, isUpdate);


            #region manage video

            // Without a video the whole block is skipped, and the group row is later written with
            // a DBNull video id.
            if (adminObject.Video != null)
            {
                AdminLiveVideo liveVideoContent = adminObject.Video;
                // The video is built from the group's own fields. The slot id becomes its file
                // name, and storage dates are set to DateTime.MinValue. It shares the group's
                // Associations collection.
                AdminVideoEntity videoEntity = new AdminVideoEntity(liveVideoContent.Language, adminObject.ModificationInfo, adminObject.DataProvider)
                {
                    FileName = adminObject.SlotID.ToString(),
                    Type = VideoType.Live, //PUFYV2-173
                    GeoBlockingFolder = adminObject.GeoBlockingFolder,
                    InternalName = adminObject.InternalName,
                    Stories = liveVideoContent.Stories,
                    NetsportId = liveVideoContent.NetsportId,
                    SourceLanguage = liveVideoContent.Language,
                    StorageBeginDate = DateTime.MinValue,
                    StorageEndDate = DateTime.MinValue,
                    Associations= adminObject.Associations

                };

                // The added list is copied so that video-only additions below do not leak into the
                // group's own added list. The removed list, by contrast, is the same reference as
                // the caller's.
                List<IBaseAdminAssociationInfo> videoAddedAssociations = null;
                if (addedAssociations != null)
                    videoAddedAssociations = new List<IBaseAdminAssociationInfo>(addedAssociations);
                else
                    videoAddedAssociations = new List<IBaseAdminAssociationInfo>();
                List<IBaseAdminAssociationInfo> videoRemovedAssociations = removedAssociations;
                // An update whose video id is still -1 means a new video is being attached to an
                // existing group. The video then inherits every association the group already has
                // in the database.
                if (isUpdate && videoEntity.NetsportId == -1)
                {
                    videoAddedAssociations.AddRange(AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminObject.DataType, adminObject.NetsportId, adminObject.Language));


                    // Removing anything the caller is also removing keeps the video from gaining
                    // an association the group is losing. Clearing videoRemovedAssociations only
                    // drops this method's local reference, not the caller's list.
                    if (videoRemovedAssociations != null)
                    {
                        //Prevents unwanted associations removal (n-1)
                        videoAddedAssociations.RemoveAll(addedAssoc => videoRemovedAssociations.Contains(addedAssoc));
                        //Process saving only with added associations
                        videoRemovedAssociations = null;
                    }
                }
                // Both lists go through FilterAssociations with the Live and Slot types before the
                // video save; the removed list only when it is still non-null.
                videoAddedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.FilterAssociations(videoAddedAssociations, new AdminDataType[] { AdminDataType.Live, AdminDataType.Slot }));
                if (videoRemovedAssociations != null)
                    videoRemovedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.FilterAssociations(videoRemovedAssociations, new AdminDataType[] { AdminDataType.Live, AdminDataType.Slot }));

                // The saved entity replaces videoEntity, so a new video's assigned NetsportId and
                // stored Stories can be read back below.
                videoEntity = AdminFactoryHelper.AdminVideoF.Save(videoEntity, videoAddedAssociations, videoRemovedAssociations, user, false, false);
                // Slot associations on the video list that the group is not yet adding are copied
                // into the group's added list, matched by type and NetsportId. Example: video list
                // holds Slot 12 and Slot 15 and the group already adds Slot 12, so only Slot 15 is
                // appended.
                foreach (IBaseAdminAssociationInfo association in videoAddedAssociations)
                {
                    if (association.Entity.DataType == AdminDataType.Slot)
                    {
                        bool addAssociation = true;
                        foreach (IBaseAdminAssociationInfo lcgAssociation in addedAssociations)
                        {
                            if (lcgAssociation.Entity.DataType == association.Entity.DataType && lcgAssociation.Entity.NetsportId == association.Entity.NetsportId)
                            {
                                addAssociation = false;
                                break;
                            }
                        }
                        if (addAssociation)
                        {
                            addedAssociations.Add(association);
                        }
                    }
                }

                // The ids and stories written back here are what the group row's @LIC_VID_ID and
                // the Live association below rely on.
                liveVideoContent.NetsportId = videoEntity.NetsportId;
                liveVideoContent.Stories = videoEntity.Stories;
                adminObject.Video = liveVideoContent;
            }

            #endregion
            Query query;


            #region SetEntity
            query = new Query();
            // Parameter names are built from the data type's type string, so the same pattern
            // serves the group, its output id and the user id. On insert, GetSqlValue turns the
            // current NetsportId into the SQL value sent.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            query.CreateParameter("@LIC_TITLE_CH", adminObject.InternalName);
            query.CreateParameter("@LIC_GEOTARGET_CH", adminObject.GeoBlockingFolder);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            query.CreateParameter("@CHA_ID", adminObject.ChannelID);
            query.CreateParameter("@LIC_FIRSTSTART_DT", adminObject.StartDate);
            query.CreateParameter("@LIC_LASTEND_DT", adminObject.EndDate);
            query.CreateParameter("@LIC_SLOTID", adminObject.SlotID);
            query.CreateParameter("@LIC_ISFREE", adminObject.IsFree);
            // adminObject.Video may be null, as the block above allows; no video id is then
            // passed.
            query.CreateParameter("@LIC_VID_ID", adminObject.Video != null ? (object)adminObject.Video.NetsportId : DBNull.Value);

            // One procedure serves insert and update. The id comes back through the output
            // parameter and overwrites adminObject.NetsportId, so every later step uses the stored
            // id.
            query.ExecuteProcedure(Database.Sport, PI_ADMIN_LIVECOVERAGEGROUP);
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            #endregion

            #region CORE Live, Slot, Channel
            // For a new group there are no stored Live associations yet, so the video's Live
            // association is simply added.
            if (!isUpdate)
            {

                if (adminObject.Video != null)
                {
                    addedAssociations.Add(
                            new BaseAdminAssociationInfo(
                                new AdminEntityLocalized(AdminDataType.Live, adminObject.Video.Language)
                                {
                                    NetsportId = adminObject.Video.NetsportId
                                },
                                AdminDataProvider.DranelioTV
                            )
                        );
                }

            }
            else
            {
                // On update, the group's stored Live associations are compared with the current
                // video. Any stored video whose id differs is deleted in all languages through the
                // video factory, so at most the current video stays linked.
                IAdminReference[] associations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminObject.DataType, adminObject.NetsportId, AdminDataType.Live);
                foreach (IAdminReference association in associations)
                {
                    bool associationFound = false;
                    // When the video matches, the loop moves on and that video is kept; every
                    // other stored Live id reaches the Delete call.
                    if (adminObject.Video != null && adminObject.Video.NetsportId == association.NetsportId)
                    {
                        associationFound = true;
                        continue;
                    }
                    if (!associationFound)
                    {
                        AdminFactoryHelper.AdminVideoF.Delete(association.NetsportId, AdminLanguage.All, user);
                    }
                }
                //Adding Association
                if (adminObject.Video != null)
                {
                    // The Live association is added only if the current video was not already
                    // among the stored ones, which avoids a duplicate association.
                    bool associationFound = false;
                    foreach (IAdminReference association in associations)
                    {
                        if (adminObject.Video.NetsportId == association.NetsportId)
                        {
                            associationFound = true;
                            break;
                        }
                    }
                    if (!associationFound)
                    {
                        addedAssociations.Add(
                                new BaseAdminAssociationInfo(
                                    new AdminEntityLocalized(AdminDataType.Live, adminObject.Video.Language)
                                    {
                                        NetsportId = adminObject.Video.NetsportId
                                    },
                                    AdminDataProvider.DranelioTV
                                )
                            );
                    }
                }

            }
            #endregion

            #region managing cable operator(only if isUpdate true)
            // The EPG push happens only on update and after the row is written, so it uses the
            // saved channel id. ManageCableOperatorEPG swallows its own errors, so it cannot fail
            // the save.
            if (isUpdate)
            {
                ManageCableOperatorEPG(adminObject.NetsportId, adminObject.ChannelID);
            }

            #endregion

            List<AdminStreamItem> freeStreams = null;
            // Suppress runs the slot lookup outside any ambient transaction, on the PVP database
            // rather than in the save's transaction.
            using (var ts = new TransactionScope(TransactionScopeOption.Suppress))
            {
                //Get free stream associated to slotID
                freeStreams = AdminFactoryHelper.AdminLiveCoverageGroupF.GetFreeStreamListBySlotID(adminObject.SlotID);
            }                

            // GetFreeStreamListBySlotID returns an empty list rather than null on error, so this
            // loop is safe to run. Only HLS_FREE formats are copied, and only when a video exists.
            foreach (AdminStreamItem item in freeStreams)
            {
                if (item.FormatID == (int)VideoFormat.HLS_FREE && adminObject.Video != null)
                {
                    AdminFactoryHelper.AdminVideoF.SaveVideoFormat(adminObject.Video.NetsportId, item.FormatID, item.Url);
                }
            }

            return adminObject;
        }


        /// <summary>
        /// Resolves the cable operators reachable from the group, then asks the EPG service to set
        /// partners and generate files. The async call is started without waiting for it. All
        /// exceptions are logged and swallowed, so callers never see a failure.
        /// </summary>
        public void ManageCableOperatorEPG(int liveCoverageGroupId, int channelId)
        {
            Log.Info("AdminLiveCoverageGroupFactory.ManageCableOperatorEPG(liveCoverageGroupId {0}, channelId {1})", liveCoverageGroupId, channelId);
            try
            {
                int[] playerCableOperatorIds = GetPlayerCableOperatorIds(liveCoverageGroupId);
                // Null and an empty array both mean there are no operators.
                // GetPlayerCableOperatorIds returns null when the chain breaks or on error, and
                // the service is then not called.
                if (playerCableOperatorIds != null && playerCableOperatorIds.Length > 0)
                {

                    string cableOperatorIdsString = string.Empty;
                    // Builds a log-only string; ids 3 and 7 give "3; 7; ".
                    foreach (int aux in playerCableOperatorIds)
                    {
                        cableOperatorIdsString += aux + "; ";
                    }
                    Log.Info("AdminLiveCoverageGroupFactory.ManageCableOperatorEPG - calling SetPartnersAndGenerateEPGFilesAsync({0},{1},[{2}]) : ", liveCoverageGroupId, channelId, cableOperatorIdsString);
                    
                    EPGServiceClient service = new EPGServiceClient();
                    service.SetPartnersAndGenerateEPGFilesAsync(liveCoverageGroupId, channelId, playerCableOperatorIds);
                }
                else
                {
                    Log.Info("AdminLiveCoverageGroupFactory.ManageCableOperatorEPG - No CableOperator for the LiveCoverageGroup {0}", liveCoverageGroupId);
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminLiveCoverageGroupFactory.ManageCableOperatorEPG - {0} {1}", ex, ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Follows a chain of first associations: group to product group to data provider. If there
        /// is no product group, it goes group to Miscellaneous to data provider instead. That data
        /// provider's cable operator associations give the result. Only element 0 is used at each
        /// step. It returns null when any link is missing or a call throws.
        /// </summary>
        public int[] GetPlayerCableOperatorIds(int liveCoverageGroupId)
        {
            Log.Info("AdminLiveCoverageGroupFactory.GetPlayerCableOperatorIds({0})", liveCoverageGroupId);
            try
            {
                IBaseAdminAssociationInfo[] assocMobileApp = null;
                IBaseAdminAssociationInfo[] assocPlayer = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.LiveCoverageGroup, liveCoverageGroupId, 0, AdminDataType.Ply_PrdGroup);
                if (assocPlayer != null && assocPlayer.Length > 0)
                {
                    assocMobileApp = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, assocPlayer[0].Entity.NetsportId, 0, AdminDataType.DataProvider);
                }
                else
                {
                    IBaseAdminAssociationInfo[] assocMiscellaneous = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.LiveCoverageGroup, liveCoverageGroupId, 0, AdminDataType.Miscellaneous);
                    if (assocMiscellaneous != null && assocMiscellaneous.Length > 0)
                    {
                        assocMobileApp = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Miscellaneous, assocMiscellaneous[0].Entity.NetsportId, 0, AdminDataType.DataProvider);
                    }
                }
                if (assocMobileApp != null && assocMobileApp.Length > 0)
                {
                    IBaseAdminAssociationInfo[] assocCable = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.DataProvider, assocMobileApp[0].Entity.NetsportId, 0, AdminDataType.SportStreamPlayerCableOperators);

                    if (assocCable != null && assocCable.Length > 0)
                    {
                        // Returns the NetsportId of every cable operator association, in the order
                        // returned.
                        return assocCable.Select(c => c.Entity.NetsportId).ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("AdminLiveCoverageGroupFactory.GetPlayerCableOperatorIds - {0} {1}", ex, ex.Message, ex.InnerException);
            }
            return null;


        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // The family of a live coverage group is kept in step with its sport when it is saved; the generic associations are saved by the base class.
        }

        /// <summary>
        /// Deletes the group's videos first, then the group row through the delete procedure with
        /// the user id.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.LiveCoverageGroup), netsportId);
            DataRowCollection coll = query.GetRowsFromSP(Database.Sport, PS_ADMIN_LIVECOVERAGEGROUP);
            int videoId = -1;
            // A video is deleted only when its id differs from the previous row's, so adjacent
            // duplicate rows trigger one delete. Rows with video ids 5, 5, 8 delete 5 then 8. The
            // row's LAN_ID picks the language to delete.
            foreach (DataRow row in coll)
            {
                if ((int)row[QueryHelper.GetTypeString(AdminDataType.Live)] != videoId)
                {
                    videoId = (int)row[QueryHelper.GetTypeString(AdminDataType.Live)];
                    AdminLanguage videoLanguage = (AdminLanguage)(int)row["LAN_ID"];
                    AdminFactoryHelper.AdminVideoF.Delete(videoId, videoLanguage, user);
                }
            }
            Query query2 = new Query();
            query2.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.LiveCoverageGroup), netsportId);
            query2.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query2.ExecuteProcedure(Database.Sport, PD_ADMIN_LIVECOVERAGEGROUP);
        }

        /// <summary>
        /// Only the first row of the read procedure is used. When no rows come back, the entity is
        /// left as it was.
        /// </summary>
        protected override void FillAdminObject(AdminLiveCoverageGroupEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.LiveCoverageGroup), adminObject.NetsportId);

            DataRowCollection coll = query.GetRowsFromSP(Database.Sport, PS_ADMIN_LIVECOVERAGEGROUP);
            if (coll != null && coll.Count > 0)
            {
                adminObject.GeoBlockingFolder = (string)coll[0]["LIC_GEOTARGET_CH"];
                // The channel column is checked for presence and DBNull, and the slot column for
                // DBNull. The other columns are cast directly, so a DBNull in them throws.
                if (coll[0].Table.Columns.Contains("LIC_CHA_ID") && coll[0]["LIC_CHA_ID"] != DBNull.Value)
                {
                    adminObject.ChannelID = (int)coll[0]["LIC_CHA_ID"];
                }
                adminObject.IsFree = Convert.ToBoolean(coll[0]["LIC_ISFREE"]);
                if (coll[0]["LIC_SLOTID"] != DBNull.Value)
                    adminObject.SlotID = (int)coll[0]["LIC_SLOTID"];
                adminObject.StartDate = (DateTime)coll[0]["LIC_FIRSTSTART_DT"];
                adminObject.EndDate = (DateTime)coll[0]["LIC_LASTEND_DT"];
                // A video is always built from the first row's LAN_ID and Live id column, and its
                // stories are loaded through the video factory.
                AdminLiveVideo video = null;
                video = new AdminLiveVideo((AdminLanguage)coll[0]["LAN_ID"]);
                video.NetsportId = (int)coll[0][QueryHelper.GetTypeString(AdminDataType.Live)];
                video.Stories = AdminFactoryHelper.AdminVideoF.GetVideoStories(video.NetsportId);
                adminObject.Video = video;
            }
        }

        #region Helpers

        /// <summary>
        /// Maps the two supported source types to their string forms and throws
        /// NotSupportedException for any other value; GetLiveVideoSourceTypeFromString is its
        /// inverse.
        /// </summary>
        private string GetLiveVideoSourceTypeString(LiveVideoSourceType liveVideoSourceType)
        {
            switch (liveVideoSourceType)
            {
                case LiveVideoSourceType.WindowsMediaEncoder:
                    return "encoder";
                case LiveVideoSourceType.File:
                    return "file";
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Case-sensitive match on the exact strings; anything else, null included, throws
        /// NotSupportedException.
        /// </summary>
        private LiveVideoSourceType GetLiveVideoSourceTypeFromString(string sourceType)
        {
            switch (sourceType)
            {
                case "file":
                    return LiveVideoSourceType.File;
                case "encoder":
                    return LiveVideoSourceType.WindowsMediaEncoder;
                default:
                    throw new NotSupportedException("Unknown LiveVideSourceType");

            }
        }

        #endregion

        /// <summary>
        /// This value also builds the parameter names in SaveAdminObject through
        /// QueryHelper.GetTypeString.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.LiveCoverageGroup; }
        }

        /// <summary>
        /// Called to create a fresh entity instance with the given language, modification info,
        /// provider and translation flag.
        /// </summary>
        protected override AdminLiveCoverageGroupEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminLiveCoverageGroupEntity(language, modificationInfo, dataProvider, wasTranslated);
        }


        /// <summary>
        /// This override returns true.
        /// </summary>
        protected override bool DeleteTranslations
        {
            get { return true; }
        }


        /// <summary>
        /// This will fetch the premium full list
        /// </summary>
        /// <returns></returns>
        public List<AdminStreamItem> GetAllPremiumStreamList()
        {
            // Reads every premium slot from PVP; each row gives slot, channel, name, Wowza flag
            // and URL, with IsFree set to false. On error the exception is logged and the items
            // read so far are returned.
            List<AdminStreamItem> listModel = new List<AdminStreamItem>();
            try
            {
                Query query = new Query();
                DataRowCollection coll = query.GetRowsFromSP(Database.PVP, PS_ALL_SLOTS_PREMIUM);

                if (coll != null && coll.Count > 0)
                {
                    foreach (DataRow row in coll)
                    {
                        AdminStreamItem item = new AdminStreamItem
                        {
                            SlotID = (int)row["SLOT_Id"],
                            ChannelId = (int)row["CHA_Id"],
                            SlotName = (string)row["SLOT_Name"],
                            IsWowza = Convert.ToBoolean(row["SLOT_IsWowza"]),
                            Url = (string)row["CHS_Url"],
                            IsFree = false
                        };
                        listModel.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Unable to execute procedure {0} : {1} ", PS_ALL_SLOTS_PREMIUM, ex.Message + " " + ex.StackTrace);
            }
            return listModel;
        }

        /// <summary>
        /// This will fetch a a free/premium full list
        /// </summary>
        /// <returns></returns>
        public List<AdminStreamItem> GetAllStreamList()
        {
            try
            {
                // Free items come first, then premium. Both helpers catch their own errors, so an
                // empty part just shortens the list. Null is returned only if something outside
                // them throws.
                return GetAllFreeStreamList().Concat(GetAllPremiumStreamList()).ToList();
            }
            catch
            {
                return null;
            }
        }

        public List<AdminStreamItem> GetAllFreeStreamList()
        {
            List<AdminStreamItem> listModel = new List<AdminStreamItem>();
            try
            {
                Query query = new Query();
                DataRowCollection coll = query.GetRowsFromSP(Database.PVP, PS_ALL_SLOTS_FREE);

                if (coll != null && coll.Count > 0)
                {
                    foreach (DataRow row in coll)
                    {
                        AdminStreamItem item = new AdminStreamItem
                        {
                            SlotID = (int)row["SLOT_Id"],
                            SlotName = (string)row["SLOT_Name"],
                            Url = (string)row["SLOT_URL"],
                            IsFree = true
                        };
                        listModel.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Unable to execute procedure {0} : {1} ", PS_ALL_SLOTS_FREE, ex.Message + " " + ex.StackTrace);
            }
            return listModel;
        }


        /// <summary>
        /// This will fetch a premium list by slot Id
        /// </summary>
        /// <returns></returns>
        public List<AdminStreamItem> GetPremiumStreamBySlotID(int? slotID)
        {
            // Loads the full premium list on every call and filters it in memory by slot id.
            List<AdminStreamItem> premiumStreams = GetAllPremiumStreamList();
            return premiumStreams.Where(s => s.SlotID == slotID).ToList();
        }

        public int GetSlotIdByChannelId(int channelId)
        {
            // Defaults to slot 1 when no premium stream has the channel. Otherwise the first match
            // wins: channels 4 to slot 9 and 4 to slot 11 return 9.
            int slotId = 1;
            var definedChannel = GetAllPremiumStreamList().FirstOrDefault(s => s.ChannelId == channelId);

            if (definedChannel != null)
                slotId = definedChannel.SlotID;

            return slotId;
        }

        //PFYV2-462
        public List<AdminStreamItem> GetFreeStreamListBySlotID(int? slotID)
        {
            // Runs the free-URL procedure for one slot. Each row gives URL, slot, format id and
            // name, and FormatID is what SaveAdminObject checks for HLS_FREE. Returns an empty
            // list on error.
            List<AdminStreamItem> free = new List<AdminStreamItem>();
            try
            {
                Log.Info("AdminLiveCoverageGroupFactory. GetAdminStreamItem( slotID {0} )", slotID);
                Query query = new Query();
                query.CreateParameter("@SLOT_Id", slotID);
                DataRowCollection coll = query.GetRowsFromSP(Database.PVP, PS_SLOT_FREELIVE);

                if (coll != null && coll.Count > 0)
                {
                    foreach (DataRow row in coll)
                    {
                        AdminStreamItem streamItem = new AdminStreamItem
                        {
                            Url = (string)row["SLOT_URL"],
                            SlotID = (int)row["SLOT_ID"],
                            FormatID = (int)row["SFO_Id"],
                            SlotName = (string)row["SLOT_Name"],
                        };
                        free.Add(streamItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Unable to execute procedure {0} : {1} ", PS_SLOT_FREELIVE, ex.Message + " " + ex.StackTrace);
            }

            return free;
        }


        #region utilities
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminLiveCoverageGroupEntity entity, bool isUpdate)
        {
            // The name list ignores isUpdate and always comes from
            // GetCompleteNameListAsTranslated.
            return GetCompleteNameListAsTranslated(entity);
        }

        /// <summary>
        /// This will update LiveMonitoring State in Feed's DB
        /// </summary>
        /// <param name="ListToUpdate"></param>
        public void UpdateLiveMonitoringList(object[][] ListToUpdate)
        {
            try
            {
                // Each inner array of ListToUpdate becomes one row of the two-int table-valued
                // parameter built by CreateParameterDatatable. Errors are logged and not rethrown,
                // so callers cannot tell whether the update ran.
                Query query = new Query();
                DataTable feedsToUpdate = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT, ListToUpdate);
                query.CreateParameter("@TVP_FEEDS_ADDED", feedsToUpdate);
                query.ExecuteProcedure(Database.PVP, PU_FEEDB_SCREENS_UPDATE);
            }
            catch (Exception ex)
            {
                Log.Error("Unable to execute procedure {0} : {1} ", PU_FEEDB_SCREENS_UPDATE, ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This will provide informations on a selected screen
        /// </summary>
        /// <param name="ScreenId"></param>
        /// <returns></returns>
        public Dictionary<int, int> GetScreenRelatedLives(int ScreenId)
        {
            Dictionary<int, int> LiveActiveList = new Dictionary<int, int>();

            try
            {
                Query query = new Query();
                query.CreateParameter("@SCREEN_ID", ScreenId);
                DataRowCollection coll = query.GetRowsFromSP(Database.PVP, PS_FEEDB_SCREENS);

                if (coll != null && coll.Count > 0)
                {
                    for (int i = 0; i < coll.Count; i++)
                    {
                        // Keys are LiveID and values are ScreenID. A repeated LiveID makes
                        // Dictionary.Add throw, which the catch logs, so the dictionary returned
                        // keeps only the rows before it.
                        LiveActiveList.Add((int)coll[i]["LiveID"], (int)coll[i]["ScreenID"]);
                    }
                }
            }

            catch (Exception ex)
            {
                Log.Error("Unable to execute procedure {0} : {1} ", PS_FEEDB_SCREENS, ex.Message + " " + ex.StackTrace);
            }
            return LiveActiveList;
        }

        /// <summary>
        /// Update live stream brodcasting state for the Product
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="broadcasted"></param>
        public void UpdateLiveStream(AdminLiveCoverageGroupEntity entity, int prdPcId, int prdTVId, int prdIOSId, int prdANDROIDId, int prdXBoxId, int prdWPhoneId, int broadcasted)
        {
            Log.Info("AdminLiveCoverageGroupFactory.UpdateLiveStream(entity.NetsportId {0}, entity.channelId {1}, prdPcId {2}, prdTVId {3}, prdIOSId {4}, prdANDROIDId {5}, prdXBoxId {6}, prdWPhoneId {7}, broadcasted {8})", entity.NetsportId, entity.ChannelID, prdPcId, prdTVId, prdIOSId, prdANDROIDId, prdXBoxId, prdWPhoneId, broadcasted);
            Query query = new Query();

            // One product id per platform is sent. With them go the broadcast flag through
            // GetSqlValue, plus the group's channel and id. Unlike most methods here, a failure is
            // logged and rethrown.
            query.CreateParameter("@PRD_PC_ID", prdPcId);
            query.CreateParameter("@PRD_TV_ID", prdTVId);
            query.CreateParameter("@PRD_IOS_ID", prdIOSId);
            query.CreateParameter("@PRD_ANDR_ID", prdANDROIDId);
            query.CreateParameter("@PRD_XBOX_ID", prdXBoxId);
            query.CreateParameter("@PRD_WPH_ID", prdWPhoneId);

            query.CreateParameter("@STR_BRODCASTED", Query.GetSqlValue(broadcasted));
            query.CreateParameter("@CHA_ID", entity.ChannelID);
            query.CreateParameter("@PRD_LCG_ID", entity.NetsportId);


            try
            {
                query.ExecuteProcedure(Database.PVP, PU_STREAMS_BRODCASTED);
            }
            catch (Exception ex)
            {
                Log.Error("Cannot Execute Procedure {0} on VIDEOSHOP", ex, PU_STREAMS_BRODCASTED);
                throw (ex);
            }

        }



        // PFYV2-239 Flux bonus

        /// <summary>
        /// Report state of a live coverage to the feedEngine
        /// </summary>
        /// <param name="values"></param>
        public void ReportLiveCoverage(string[] values)
        {

            try
            {
                // values must hold at least four items: an integer id, a name, an integer status
                // and a comment. An input such as "12", "Final", "1", "ok" fits. A short array or
                // a non-numeric id or status throws inside the try, so it is only logged and the
                // procedure is not run.
                Query query = new Query();

                query.CreateParameter("@LIVECOVERAGEID", int.Parse(values[0]));
                query.CreateParameter("@LIVECOVERAGENAME", values[1]);
                query.CreateParameter("@LIVECOVERAGESTATUS", int.Parse(values[2]));
                query.CreateParameter("@LIVECOVERAGECOMMENT", values[3]);

                query.ExecuteProcedure(Database.PVP, FEED_BONUS_REPORT);
            }
            catch (Exception ex)
            {
                Log.Error("Unable to execute procedure {0} : {1} ", FEED_BONUS_REPORT, ex.Message + " " + ex.StackTrace);
            }
        }
        public Dictionary<int, int> FindNearestLiveCoveragesV2()
        {
            // Maps LIC_ID to LAN_ID. The finally block is empty, so any error, including a
            // duplicate LIC_ID, reaches the caller.
            Dictionary<int, int> Result = new Dictionary<int, int>();
            try
            {
                DataRowCollection coll = new Query().GetRowsFromSP(Database.Sport, PS_NEXT_LIVEVIDEO_V2);
                if (coll != null && coll.Count > 0)
                {
                    foreach (DataRow dr in coll)
                    {
                        Result.Add((int)dr["LIC_ID"], (int)dr["LAN_ID"]);
                    }
                }
            }
            finally { }
            return Result;
        }

        public void ManageNonMandatoryAssociations(AdminLiveCoverageGroupEntity ent)
        {
            // Premium groups read their product group, partner and PC broadcast state through
            // associations. Free groups instead count as broadcast when any Live association has
            // video formats.
            if (!ent.IsFree)
            {
                IBaseAdminAssociationInfo[] productAssociations = null;
                IBaseAdminAssociationInfo[] dpAssociations = null;

                // This tries Miscellaneous before the product group. GetPlayerCableOperatorIds
                // checks them in the opposite order, so a group with both can resolve differently
                // in the two methods.
                IBaseAdminAssociationInfo[] miscellaneousAssociations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.LiveCoverageGroup, ent.NetsportId, 0, AdminDataType.Miscellaneous);
                if (miscellaneousAssociations != null && miscellaneousAssociations.Length > 0)
                {
                    ent.ProductGroupName = miscellaneousAssociations[0].Entity.LocalizedName;
                    productAssociations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Miscellaneous, miscellaneousAssociations[0].Entity.NetsportId, 0, AdminDataType.Ply_Product);
                    dpAssociations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Miscellaneous, miscellaneousAssociations[0].Entity.NetsportId, 0, AdminDataType.DataProvider);
                }
                else
                {
                    IBaseAdminAssociationInfo[] productGroupAssociations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.LiveCoverageGroup, ent.NetsportId, 0, AdminDataType.Ply_PrdGroup);
                    if (productGroupAssociations != null && productGroupAssociations.Length > 0)
                    {

                        ent.ProductGroupName = productGroupAssociations[0].Entity.LocalizedName;

                        productAssociations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, productGroupAssociations[0].Entity.NetsportId, 0, AdminDataType.Ply_Product);
                        dpAssociations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, productGroupAssociations[0].Entity.NetsportId, 0, AdminDataType.DataProvider);
                    }
                }

                if (dpAssociations != null && dpAssociations.Length > 0)
                {
                    // Only the first data provider's name is added to Partners.
                    ent.Partners.Add(dpAssociations[0].Entity.LocalizedName);
                }
                if (productAssociations != null && productAssociations.Length > 0)
                {
                    // The PC product is found by a case-insensitive substring match on "( pc )" in
                    // its localized name. Only the first match is used.
                    IBaseAdminAssociationInfo prdPC = productAssociations.FirstOrDefault(prd => prd.Entity.LocalizedName.ToLower().Contains("( pc )"));
                    if (prdPC != null)
                    {
                        //RETRIEVE STREAM BROADCASTED TO KNOW IF LIVE IS BR or NOT
                        Query query = new Query();

                        query.CreateParameter("@PRD_PC_ID", prdPC.Entity.NetsportId);
                        query.CreateParameter("@PRD_LCG_ID", ent.NetsportId);

                        DataRowCollection coll = query.GetRowsFromSP(Database.PVP, PS_IS_PRD_BROADCASTED);
                        if (coll != null && coll.Count > 0)
                        {
                            // The flag column is read as an int and converted, so a nonzero value
                            // means broadcast. When no row comes back, IsBroadcasted is left
                            // unchanged.
                            ent.IsBroadcasted = Convert.ToBoolean((int)coll[0]["STR_BROADCATED_BL"]);
                        }
                    }
                }
            }
            else
            {
                // IsBroadcasted is only ever set to true here, never reset to false, so it keeps
                // any earlier value when no Live video has formats.
                foreach (IBaseAdminAssociationInfo aux in ent.Associations)
                {
                    if (aux.Entity.DataType == AdminDataType.Live)
                    {
                        ObservableCollection<AdminVideoFormat> videoFormats = AdminFactoryHelper.AdminVideoF.GetVideoFormats(aux.Entity.NetsportId);
                        if (videoFormats != null && videoFormats.Count > 0)
                        {
                            ent.IsBroadcasted = true;
                        }
                    }
                }
            }
        }

        public void DeleteLiveCoverageGroupsByDateAndChannelId(AdminUserListable user, DateTime date, int channelId)
        {
            try
            {
                Log.Info("DeleteLiveCoverageGroupsByDateAndChannelId(date {0}, channelId {1}", date, channelId);
                List<AdminLiveCoverageGroupEntity> lstLCG = new List<AdminLiveCoverageGroupEntity>();
                Query query = new Query();
                query.CreateParameter("@Date", date);
                query.CreateParameter("@ChannelId", channelId);
                // Finds the groups for one date and channel and deletes each through the base
                // Delete in all languages.
                DataRowCollection coll = query.GetRowsFromSP(Database.Sport, PS_LCG_BY_DATE_AND_CHANNELID);

                if (coll != null && coll.Count > 0)
                {
                    foreach (DataRow row in coll)
                    {
                        // Each delete has its own try, so one failure is logged and the loop goes
                        // on to the next group. Only a failure of the lookup itself is rethrown.
                        try
                        {
                            if (row["LIC_ID"] != DBNull.Value)
                            {
                                Log.Info("DeleteLiveCoverageGroupsByDateAndChannelId - Delete LCG_ID {0}", (int)row["LIC_ID"]);
                                Delete((int)row["LIC_ID"], AdminLanguage.All, user);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Unable to delete  LCG {0} : {1} ", (int)row["LIC_ID"], ex.Message + " " + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Unable to execute procedure {0} : {1} ", PS_LCG_BY_DATE_AND_CHANNELID, ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        public void UpdateLiveCoverageGroupForCurrentProduct(AdminLiveCoverageGroupEntity entity)
        {


            try
            {

                // Only the product group path is followed here, with no Miscellaneous fallback.
                // The first product group's PC product, matched as in
                // ManageNonMandatoryAssociations, is linked to this group's id.
                IBaseAdminAssociationInfo[] productGroupAssociations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.LiveCoverageGroup, entity.NetsportId, 0, AdminDataType.Ply_PrdGroup);
                if (productGroupAssociations != null && productGroupAssociations.Length > 0)
                {

                    IBaseAdminAssociationInfo[] productAssociations = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, productGroupAssociations[0].Entity.NetsportId, 0, AdminDataType.Ply_Product);
                    if (productAssociations != null && productAssociations.Length > 0)
                    {
                        IBaseAdminAssociationInfo prdPC = productAssociations.FirstOrDefault(prd => prd.Entity.LocalizedName.ToLower().Contains("( pc )"));
                        if (prdPC != null)
                        {
                            Log.Info("UpdateLiveCoverageGroupForCurrentProduct - LCG_ID {0}, PRD_ID {1}", entity.NetsportId, prdPC.Entity.NetsportId);

                            Query query = new Query();
                            query.CreateParameter("@LCG_ID", entity.NetsportId);
                            query.CreateParameter("@PRD_ID", prdPC.Entity.NetsportId);
                            query.ExecuteProcedure(Database.PVP, PU_LCG_ID_FOR_PRODUCT);

                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Any failure along the chain or in the procedure is logged under the update
                // procedure's name and rethrown.
                Log.Error("Unable to execute procedure {0} : {1} ", PU_LCG_ID_FOR_PRODUCT, ex.Message + " " + ex.StackTrace);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Builds and saves a free group with fixed user, topic, geo folder and agency values. It
        /// takes a picture, a sport and a story per requested language. Returns the new id, or -1
        /// when Save returns null.
        /// </summary>
        public int CreateFreeLive(string name, DateTime start, DateTime end, int slotId, int channelId, int sportId, int pictureId, int[] languages)
        {
            AdminUserDate adminUserDate = new AdminUserDate(new AdminUserContactable()
            {
                NetsportId = 128,
                InternalName = "dev"
            }, DateTime.Now);

            AdminUserListable adminUserListable = new AdminUserListable()
            {
                InternalName = "dev",
                NetsportId = 128
            };

            // Language 0 is passed for the entity itself; the languages array only shapes the
            // stories.
            AdminLiveCoverageGroupEntity lcg = new AdminLiveCoverageGroupEntity(0, adminUserDate, AdminDataProvider.DranelioTV, false);

            ObservableCollection<IBaseAdminAssociationInfo> addedAssociations = new ObservableCollection<IBaseAdminAssociationInfo>();
            ObservableCollection<IBaseAdminAssociationInfo> removedAssociations = new ObservableCollection<IBaseAdminAssociationInfo>();

            lcg.InternalName = name;
            lcg.LocalizedName = name;

            lcg.ChannelID = channelId;
            lcg.SlotID = slotId;
            lcg.StartDate = start;
            lcg.EndDate = end;
            lcg.GeoBlockingFolder = "ebu";

            // Topic : 727 free Live
            AdminTopicEntity topic = AdminFactoryHelper.AdminTopicF.Get(727, 0);
            // Topic, picture and sport are each added as a DranelioTV association, and go to Save
            // with an empty removed list.
            BaseAdminAssociationInfo associationTopic = new BaseAdminAssociationInfo
            {
                Entity = topic,
                Provider = AdminDataProvider.DranelioTV
            };
            addedAssociations.Add(associationTopic);

            // Picture
            AdminPictureEntity picture = AdminFactoryHelper.AdminPictureF.Get(pictureId, 0);
            BaseAdminAssociationInfo associationPicture = new BaseAdminAssociationInfo
            {
                Entity = picture,
                Provider = AdminDataProvider.DranelioTV
            };
            addedAssociations.Add(associationPicture);

            // Sport
            AdminExternalEntity<AdminSportEntity> adminExternalEntity = AdminFactoryHelper.AdminSportF.Get(sportId, AdminDataProvider.DranelioTV, 0);
            BaseAdminAssociationInfo associationSport = new BaseAdminAssociationInfo
            {
                Entity = adminExternalEntity.Entity,
                Provider = AdminDataProvider.DranelioTV
            };
            addedAssociations.Add(associationSport);

            // Desc
            List<AdminStoryElement> stories = new List<AdminStoryElement>();
            // One story object is mutated and cloned per language, so each list entry is the clone
            // taken after its Language was set.
            AdminStoryElement story = new AdminStoryElement(adminUserDate);

            story.Picture = new AdminPictureThumbnail()
            {
                NetsportId = picture.NetsportId,
                Thumbnail = picture.Thumbnail
            };

            story.IsModified = true;
            story.LongTitle = name;
            story.ShortTeaser = "";
            story.SEOTitle = name;
            story.Agency = new AdminAgencySearchable(AdminLanguage.All, adminUserDate)
            {
                NetsportId = 16,
                LocalizedName = "Dranelio"
            };

            for (int i = 0; i < languages.Count(); i++)
            {
                story.Language = (AdminLanguage)languages[i];
                stories.Add((AdminStoryElement)story.Clone());
            }

            // An extra All-language story is added when the list lacks AdminLanguage.All. Two
            // languages, neither of them All, give three stories.
            if (!languages.Contains((int)AdminLanguage.All))
            {
                story.Language = AdminLanguage.All;
                stories.Add((AdminStoryElement)story.Clone());
            }

            // The video is created with NotSet and then switched to All, so all the stories sit on
            // one All-language video.
            AdminLiveVideo video = new AdminLiveVideo(AdminLanguage.NotSet);
            video.Language = AdminLanguage.All;
            for (int i = 0; i < stories.Count(); i++)
            {
                video.Stories.Add(stories[i]);
            }
            lcg.Video = video;

            // IsFree is set before Save, so SaveAdminObject sees a free group when it copies free
            // HLS URLs for the slot.
            lcg.IsFree = true;
            AdminLiveCoverageGroupEntity result = Save(lcg, addedAssociations.ToList(), removedAssociations.ToList(), adminUserListable);
            if (result != null)
                return result.NetsportId;
            return -1;
        }
    }
}
