/*
 * Handles admin work on live coverage group entities. It keeps a group's player and event links in
 * step with its player product group when it is saved, creates or updates entries from
 * caller-supplied schedule data, and offers thin lookups that delegate to the live coverage group
 * factory. Two save paths build associations by hand. SaveLiveVideoFromSpinny handles one entry
 * with explicit product group ids. SaveLiveCoverageGroupsForPlayerOption clears a channel's groups
 * for each affected day and then recreates one group per emission from a configured product group.
 * Both fill an added list and a removal list, stamp a fixed user, call SaveAdminEntity, and log
 * exceptions instead of throwing them. Read methods fetch ids from the factory and load each
 * entity through GetAdminEntity, skipping any that load as null.
 */
namespace com.dranelio.process.admin
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using business.admin;
    using factory.admin.utils;
    using logging;
    using Properties;
    using utils;

    /// <summary>
    /// Represents a live coverage group process.
    /// </summary>
    public class AdminLiveCoverageGroupProcess : BaseAdminEntityProcess<AdminLiveCoverageGroupEntity>
    {
        /// <summary>
        /// Links are made from the first player product group added in this save, else from the
        /// first one already stored for this entry. For a new entry (NetsportId -1) the group's
        /// channels are added. On every save the entry's own players and events go to the removal
        /// list and the group's players and events are added, so those links follow the group.
        /// </summary>
        protected override object BeforeSaveAdminEntity(AdminLiveCoverageGroupEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations)
        {
            // Stays null when no added list is given, which sends the lookup straight to the
            // stored associations below.
            IBaseAdminAssociationInfo[] playerProductGroups = null;
            if (addedAssociations != null)
                playerProductGroups = addedAssociations.Where(e => e.Entity.DataType == AdminDataType.Ply_PrdGroup).ToArray();
            // An empty result is treated like null. A save that adds only other kinds of links
            // still syncs to the stored group.
            if (playerProductGroups == null || playerProductGroups.Length == 0)
                playerProductGroups = AdminProcessHelper.AdminLiveCoverageGroupP.GetAdminEntityAssociations(AdminDataType.LiveCoverageGroup, adminEntity.NetsportId, default(AdminLanguage), AdminDataType.Ply_PrdGroup);
            if (playerProductGroups != null && playerProductGroups.Length > 0)
            {
                // Only the first group is used, so extra groups added or stored do not affect
                // players, events or channels. The group is loaded in full so that its
                // Associations can be read.
                AdminPlayerProductGroupEntity playerProductGroup = AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntity(playerProductGroups[0].Entity.NetsportId, default(AdminLanguage));
                // If the group can no longer be loaded, both lists reach the base method
                // unchanged.
                if (playerProductGroup != null)
                {
                    if (adminEntity.NetsportId == -1)
                    {
                        // Channel links are copied only on creation, so an existing entry keeps
                        // its channel even when the group's channels change.
                        foreach (IBaseAdminAssociationInfo association in playerProductGroup.Associations)
                        {
                            if (association.Entity.DataType == AdminDataType.Channel)
                                addedAssociations.Add(new BaseAdminAssociationInfo { Entity = association.Entity, Provider = AdminDataProvider.Dranelio });
                        }
                    }
                    foreach (IBaseAdminAssociationInfo association in playerProductGroup.Associations)
                    {
                        if (association.Entity.DataType == AdminDataType.Player ||
                            association.Entity.DataType == AdminDataType.Event)
                            addedAssociations.Add(new BaseAdminAssociationInfo { Entity = association.Entity, Provider = AdminDataProvider.Dranelio });
                    }
                    // The entry's current players and events are queued for removal after the
                    // group's are queued for addition. One that is in both ends up in both lists.
                    foreach (IBaseAdminAssociationInfo association in adminEntity.Associations)
                    {
                        if (association.Entity.DataType == AdminDataType.Player ||
                            association.Entity.DataType == AdminDataType.Event)
                            removedAssociations.Add(new BaseAdminAssociationInfo { Entity = association.Entity, Provider = AdminDataProvider.Dranelio });
                    }
                }
            }
            // The base save receives the lists as changed here, and its return value is passed
            // back untouched.
            return base.BeforeSaveAdminEntity(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations);
        }


        /// <summary>
        /// Forwards every argument unchanged, so behaviour after the save is entirely the base
        /// class's.
        /// </summary>
        protected override void AfterSaveAdminEntity(AdminLiveCoverageGroupEntity adminEntity, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, List<AdminAdditionalInfoValue> modifiedAddInfos, AdminUserListable user, bool checkModificationInfo, bool resetTranslations, bool isUpdate, object before)
        {
            base.AfterSaveAdminEntity(adminEntity, addedAssociations, removedAssociations, modifiedAddInfos, user, checkModificationInfo, resetTranslations, isUpdate, before);
        }

        /// <summary>
        /// Updates the admin live stream broadcasted.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="broadcasted">The broadcasted.</param>
        public bool UpdateAdminLiveStreamBroadcasted(AdminLiveCoverageGroupEntity entity, int prdPcId, int prdTVId, int prdIOSId, int prdANDROIDId, int prdXBoxId, int prdWPhoneId, int broadcasted)
        {
            // The factory call's outcome is not inspected. The method returns true whenever the
            // call returns, and an exception from it propagates to the caller.
            AdminFactoryHelper.AdminLiveCoverageGroupF.UpdateLiveStream(entity, prdPcId, prdTVId, prdIOSId, prdANDROIDId, prdXBoxId, prdWPhoneId, broadcasted);
            return true;
        }

        /// <summary>
        /// Update Live Coverage Group monitoring -> add it to monitoring list if not present, or update its slotStartDate
        /// </summary>
        /// <param name="listScreens">Contain list of screen -> LCG {screenId, LCGId}</param>
        public void UpdateMonitoringList(Dictionary<int, int> listScreens)
        {
            // Flattens the screen-to-group map into one two-element row per entry, screen id first
            // and group id second. For {3: 42, 5: 17} the factory gets [[3, 42], [5, 17]] in the
            // dictionary's enumeration order.
            var array = new object[listScreens.Count][];

            int i = 0;

            foreach (var kvp in listScreens)
            {
                array[i] = new object[2] { kvp.Key, kvp.Value };
                i++;
            }

            AdminFactoryHelper.AdminLiveCoverageGroupF.UpdateLiveMonitoringList(array);
        }

        /// <summary>
        /// Gets the screen related lives.
        /// </summary>
        /// <param name="screenId">The screen id.</param>
        /// <returns>List<AdminLiveCoverageGroupEntity></returns>
        public List<AdminLiveCoverageGroupEntity> GetScreenRelatedLives(int screenId)
        {
            var res = new List<AdminLiveCoverageGroupEntity>();
            // The factory returns pairs whose keys are live coverage group ids; only the keys are
            // used here.
            var screenRelatedLivesIds = AdminFactoryHelper.AdminLiveCoverageGroupF.GetScreenRelatedLives(screenId);

            if (screenRelatedLivesIds != null && screenRelatedLivesIds.Count > 0)
            {
                foreach (var screenRelatedLive in screenRelatedLivesIds)
                {
                    // Entries are loaded in the default language. Ids that no longer load are
                    // skipped rather than failing the whole list.
                    var adminLcg = GetAdminEntity(screenRelatedLive.Key, default(AdminLanguage));

                    if (adminLcg == null)
                        continue;

                    // Player product links are fetched separately and appended to the loaded
                    // entity, so callers see them alongside whatever associations GetAdminEntity
                    // already filled in.
                    foreach (var association in
                        GetAdminEntityAssociations(AdminDataType.LiveCoverageGroup, adminLcg.NetsportId, default(AdminLanguage), AdminDataType.Ply_Product))
                    {
                        adminLcg.Associations.Add(association);
                    }

                    res.Add(adminLcg);
                }
            }

            return res;
        }



        /// <summary>
        /// Gets the flat screens lives.
        /// </summary>
        /// <returns>Dictionary<AdminLiveCoverageGroupEntity, int></returns>
        public Dictionary<AdminLiveCoverageGroupEntity, int> GetFlatScreensLives()
        {
            var res = new Dictionary<AdminLiveCoverageGroupEntity, int>();
            // Screen ids 0, 1 and 2 are queried in turn, 2 included. Each loaded group is mapped
            // to the screen index it came from.
            for (int i = 0; i <= 2; ++i)
            {
                foreach (var screenRelatedLive in AdminFactoryHelper.AdminLiveCoverageGroupF.GetScreenRelatedLives(i))
                {
                    var adminLcg = GetAdminEntity(screenRelatedLive.Key, default(AdminLanguage));

                    if (adminLcg != null)
                        res.Add(adminLcg, i);
                }
            }
            return res;
        }




        public int GetPcProductFromLcg(int lcgId)
        {
            // Resolves in two hops: first the live's first player product group, then that group's
            // products.
            IBaseAdminAssociationInfo[] pps = AdminProcessHelper.AdminLiveCoverageGroupP.GetAdminEntityAssociations(AdminDataType.LiveCoverageGroup, lcgId, default(AdminLanguage), AdminDataType.Ply_PrdGroup);
            if (pps != null && pps.Length > 0)
            {
                // The PC product is the first product whose localized name contains the literal "(
                // PC )", spaces included and case-sensitive. "Final ( PC )" matches but "Final
                // (PC)" does not. With no match, the null-conditional chain yields -1.
                return AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, pps[0].Entity.NetsportId, default(AdminLanguage), AdminDataType.Ply_Product).FirstOrDefault(e => e.Entity.DataType == AdminDataType.Ply_Product && e.Entity.LocalizedName.Contains("( PC )"))?.Entity.NetsportId ?? -1;
            }
            // -1 is returned when the live has no product group, as above when it has no PC product.
            return -1;
        }





        /// <summary>
        /// Gets all slots.
        /// </summary>
        /// <returns>List<AdminStreamItem></returns>
        public List<AdminStreamItem> GetAllSlots()
        {
            // Returns the factory list as is. The premium and free variants below differ only in
            // which factory query they call.
            return AdminFactoryHelper.AdminLiveCoverageGroupF.GetAllStreamList();
        }


        /// <summary>
        /// Gets all premium slots.
        /// </summary>
        /// <returns>List<AdminStreamItem></returns>
        public List<AdminStreamItem> GetAllPremiumSlots()
        {
            return AdminFactoryHelper.AdminLiveCoverageGroupF.GetAllPremiumStreamList();
        }

        /// <summary>
        /// Gets all free slots.
        /// </summary>
        /// <returns>List<AdminStreamItem></returns>
        public List<AdminStreamItem> GetAllFreeSlots()
        {
            return AdminFactoryHelper.AdminLiveCoverageGroupF.GetAllFreeStreamList();
        }

        /// <summary>
        /// Reports the live coverage.
        /// </summary>
        /// <param name="values"></param>
        public void ReportLiveCoverage(string[] values)
        {
            // The values are passed through without checks; their layout is set by the factory.
            AdminFactoryHelper.AdminLiveCoverageGroupF.ReportLiveCoverage(values);
        }

        /// <summary>
        /// Creates a live coverage group when liveCoverageID is -1, otherwise updates the stored
        /// one, and returns the saved entity's id. It returns -2 when a new entry's product group
        /// has no pictures. It returns -1 when the update target is missing or any step throws, and
        /// exceptions are logged, not rethrown. grilles needs at least one element, since its first
        /// item becomes the slot id; partners is only logged.
        /// </summary>
        public int SaveLiveVideoFromSpinny(int liveCoverageID, string liveCoverageName, DateTime startDate, DateTime endDate, int sectionId, int[] grilles, int[] productGroupsID, string[] partners, AdminUserDate userDate, int channelId)
        {
            Log.Info("AdminLiveCoverageGroupProcess.SaveLiveVideoFromSpinny(int liveCoverageID {0},string liveCoverageName {1},DateTime startDate {2},DateTime endDate {3},int sectionId {4}, int[] grilles {5},int[] productGroupsID {6},string[] partners {7},AdminUserDate userDate {8}, int channelId {9})",
                liveCoverageID,
                liveCoverageName,
                startDate,
                endDate,
                sectionId,
                grilles,
                productGroupsID,
                partners,
                userDate,
                channelId);

            // productGroupsID selects the group kind. {5, -1} or {5} uses player product group 5,
            // while {5, 9} uses child group 9 and element 0 is not used again.
            bool IsPlayer = true;

            if (productGroupsID != null && productGroupsID.Length > 1 && productGroupsID[1] != -1)
                IsPlayer = false;

            int netsportId = -1;

            var customAssociations = new ObservableCollection<IBaseAdminAssociationInfo>();
            var customWrittenAssociations = new ObservableCollection<IBaseAdminAssociationInfo>();

            try
            {
                // Underscores become spaces on both paths, so "Final_round" is stored as "Final
                // round". Null or empty names are left as they are.
                liveCoverageName = !string.IsNullOrEmpty(liveCoverageName) ? liveCoverageName.Replace('_', ' ') : liveCoverageName;
                if (liveCoverageID == -1)
                {
                    var lcgEntity = new AdminLiveCoverageGroupEntity(default(AdminLanguage), userDate, AdminDataProvider.Dranelio, false);


                    // sectionId 1 adds a suffix to the name on creation only; the update path
                    // never appends it.
                    if (sectionId == 1)
                    {
                        liveCoverageName = liveCoverageName + "(gratuit)";
                    }

                    lcgEntity.InternalName = liveCoverageName;
                    lcgEntity.LocalizedName = liveCoverageName;
                    lcgEntity.ChannelID = channelId;
                    // Only the first slot id is used. An empty array throws here, and the method
                    // then returns -1.
                    lcgEntity.SlotID = grilles[0];
                    lcgEntity.GeoBlockingFolder = "ebu";
                    lcgEntity.StartDate = startDate;
                    lcgEntity.EndDate = endDate;
                    // sectionId 0 picks topic 759 and any other value picks topic 727. The update
                    // path uses the same rule.
                    var topic = AdminProcessHelper.AdminTopicP.GetAdminEntity(sectionId == 0 ? 759 : 727, default(AdminLanguage));
                    customAssociations.Add(new BaseAdminAssociationInfo { Entity = topic, Provider = AdminDataProvider.Dranelio });
                    IBaseAdminAssociationInfo[] pictures;
                    if (IsPlayer)
                    {
                        pictures = AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, productGroupsID[0], default(AdminLanguage), AdminDataType.Picture);
                    }
                    else
                    {
                        pictures = AdminProcessHelper.AdminPlayerProductGroupChildP.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroupChild, productGroupsID[1], default(AdminLanguage), AdminDataType.Picture);
                    }
                    // An empty picture array stops creation with -2 before anything is saved.
                    if (pictures != null && pictures.Length == 0)
                    {
                        return -2;
                    }
                    if (pictures != null && pictures.Length > 0)
                    {
                        customAssociations.Add(pictures[0]);
                    }

                    // The first picture is loaded in full so its id and thumbnail can be copied
                    // into the story.
                    AdminPictureEntity picture = AdminProcessHelper.AdminPictureP.GetAdminEntity(pictures[0].Entity.NetsportId, default(AdminLanguage));

                    // The video carries a single French story. Its long title and SEO title are
                    // both the final name, including any suffix added above.
                    lcgEntity.Video = new AdminLiveVideo(AdminLanguage.NotSet)
                    {
                        Language = AdminLanguage.French,
                        Stories =
                            {
                                new AdminStoryElement(userDate)
                                {
                                    Picture =
                                        new AdminPictureThumbnail()
                                        {
                                            NetsportId =
                                                picture.NetsportId,
                                            Thumbnail =
                                                picture.Thumbnail
                                        },
                                    IsModified = true,
                                    LongTitle = liveCoverageName,
                                    ShortTeaser = "",
                                    SEOTitle = liveCoverageName,
                                    Language = AdminLanguage.French,
                                    Agency = new AdminAgencySearchable(default(AdminLanguage),userDate){NetsportId = 16, LocalizedName = "Dranelio"}
                                },

                            },
                    };

                    IBaseAdminAssociationInfo[] products;
                    if (IsPlayer)
                    {
                        // The group itself is linked, in addition to its picture and channel.
                        AdminPlayerProductGroupEntity prodGroup = AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntity(productGroupsID[0], default(AdminLanguage));
                        if (prodGroup != null)
                        {
                            var customAssociation = new BaseAdminAssociationInfo { Entity = prodGroup, Provider = AdminDataProvider.Dranelio };
                            customAssociations.Add(customAssociation);
                        }
                    }
                    else
                    {
                        AdminPlayerProductGroupChildEntity prodGroup = AdminProcessHelper.AdminPlayerProductGroupChildP.GetAdminEntity(productGroupsID[1], default(AdminLanguage));
                        if (prodGroup != null)
                        {
                            var customAssociation = new BaseAdminAssociationInfo { Entity = prodGroup, Provider = AdminDataProvider.Dranelio };
                            customAssociations.Add(customAssociation);
                        }
                    }

                    if (IsPlayer)
                    {
                        // Despite the variable name, these are the group's channel associations;
                        // the first one becomes the entry's channel link.
                        products = AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, productGroupsID[0], default(AdminLanguage), AdminDataType.Channel);
                    }
                    else
                    {
                        products = AdminProcessHelper.AdminPlayerProductGroupChildP.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroupChild, productGroupsID[1], default(AdminLanguage), AdminDataType.Channel);
                    }

                    if (products != null && products.Length > 0)
                    {
                        customAssociations.Add(products[0]);
                    }

                    // Creation is saved under a fixed user record. The removal list is empty
                    // because a new entry has nothing to unlink.
                    var user = new AdminUserListable() { InternalName = "spinny", NetsportId = 1347 };
                    var response = AdminProcessHelper.AdminLiveCoverageGroupP.SaveAdminEntity(lcgEntity, customAssociations.ToList(), customWrittenAssociations.ToList(), user, false, false);
                    // A null response leaves the id at -1.
                    if (response != null)
                    {
                        netsportId = response.NetsportId;
                    }
                }
                else
                {
                    // A missing entry leaves the id at -1 without saving.
                    var lcgEntity = AdminProcessHelper.AdminLiveCoverageGroupP.GetAdminEntity(liveCoverageID, default(AdminLanguage));
                    if (lcgEntity != null)
                    {
                        // The update path rewrites name, channel, slot and dates, but leaves the
                        // geo-blocking folder and video as stored.
                        lcgEntity.InternalName = liveCoverageName;
                        lcgEntity.LocalizedName = liveCoverageName;
                        lcgEntity.ChannelID = channelId;
                        lcgEntity.SlotID = grilles[0];
                        lcgEntity.StartDate = startDate;
                        lcgEntity.EndDate = endDate;
                        foreach (var assoc in lcgEntity.Associations)
                        {
                            // Each stored topic link is swapped for the section's topic: the new
                            // one is added and the old one removed. An entry with no topic gains
                            // none.
                            if (assoc.Entity.DataType == AdminDataType.Topic)
                            {
                                var customAssociation = new BaseAdminAssociationInfo { Entity = AdminProcessHelper.AdminTopicP.GetAdminEntity(sectionId == 0 ? 759 : 727, default(AdminLanguage)), Provider = AdminDataProvider.Dranelio };
                                var customAssociation2 = new BaseAdminAssociationInfo { Entity = assoc.Entity, Provider = AdminDataProvider.Dranelio }; 

                                customAssociations.Add(customAssociation);
                                customWrittenAssociations.Add(customAssociation2);
                            }
                        }

                        #region product & productgroup

                        {
                            // Product groups are read from storage rather than from
                            // lcgEntity.Associations. Every stored one is queued for removal and
                            // the requested group is queued for addition.
                            var associations = AdminProcessHelper.AdminLiveCoverageGroupP.GetAdminEntityAssociations(AdminDataType.LiveCoverageGroup, lcgEntity.NetsportId, default(AdminLanguage), AdminDataType.Ply_PrdGroup);
                            // If no product group is stored, the product group link is left alone
                            // and the requested ids are not applied.
                            if (associations != null && associations.Length > 0)
                            {
                                foreach (var association in associations)
                                {
                                    var customAssociation = new BaseAdminAssociationInfo { Entity = association.Entity, Provider = AdminDataProvider.Dranelio };
                                    customWrittenAssociations.Add(customAssociation);
                                }

                                if (IsPlayer)
                                {
                                    var prodGroup = AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntity(productGroupsID[0], default(AdminLanguage));
                                    customAssociations.Add(new BaseAdminAssociationInfo { Entity = prodGroup, Provider = AdminDataProvider.Dranelio });
                                }
                                else
                                {
                                    var prodGroup = AdminProcessHelper.AdminPlayerProductGroupChildP.GetAdminEntity(productGroupsID[1], default(AdminLanguage));
                                    customAssociations.Add(new BaseAdminAssociationInfo { Entity = prodGroup, Provider = AdminDataProvider.Dranelio });
                                }
                            }
                        }
                        
                        #endregion
                        // Updates are saved under a different fixed user than creation. The saved
                        // id is read straight from the result, and any failure in this block is
                        // caught and leaves -1.
                        var user = new AdminUserListable() { InternalName = "dev", NetsportId = 128 };
                        netsportId = AdminProcessHelper.AdminLiveCoverageGroupP.SaveAdminEntity(lcgEntity, customAssociations.ToList(), customWrittenAssociations.ToList(), user, false, false).NetsportId;
                    }
                }
            }
            catch (Exception exception)
            {
                // Only the message and stack trace are logged.
                Log.Error(exception.Message + exception.StackTrace);
            }


            return netsportId;
        }


        public KeyValuePair<int, int[]> SaveLiveCoverageGroupAndGetPartners(int liveCoverageID, string liveCoverageName, DateTime startDate, DateTime endDate, int sectionId, int[] grilles, int[] productGroupsID, string[] partners, AdminUserDate userDate, int channelId)
        {
            Log.Info("AdminLiveCoverageGroupProcess.SaveLiveCoverageGroupAndGetPartners(int liveCoverageID {0},string liveCoverageName {1},DateTime startDate {2},DateTime endDate {3},int sectionId {4}, int[] grilles {5},int[] productGroupsID {6},string[] partners {7},AdminUserDate userDate {8}, int channelid {9})",
                liveCoverageID,
                liveCoverageName,
                startDate,
                endDate,
                sectionId,
                grilles,
                productGroupsID,
                partners,
                userDate,
                channelId);

            // The partner lookup runs on whatever id comes back, including the -1 and -2 failure
            // values.
            var createLiveCoverageGroupResult = SaveLiveVideoFromSpinny(liveCoverageID, liveCoverageName, startDate, endDate, sectionId, grilles, productGroupsID, partners, userDate, channelId);

            Log.Info("AdminLiveCoverageGroupProcess.SaveLiveCoverageGroupAndGetPartners - Created LiveCoverageGroup : {0}", createLiveCoverageGroupResult);

            // The pair's key is the saved id and its value is the player cable operator ids for
            // that id.
            return new KeyValuePair<int, int[]>(createLiveCoverageGroupResult, GetPlayerCableOperatorIds(createLiveCoverageGroupResult));
        }

        public void SaveLiveCoverageGroupsForPlayerOption(List<PlayerOptionEmission> emissions, AdminUserDate userDate, int channelId)
        {
            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            // Null or empty input does nothing, not even the timing log.
            if (emissions != null && emissions.Count > 0)
            {
                Log.Info("AdminLiveCoverageGroupProcess.SaveLiveCoverageGroupsForPlayerOption(nb emssions {0}, user {1}, channelId {2})", emissions.Count, userDate, channelId);
                try
                {
                    AdminUserListable user = new AdminUserListable() { InternalName = "spinny", NetsportId = 1347 };

                    //Delete previous emissions 
                    var emissionDatesList = emissions.Where(e => true).Select(e => e.Start.Date).GroupBy(d => d.Date).Select(d => d.First()).ToList();
                    // Each distinct calendar day among emission start times is cleared for the
                    // channel before any emission is saved. Three emissions on one day and one on
                    // the next produce two delete calls. A group on a cleared day that no emission
                    // recreates is therefore gone.
                    foreach (var emissionDate in emissionDatesList)
                    {
                        AdminFactoryHelper.AdminLiveCoverageGroupF.DeleteLiveCoverageGroupsByDateAndChannelId(user, emissionDate, channelId);
                    }

                    var liveCoverageGroups = new List<AdminLiveCoverageGroupEntity>();
                    // Emissions are saved one at a time in input order. A failed one returns null
                    // and is skipped while the rest continue.
                    foreach (var emission in emissions)
                    {
                        var liveCoverageGroupEntity = SaveLiveCoverageGroupForPlayerOption(emission, userDate, channelId);
                        if (liveCoverageGroupEntity != null)
                        {
                            liveCoverageGroups.Add(liveCoverageGroupEntity);
                        }
                    }

                    if (liveCoverageGroups != null && liveCoverageGroups.Count > 0)
                    {
                        // Picks the group that most recently started by sorting on start and
                        // taking the last one not after now. With starts at 10:00, 14:00 and 20:00
                        // and now at 15:00, the 14:00 group is chosen.
                        var liveCoverageEntity = liveCoverageGroups.OrderBy(l => l.StartDate).LastOrDefault(l => l.StartDate <= DateTime.Now);

                        // If none has started yet, the fallback is the last group in save order.
                        // That is the last surviving emission in input order, not necessarily the
                        // latest start.
                        if (liveCoverageEntity == null)
                            liveCoverageEntity = liveCoverageGroups.LastOrDefault();

                        AdminFactoryHelper.AdminLiveCoverageGroupF.UpdateLiveCoverageGroupForCurrentProduct(liveCoverageEntity);
                    }
                }
                catch (Exception exception)
                {
                    // An exception here ends the batch: later emissions are not saved and the
                    // current-product update is skipped.
                    Log.Error(exception.Message + exception.StackTrace);
                }
                finally
                {
                    // Elapsed time is logged whether the batch succeeded or threw.
                    watch.Stop();
                    Log.Info("AdminLiveCoverageGroupProcess.SaveLiveCoverageGroupsForPlayerOption() - TimeTaken {0}", watch.Elapsed);
                }
            }
        }



        /// <summary>
        /// Builds and saves one new group per emission from the configured product group, returning
        /// the saved entity or null on any failure. Unlike SaveLiveVideoFromSpinny, it always uses
        /// topic 759, the player product group kind, and the slot mapped to the channel.
        /// </summary>
        public AdminLiveCoverageGroupEntity SaveLiveCoverageGroupForPlayerOption(PlayerOptionEmission emission, AdminUserDate userDate, int channelId)
        {
            Log.Info("AdminLiveCoverageGroupProcess.SaveLiveCoverageGroupForPlayerOption(name {0},startDate {1},endDate {2}, user {3}, channelId {4})",
                emission.Name,
                emission.Start,
                emission.End,
                userDate,
                channelId);

            // productGroupID => config.productGroupID
            var productGroupID = Settings.Default.SquashProductGroupId;

            // custumAssociations => ObservableCollection
            var customAssociations = new ObservableCollection<IBaseAdminAssociationInfo>();
            // Stays empty, because a new entry has nothing to unlink.
            var customWrittenAssociations = new ObservableCollection<IBaseAdminAssociationInfo>();

            try
            {
                var lcgEntity = new AdminLiveCoverageGroupEntity(default(AdminLanguage), userDate, AdminDataProvider.Dranelio, false);

                lcgEntity.InternalName = emission.Name;
                lcgEntity.LocalizedName = emission.Name;
                lcgEntity.ChannelID = channelId;
                // The slot comes from the channel rather than from the caller.
                lcgEntity.SlotID = AdminFactoryHelper.AdminLiveCoverageGroupF.GetSlotIdByChannelId(channelId);
                lcgEntity.GeoBlockingFolder = "ebu";
                lcgEntity.StartDate = emission.Start;
                lcgEntity.EndDate = emission.End;

                var direct = AdminProcessHelper.AdminTopicP.GetAdminEntity(759, default(AdminLanguage));
                var customAssociation = new BaseAdminAssociationInfo { Entity = direct, Provider = AdminDataProvider.Dranelio };
                customAssociations.Add(customAssociation);
                var pictures = AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, productGroupID, default(AdminLanguage), AdminDataType.Picture);

                // Having no pictures raises an exception that the catch below logs, so the method
                // returns null.
                if (pictures != null && pictures.Length == 0)
                {
                    throw new Exception(string.Format("Not picture found for productGroupId {0}", productGroupID));
                }
                if (pictures != null && pictures.Length > 0)
                {
                    customAssociations.Add(pictures[0]);
                }

                AdminPictureEntity picture = AdminProcessHelper.AdminPictureP.GetAdminEntity(pictures[0].Entity.NetsportId, default(AdminLanguage));

                // The long title is the emission name, while the SEO title is the emission
                // description.
                lcgEntity.Video = new AdminLiveVideo(AdminLanguage.NotSet)
                {
                    Language = AdminLanguage.French,
                    Stories =
                    {
                        new AdminStoryElement(userDate)
                        {
                            Picture =
                                new AdminPictureThumbnail()
                                {
                                    NetsportId =
                                        picture.NetsportId,
                                    Thumbnail = picture.Thumbnail
                                },
                            IsModified = true,
                            LongTitle = emission.Name,
                            ShortTeaser = "",
                            SEOTitle = emission.Description,
                            Language = AdminLanguage.French,
                            Agency = new AdminAgencySearchable(default(AdminLanguage), userDate){NetsportId = 16, LocalizedName = "Dranelio"}
                        },
                    },
                };

                // The group itself is linked, in addition to its picture and channel.
                var prodGroup = AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntity(productGroupID, default(AdminLanguage));
                if (prodGroup != null)
                {
                    var customAssociation2 = new BaseAdminAssociationInfo { Entity = prodGroup, Provider = AdminDataProvider.Dranelio };
                    customAssociations.Add(customAssociation2);
                }
                // These are the group's channel associations; the first one becomes the entry's
                // channel link.
                var products = AdminProcessHelper.AdminPlayerProductGroupP.GetAdminEntityAssociations(AdminDataType.Ply_PrdGroup, productGroupID, default(AdminLanguage), AdminDataType.Channel);

                if (products != null && products.Length > 0)
                {
                    customAssociations.Add(products[0]);
                }

                var user = new AdminUserListable() { InternalName = "spinny", NetsportId = 1347 };

                // Saved through this instance directly, with an empty removal list.
                var response = SaveAdminEntity(lcgEntity, customAssociations.ToList(), customWrittenAssociations.ToList(), user, false, false);
                
                if (response != null)
                {
                    return response;
                }
            }
            catch (Exception exception)
            {
                Log.Error(exception.Message + exception.StackTrace);
            }
            return null;
        }

        public AdminLiveCoverageGroupEntity[] FindNearestLiveCovragesV2()
        {
            //Get the nearestLiveCoverageIds
            var nearestLiveCoverageIds = AdminFactoryHelper.AdminLiveCoverageGroupF.FindNearestLiveCoveragesV2();

            var res = new List<AdminLiveCoverageGroupEntity>();

            foreach (var nearestLiveCoverageId in nearestLiveCoverageIds)
            {
                // Each pair carries an id and a numeric language that is cast to AdminLanguage, so
                // each entry loads in its own language. Entries that fail to load are dropped, and
                // the result keeps the factory's order.
                var lc = GetAdminEntity(nearestLiveCoverageId.Key, (AdminLanguage)nearestLiveCoverageId.Value);
                if (lc != null)
                {
                    // Every returned entity goes through ManageNonMandatoryAssociations before it
                    // is added.
                    ManageNonMandatoryAssociations(lc);
                    res.Add(lc);
                }
            }
            return res.ToArray();
        }

        public void ManageNonMandatoryAssociations(AdminLiveCoverageGroupEntity entity)
        {
            // Passes the same entity instance straight to the factory.
            AdminFactoryHelper.AdminLiveCoverageGroupF.ManageNonMandatoryAssociations(entity);
        }

        private void SaveOrUpdateAssociations()
        {
            

        }

        internal int[] GetPlayerCableOperatorIds(int liveCoverageGroupId)
        {
            // Used by SaveLiveCoverageGroupAndGetPartners to pair a saved id with its operator
            // ids.
            return AdminFactoryHelper.AdminLiveCoverageGroupF.GetPlayerCableOperatorIds(liveCoverageGroupId);
        }
    }
}
