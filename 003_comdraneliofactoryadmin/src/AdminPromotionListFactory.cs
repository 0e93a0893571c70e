/*
 * Reads, saves and deletes promotion lists in the Netsport database through stored procedures, by
 * overriding the storage hooks of BaseAdminEntityFactory. SaveAdminObject puts the list's general
 * fields, its container id and a table of items into one query, with optional added and removed
 * association tables, then runs the insert procedure and writes the returned id back onto the
 * entity. FillAdminObject reads a two-table result, with the list header first and the items
 * second. It rebuilds each item's picture through the entity factory and each link through the
 * link factory. Two public methods look up promotion containers, either the children of a parent
 * or the one holding a given list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminPromotionListFactory : BaseAdminEntityFactory<AdminPromotionListEntity>
    {
        //SP and PARAM
        private static string PS_ADMIN_PROMOTION_CONTAINER = "V6PS_ADMIN_PROMOTION_CONTAINER";
        private static string PS_ADMIN_PROMOTION_LIST_CONTAINER = "V6PS_ADMIN_PROMOTION_LIST_CONTAINER";
        /// <summary>
        /// The PS, PI and PD procedures are used by FillAdminObject, SaveAdminObject and
        /// DeleteAdminObject in that order.
        /// </summary>
        private const string PS_ADMIN_PROMOTION_LIST = "V6PS_ADMIN_PROMOTION_LIST";
        private const string PI_ADMIN_PROMOTION_LIST = "V6PI_ADMIN_PROMOTION_LIST";
        private const string PD_ADMIN_PROMOTION_LIST = "V6PD_ADMIN_PROMOTION_LIST";

        //database
        private const int DB_LENGTH_NAME_CH = 50;
        /// <summary>
        /// Item titles are cut to this length at a word boundary before they go into the items
        /// table.
        /// </summary>
        private const int DB_LENGTH_TITLE_CH = 100;
        private const int DB_LENGTH_DESCRIPTION_CH = 1000;

        /// <summary>
        /// Both columns are cast directly, so a DBNull in POC_ID or POC_NAME_CH throws
        /// InvalidCastException here.
        /// </summary>
        private static AdminPromotionContainer BuildAdminPromotionContainerFromDataRow(DataRow row)
        {
            AdminPromotionContainer promotionContainer = new AdminPromotionContainer
            {
                NetsportId = (int)row["POC_ID"],
                Name = (string)row["POC_NAME_CH"]
            };

            return promotionContainer;
        }

        public List<AdminPromotionContainer> GetAdminPromotionContainer(int? parent)
        {
            Query q = new Query();
            q.CreateParameter("@PARENT_POC_ID", parent);
            DataRowCollection dr = q.GetRowsFromSP(Database.Netsport, PS_ADMIN_PROMOTION_CONTAINER);

            // Never returns null: a null or empty row collection gives an empty list.
            if (dr != null && dr.Count > 0)
            {
                List<AdminPromotionContainer> containers = new List<AdminPromotionContainer>(dr.Count);
                foreach (DataRow row in dr)
                {
                    containers.Add(BuildAdminPromotionContainerFromDataRow(row));
                }
                return containers;

            }
            return new List<AdminPromotionContainer>();
        }

        /// <summary>
        /// Reads only the first returned row and copies each column that is not DBNull.
        /// </summary>
        public AdminPromotionContainer GetAdminPromotionListContainer(int promotionListId)
        {
            AdminPromotionContainer admincontainer = new AdminPromotionContainer();
            Query q = new Query();
            q.CreateParameter("@POL_ID", promotionListId);
            DataRowCollection dr = q.GetRowsFromSP(Database.Netsport, PS_ADMIN_PROMOTION_LIST_CONTAINER);

            if (dr != null && dr.Count > 0)
            {
                var res = dr[0];
                if (res["POC_ID"] != DBNull.Value)
                {
                    admincontainer.NetsportId = (int)res["POC_ID"];
                }

                if (res["POC_NAME_CH"] != DBNull.Value)
                {
                    admincontainer.Name = (string)res["POC_NAME_CH"];
                }
            }
            // Always returns a container object. If no row comes back, or a column is DBNull, that
            // field keeps the default of a new AdminPromotionContainer.
            return admincontainer;
        }
        /// <summary>
        /// The id parameter and the output parameter are both named from the entity's DataType
        /// string, so they match whatever prefix QueryHelper gives. InternalName keeps whole words
        /// up to DB_LENGTH_ENTITY_NAME, and LocalizedName is set to the same trimmed value.
        /// </summary>
        protected override AdminPromotionListEntity SaveAdminObject(AdminPromotionListEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            //add metadata
            adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.Name, DB_LENGTH_ENTITY_NAME);
            adminObject.LocalizedName = adminObject.InternalName;

            Query q = new Query();

            //add general info
            q.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            q.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));
            q.CreateParameter("@POL_NAME_CH", Query.GetSqlValue(adminObject.Name));
            // A list with no container sends DBNull. The cast to object gives both branches of the
            // conditional the same type.
            q.CreateParameter("@POC_ID", adminObject.Container == null ? (object)DBNull.Value : Query.GetSqlValue(adminObject.Container.NetsportId));

            //output parameters
            q.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            //items
            List<object[]> items = new List<object[]>(adminObject.Items.Count);
            // Each item becomes one seven-column row in this order: order, picture id,
            // target-blank flag, title, description, link URL and link label. If an item has no
            // picture or no link, the matching columns are null. A link with no FriendlyUrl sends
            // no URL, even when it has a label.
            for (int i = 0; i < adminObject.Items.Count; i++)
            {
                items.Add(new object[] { 

                        adminObject.Items[i].Order,
                        (adminObject.Items[i].Picture == null) ? default(int?) : (adminObject.Items[i].Picture).NetsportId,
                        (adminObject.Items[i].Link == null) ? default(bool?) : (adminObject.Items[i].Link).IsTargetBlank,
                        (adminObject.Items[i].Title != null) ? StringUtil.TrimCompleteWordsToLength(adminObject.Items[i].Title, DB_LENGTH_TITLE_CH) : null,
                        (adminObject.Items[i].Description != null) ? adminObject.Items[i].Description : null,
                        (adminObject.Items[i].Link != null && (adminObject.Items[i].Link).FriendlyUrl != null) ? adminObject.Items[i].Link.GetDatabaseUrl() : null,
                        (adminObject.Items[i].Link != null && (adminObject.Items[i].Link).Label != null) ? adminObject.Items[i].Link.Label : null,
                
                                });
            }
            q.CreateParameter("@TVP_ITEMS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_CHAR_CHAR_CHAR_CHAR, items.ToArray()));

            //added associations datatable
            List<AdminDataType> adminDataTypeFilters = new List<AdminDataType>();
            // The same empty filter list is used for both association tables. Each table parameter
            // is added only when the helper returns a table.
            DataTable addedAssociationsDataTable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, adminDataTypeFilters);
            if (addedAssociationsDataTable != null)
            {
                q.CreateParameter("@TVP_ASSOCIATIONS_ADDED", addedAssociationsDataTable);
            }

            //removed associations datatable
            DataTable removedAssociationsDataTable = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, adminDataTypeFilters);
            if (removedAssociationsDataTable != null)
            {
                q.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removedAssociationsDataTable);
            }


            //execute
            q.ExecuteProcedure(Database.Netsport, PI_ADMIN_PROMOTION_LIST);
            // The output parameter is read only after the procedure has run. If the procedure
            // leaves it DBNull, the int cast throws.
            adminObject.NetsportId = (int)q.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        /// <summary>
        /// Both lists are copied into new lists, with null treated as empty, so the caller's ref
        /// variables end up with fresh lists. If both lists are empty the method returns without
        /// calling the database. Otherwise it sends the entity id, the two tables and the user id,
        /// then passes both copies to AssociationHelper.FilterAssociations, which can replace them
        /// through ref.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // every association type goes through the promotionlist's own association procedure
            addedAssociations = new List<IBaseAdminAssociationInfo>(addedAssociations ?? new List<IBaseAdminAssociationInfo>());
            removedAssociations = new List<IBaseAdminAssociationInfo>(removedAssociations ?? new List<IBaseAdminAssociationInfo>());
            if (addedAssociations.Count == 0 && removedAssociations.Count == 0)
                return;

            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
            DataTable added = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations);
            if (added != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", added);
            DataTable removed = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations);
            if (removed != null)
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", removed);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.ExecuteProcedure(Database.Netsport, "V6PI_ADMIN_PROMOTION_LIST_ASSOC");

            AssociationHelper.FilterAssociations(ref addedAssociations, ref removedAssociations);
        }

        /// <summary>
        /// Sends only the list id; the user is not passed to the delete procedure.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.PromotionList), netsportId);
            q.ExecuteProcedure(Database.Netsport, PD_ADMIN_PROMOTION_LIST);
        }
        /// <summary>
        /// Table 0 holds the list header and table 1 holds one row per item. POL_NAME_CH is cast
        /// without a DBNull check. The container is set with its id only, so its name is left
        /// unset. Items is replaced only when table 1 has rows; otherwise the entity keeps the
        /// Items it already had.
        /// </summary>
        protected override void FillAdminObject(AdminPromotionListEntity adminObject)
        {
            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.PromotionList), adminObject.NetsportId);
            q.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));

            DataSet ds = q.GetDataSetFromSP(Database.Netsport, PS_ADMIN_PROMOTION_LIST);

            if (ds != null)
            {
                DataRowCollection dr = ds.Tables[0].Rows;

                if (dr != null && dr.Count > 0)
                {
                    adminObject.Name =(string) dr[0]["POL_NAME_CH"];
                    if (dr[0]["POC_ID"] != DBNull.Value)
                    {
                        adminObject.Container = new AdminPromotionContainer(){NetsportId = (int)dr[0]["POC_ID"]};
                    }

                    DataRowCollection item = ds.Tables[1].Rows;
                    if (item != null && item.Count > 0)
                    {
                        ObservableCollection<AdminPromotionListItem> items = new ObservableCollection<AdminPromotionListItem>();
                        foreach (DataRow o in item)
                        {
                            AdminPromotionListItem listItem = new AdminPromotionListItem();
                            if (o["ITEM_TITLE_CH"] != DBNull.Value)
                            {
                                listItem.Title = (string)o["ITEM_TITLE_CH"];
                            }

                            if (o["ITEM_DESCRIPTION_CH"] != DBNull.Value)
                            {
                                listItem.Description = (string)o["ITEM_DESCRIPTION_CH"];
                            }

                            listItem.Order = (int)o["ORDER_NU"];
                            if (o[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
                            {
                                // A stored id of 0 or less is treated as no picture, so no
                                // thumbnail is loaded.
                                int? imageId = (int)o[QueryHelper.GetTypeString(AdminDataType.Picture)];
                                if (imageId > 0)
                                {
                                    listItem.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(imageId.GetValueOrDefault());
                                }
                            }

                            // The link is created only when a URL is stored. The URL is resolved
                            // into a BaseAdminLink and copied onto the item link, then label and
                            // target-blank are applied where they are not DBNull.
                            if (o["LINK_URL_CH"] != DBNull.Value)
                            {
                                listItem.Link = new AdminPromotionListItemLink();
                                string url = (string)o["LINK_URL_CH"];
                                BaseAdminLink baseAdminLink = AdminFactoryHelper.AdminLinkF.GetLinkFromUrl(url);
                                listItem.Link.UpdateFromBaseAdminLink(baseAdminLink);
                            
                                if (o["LINK_LABEL_CH"] != DBNull.Value)
                                {
                                    listItem.Link.Label = (string)o["LINK_LABEL_CH"];
                                }

                                if (o["LINK_TARGET_BLANK_BL"] != DBNull.Value)
                                {
                                    listItem.Link.IsTargetBlank =(bool) o["LINK_TARGET_BLANK_BL"];
                                }
                            }

                           items.Add(listItem);
                        }

                        adminObject.Items = items;
                    }
                }
            }
        }

       
        /// <summary>
        /// This value gives the prefix for the id and output parameter names used in
        /// SaveAdminObject and SaveAdminObjectAssociations.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.PromotionList; }
        }

        /// <summary>
        /// wasTranslated is not passed to the promotion list entity.
        /// </summary>
        protected override AdminPromotionListEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPromotionListEntity(language, modificationInfo, dataProvider);
        }

        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminPromotionListEntity entity, bool isUpdate)
        {
            return GetSingleNameList(entity);
        }
    }
}
