/*
 * Loads, saves, deletes and publishes admin menus through stored procedures on the front database,
 * and also lists injection entries and configured domains. A save runs level by level. The menu
 * row, its deleted item ids and the first batch of items go in one call, and the second result
 * table gives ids to the new items in list order. Each later level of children is then sent with
 * its parent ids filled in, until no new children remain. Loading rebuilds the item tree from one
 * flat table by matching PARENT_ID to MNI_ID. Publish, unpublish and restore act only when the
 * caller holds the menu's current lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;

using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Fills in the Menu-specific steps of BaseAdminEntityFactory and adds menu-only operations
    /// such as publishing and domain lookup.
    /// </summary>
    public class AdminMenuFactory : BaseAdminEntityFactory<AdminMenuEntity>
    {
        #region Field

        /// <summary>
        /// Stored procedure names, grouped by use: the PS_ ones are read, PD_ deletes and the PI_
        /// ones write.
        /// </summary>
        private const string PS_ADMIN_MENU_INJECTION = "V6PS_ADMIN_MENU_INJECTION";
        private const string PS_ADMIN_MENU = "V6PS_ADMIN_MENU";
        private const string PD_ADMIN_MENU = "V6PD_ADMIN_MENU";

        private const string PI_ADMIN_MENU = "V6PI_ADMIN_FULL_MENU";
        private const string PI_ADMIN_MENU_ITEMS = "V6PI_ADMIN_MENU_ITEMS";
        private const string PI_ADMIN_MENU_PUBLISH = "V6PI_ADMIN_MENU_PUBLISH";
        private const string PI_ADMIN_MENU_UNPUBLISH = "V6PI_ADMIN_MENU_UNPUBLISH";
        private const string PI_ADMIN_MENU_RESTORE = "V6PI_ADMIN_MENU_RESTORE";

        /// <summary>
        /// Read from the CONFIG database, not the front database.
        /// </summary>
        private const string PS_DOMAIN = "V6PS_ADMIN_DOMAIN";

        #endregion Field

        #region Public methods

        /// <summary>
        /// Builds one entity per row of the injection procedure. Each entity carries -1 instead of
        /// a database id and reuses NAME for its internal, localized and plain names. Returns an
        /// empty list when the procedure yields no rows collection.
        /// </summary>
        public List<AdminMenuEntity> GetForInjection(AdminUserDate user)
        {
            var list = new List<AdminMenuEntity>();

            AdminMenuEntity elt = null;

            var rows = new Query().GetRowsFromSP(Database.DRANELIO_FRONT, PS_ADMIN_MENU_INJECTION);
            if (rows != null)
            {
                foreach (DataRow row in rows)
                {
                    // The user passed in becomes the entity's modification info, with no language
                    // set and no translation flag.
                    elt = new AdminMenuEntity(AdminLanguage.NotSet, user, AdminDataProvider.Dranelio, false);

                    elt.NetsportId = -1;
                    elt.InternalName = (string)row["NAME"]; //will be the label too
                    elt.LocalizedName = (string)row["NAME"];
                    elt.Name = (string)row["NAME"];
                    // DESCRIPTION may be DBNull and then becomes empty. NAME is cast directly, so
                    // a DBNull NAME throws InvalidCastException.
                    elt.Description = row["DESCRIPTION"] != DBNull.Value ? (string)row["DESCRIPTION"] : string.Empty;

                    list.Add(elt);
                }
            }

            return list;
        }

        #endregion Public methods

        #region BaseAdminFactory abstract class methods

        /// <summary>
        /// Writes the menu header and every new item in several procedure calls. The menu id is
        /// read from the first result table. New item ids are assigned by position from the second
        /// table and then from each later level's call.
        /// </summary>
        protected override AdminMenuEntity SaveAdminObject(AdminMenuEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            //Do not use InternalName in menu, only name (previously used in db)
            adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.Name, DB_LENGTH_ENTITY_NAME);
            // LocalizedName mirrors the truncated name, so both stay within DB_LENGTH_ENTITY_NAME.
            adminObject.LocalizedName = adminObject.InternalName;

            var query = new Query();
            // The parameter name is built from the data type's string, so the same naming rule
            // serves both save and delete.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            query.CreateParameter("@NAME_CH", adminObject.Name); //mandatory => validated in the front
            query.CreateParameter("@DESCRIPTION_CH", (string.IsNullOrEmpty(adminObject.Description)) ? string.Empty : adminObject.Description); //mandatory => validated in the front
            query.CreateParameter("@DHO_ID", adminObject.DomainId);

            //Deleted items
            if (adminObject.DeletedMenuItemIds != null && adminObject.DeletedMenuItemIds.Count > 0)
            {
                // The deleted ids go as an int table-valued parameter only when the list has
                // entries. Otherwise the parameter is left out entirely.
                query.CreateParameter("@TVP_DELETED_ITEMS_IDS",
                                        Query.CreateParameterDatatable(DataTableHelper.TVP_INT, adminObject.DeletedMenuItemIds.ToArray()));
            }

            //Save
            var parentsOfNewItems = new List<AdminMenuItem>();
            var newItems = new List<AdminMenuItem>();
            // The entity fills both lists. The first is sent in this call, and the second receives
            // the ids this call returns.
            adminObject.GetMenuItemsToSaveFirst(parentsOfNewItems, newItems);

            FillQueryParamWithMenuItems(query, "TVP_MENU_ITEMS", parentsOfNewItems, user.NetsportId);

            var dataset = query.GetDataSetFromSP(Database.DRANELIO_FRONT, PI_ADMIN_MENU);
            // Takes the menu id from the first row of table 0. An empty table throws here.
            adminObject.NetsportId = (int)dataset.Tables[0].Rows[0]["ID"];

            // Table 1 rows map to newItems by position, so the procedure must return ID1 rows in
            // the same order as newItems. For example, new items A and B with rows 41 and 42 give
            // A=41 and B=42. An extra row throws ArgumentOutOfRangeException.
            var rows = dataset.Tables[1].Rows;
            for (int i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                newItems[i].MenuItemId = (int)(row["ID1"]);
            }

            //Save the children items (parents are already saved)
            SaveNewMenuItemsRecursively(adminObject, newItems, user);

            return adminObject;
        }

        /// <summary>
        /// Turns items into a table-valued parameter, one 15-value row per item in list order.
        /// </summary>
        private static void FillQueryParamWithMenuItems(Query query, string paramName, List<AdminMenuItem> items, int userId)
        {
            var output = new object[items.Count][];
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];

                object label = null;
                object entity = null;
                object dataType = null;

                // A plain label sends its text, and an entity label sends the entity's id and data
                // type instead. With no label, or an entity label lacking Entity, all three values
                // stay null.
                if (item.Label != null && !item.Label.IsEntity)
                {
                    label = Query.GetSqlValue(item.Label.Text);
                }

                if (item.Label != null && item.Label.IsEntity && item.Label.Entity != null)
                {
                    entity = Query.GetSqlValue(item.Label.Entity.NetsportId);
                    dataType = Query.GetSqlValue((int)item.Label.Entity.DataType);
                }

                // The value order must match the columns of DataTableHelper.TVP_ZMNI_MENU_ITEM.
                // TypeUrl is sent as its enum name, for example "External", which is the text
                // BuildAdminMenuItem compares against when reading back.
                var row = new object[15]
                    {
                        Query.GetSqlValue(item.MenuItemId),
                        label,
                        entity,
                        dataType,
                        Query.GetSqlValue<int>(item.ParentId),
                        item.Depth,
                        item.Order,
                        item.Label != null && item.Label.IsValidated,
                        userId,
                        item.IsVertical,
                        item.IsHorizontal,
                        item.IsOpenInNewWindow,
                        Enum.GetName(typeof(AdminMenuItem.TypeUrlStatus), item.TypeUrl),
                        item.Url,
                        item.IsDisplayStanding
                    };

                output[i] = row;
            }

            query.CreateParameter(paramName, Query.CreateParameterDatatable(DataTableHelper.TVP_ZMNI_MENU_ITEM, output));
        }

        /// <summary>
        /// Despite its name, this is a loop that saves one tree level per procedure call. Each pass
        /// takes the children of the items saved in the previous pass. It ends when a pass collects
        /// no children or the list is null.
        /// </summary>
        private static void SaveNewMenuItemsRecursively(AdminMenuEntity adminObject, List<AdminMenuItem> parentsOfNewItems, AdminUserListable user)
        {
            while (parentsOfNewItems != null && parentsOfNewItems.Count > 0)
            {
                var itemsToSave = new List<AdminMenuItem>();
                var childrenItems = new List<AdminMenuItem>();

                //Collect all the children recursively from the new items
                foreach(var parent in parentsOfNewItems)
                {
                    foreach (var child in parent.Children)
                    {
                        // ParentId must be set before the item is collected, because the table row
                        // reads item.ParentId. For example, a parent saved as id 10 makes each
                        // child's ParentId 10 and its depth the parent's depth plus one.
                        child.ParentId = parent.MenuItemId;
                        // FillListWithMenuItemsToSave fills both lists. itemsToSave is sent now,
                        // and childrenItems receives the returned ids and becomes the next level.
                        child.FillListWithMenuItemsToSave(itemsToSave, childrenItems, parent.Depth + 1);
                    }
                }
            
                var query = new Query();
                FillQueryParamWithMenuItems(query, "@TVP_MENU_ITEMS", itemsToSave, user.NetsportId);
                query.CreateParameter("@MNU_ID", Query.GetSqlValue(adminObject.NetsportId));
                // Sends this level tied to the menu id from the header save, so the header must
                // already be saved.
                var rows = query.GetRowsFromSP(Database.DRANELIO_FRONT, PI_ADMIN_MENU_ITEMS);

                // Ids map to childrenItems by position, which holds the same row-order rule as the
                // header call.
                for (int i = 0; i < rows.Count; i++)
                {
                    var row = rows[i];
                    childrenItems[i].MenuItemId = (int)(row["ID1"]);
                }

                parentsOfNewItems = childrenItems;
            }
        }

        public AdminUserDate PublishMenu(int menuId, AdminUserDate publicationinfo)
        {
            var currentLockUser = AdminFactoryHelper.AdminEntityF.GetCurrentLock(AdminDataType.Menu, menuId).UserDate.User;
            if (currentLockUser.NetsportId == publicationinfo.User.NetsportId)
            {
                int usl_id = publicationinfo.User.NetsportId;

                var query = new Query();
                query.CreateParameter("@MNU_ID", menuId);
                query.CreateParameter("@USL_ID", usl_id);
                query.CreateOutputParameter("@UPD_DT", DbType.DateTime);
                query.ExecuteProcedure(Database.DRANELIO_FRONT, PI_ADMIN_MENU_PUBLISH);
                return new AdminUserDate(publicationinfo.User, (DateTime)query.OutputParams["@UPD_DT"].Value);
            }

            return new AdminUserDate(publicationinfo.User); //return Min Date when no currently rights
        }

        /// <summary>
        /// Follows the same lock check and output date as PublishMenu, but calls the unpublish
        /// procedure.
        /// </summary>
        public AdminUserDate UnpublishMenu(int menuId, AdminUserDate publicationinfo)
        {
            var currentLockUser = AdminFactoryHelper.AdminEntityF.GetCurrentLock(AdminDataType.Menu, menuId).UserDate.User;
            if (currentLockUser.NetsportId == publicationinfo.User.NetsportId)
            {
                int usl_id = publicationinfo.User.NetsportId;

                var query = new Query();
                query.CreateParameter("@MNU_ID", menuId);
                query.CreateParameter("@USL_ID", usl_id);
                query.CreateOutputParameter("@UPD_DT", DbType.DateTime);
                query.ExecuteProcedure(Database.DRANELIO_FRONT, PI_ADMIN_MENU_UNPUBLISH);
                return new AdminUserDate(publicationinfo.User, (DateTime)query.OutputParams["@UPD_DT"].Value);
            }

            return new AdminUserDate(publicationinfo.User); //return Min Date when no currently rights
        }

        /// <summary>
        /// Follows the same lock check and output date as PublishMenu, but calls the restore
        /// procedure.
        /// </summary>
        public AdminUserDate RestoreMenu(int menuId, AdminUserDate publicationinfo)
        {
            var currentLockUser = AdminFactoryHelper.AdminEntityF.GetCurrentLock(AdminDataType.Menu, menuId).UserDate.User;
            if (currentLockUser.NetsportId == publicationinfo.User.NetsportId)
            {
                int usl_id = publicationinfo.User.NetsportId;

                var query = new Query();
                query.CreateParameter("@MNU_ID", menuId);
                query.CreateParameter("@USL_ID", usl_id);
                query.CreateOutputParameter("@UPD_DT", DbType.DateTime);
                query.ExecuteProcedure(Database.DRANELIO_FRONT, PI_ADMIN_MENU_RESTORE);
                return new AdminUserDate(publicationinfo.User, (DateTime)query.OutputParams["@UPD_DT"].Value);
            }

            return new AdminUserDate(publicationinfo.User); //return Min Date when no currently rights
        }

        /// <summary>
        /// Menus save no associations, so this override does nothing.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
        }

        /// <summary>
        /// Passes the id under the same type-derived parameter name that SaveAdminObject uses.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Menu), netsportId);

            query.ExecuteProcedure(Database.DRANELIO_FRONT, PD_ADMIN_MENU);
        }

        /// <summary>
        /// Reads the menu header from table 0 and its items from table 1. If the dataset, the
        /// header row or the item rows are missing, it returns early and leaves the rest of the
        /// object unchanged.
        /// </summary>
        protected override void FillAdminObject(AdminMenuEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Menu), adminObject.NetsportId);

            var dataset = query.GetDataSetFromSP(Database.DRANELIO_FRONT, PS_ADMIN_MENU);

            if (dataset == null || dataset.Tables == null)
            {
                return;
            }

            var rows = dataset.Tables[0].Rows;

            if (rows == null || rows.Count == 0)
            {
                return;
            }

            adminObject.Name = (string)rows[0]["NAME_CH"];
            adminObject.Description = (rows[0]["DESCRIPTION_CH"] == DBNull.Value) ? string.Empty : (string)rows[0]["DESCRIPTION_CH"];

            // PublicationInfo is set only when both the user id and the date are present.
            // Otherwise it keeps its current value.
            if (rows[0]["PUBLICATION_USL_ID"] != DBNull.Value && rows[0]["PUBLICATION_DATE_DT"] != DBNull.Value)
            {
                int usl_id = (int)rows[0]["PUBLICATION_USL_ID"];
                var userInfo = AdminFactoryHelper.AdminUserF.GetAdminUserContactable(usl_id);

                var dt = (DateTime)rows[0]["PUBLICATION_DATE_DT"];

                adminObject.PublicationInfo = new AdminUserDate(userInfo, dt);
            }

            // A null DHO_ID becomes an empty int? rather than 0.
            adminObject.DomainId = rows[0]["DHO_ID"] == DBNull.Value ? new int?() : (int?)rows[0]["DHO_ID"];

            // Table 1 is indexed directly, so the procedure must return at least two tables once a
            // header row exists.
            var rowsItems = dataset.Tables[1].Rows;

            if (rowsItems == null || rowsItems.Count == 0)
            {
                return;
            }

            var rootItems = new System.Collections.ObjectModel.ObservableCollection<AdminMenuItem>();
            foreach (DataRow rowItem in rowsItems)
            {
                // Rows with a null PARENT_ID are roots. Each root then collects its descendants
                // from the same flat rows.
                if (rowItem["PARENT_ID"] == DBNull.Value)
                {
                    var menuItem = this.BuildAdminMenuItem(rowItem, adminObject.Language);

                    this.populateItemMenuRecursively(menuItem, rowsItems, adminObject.Language, menuItem.MenuItemId);

                    rootItems.Add(menuItem);
                }
            }

            adminObject.MenuItems = rootItems;
        }

        /// <summary>
        /// For each item, scans every row for rows whose PARENT_ID equals parentId and recurses
        /// into each match. Cost therefore grows with items times rows. Children keep the row
        /// order, and a row whose parent is not among the rows is never attached.
        /// </summary>
        private void populateItemMenuRecursively(AdminMenuItem item, DataRowCollection rows, AdminLanguage language, int? parentId)
        {
            foreach (DataRow rowItem in rows)
            {
                if ((parentId.HasValue) && (rowItem["PARENT_ID"] != DBNull.Value) && ((int)rowItem["PARENT_ID"] == parentId.Value))
                {
                    var subItem = this.BuildAdminMenuItem(rowItem, language);

                    this.populateItemMenuRecursively(subItem, rows, language, subItem.MenuItemId);

                    item.Children.Add(subItem);
                }
            }
        }

        /// <summary>
        /// Maps one item row to an AdminMenuItem. It makes one user lookup per row, and one more
        /// entity lookup for each entity label.
        /// </summary>
        private AdminMenuItem BuildAdminMenuItem(DataRow row, AdminLanguage language)
        {
            var menuItem = new AdminMenuItem();
            menuItem.MenuItemId = (int)row["MNI_ID"];

            menuItem.Label = new AdminMenuItemLabel();
            // A label counts as an entity exactly when NAME_NETSPORT_ID is not null. NAME text is
            // still read in both cases.
            menuItem.Label.IsEntity = (row["NAME_NETSPORT_ID"] != DBNull.Value);
            menuItem.Label.Text = (row["NAME"] != DBNull.Value) ?
                                        (string)row["NAME"] : string.Empty;

            if (menuItem.Label.IsEntity)
            {
                // NAME_TYP_ID is unboxed as short before being cast to AdminDataType, so the
                // column must hold a short.
                menuItem.Label.Entity = new AdminEntityLocalized((AdminDataType)(short)row["NAME_TYP_ID"], AdminLanguage.NotSet);
                menuItem.Label.Entity.NetsportId = (int)row["NAME_NETSPORT_ID"];
                // Looks up the label entity's localized name in the requested language. When the
                // lookup returns null, a fixed placeholder text is shown instead.
                var labelEntity = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized((AdminDataType)(short)row["NAME_TYP_ID"],
                    (int)row["NAME_NETSPORT_ID"], language);

                if (labelEntity != null)
                {
                    menuItem.Label.Entity.LocalizedName = labelEntity.LocalizedName;
                }
                else
                {
                    menuItem.Label.Entity.LocalizedName = "ENTITY NOT FOUND";
                }
            }

            menuItem.Label.IsValidated = (bool)row["LABEL_VALIDATE_BL"];

            // External is chosen only for the exact case-sensitive text "External". Null or any
            // other value, including "external", gives Internal.
            menuItem.TypeUrl = (row["LNK_TYPE_CH"] != DBNull.Value) ?
                                ((string)row["LNK_TYPE_CH"] == Enum.GetName(typeof(AdminMenuItem.TypeUrlStatus), AdminMenuItem.TypeUrlStatus.External)) ? AdminMenuItem.TypeUrlStatus.External : AdminMenuItem.TypeUrlStatus.Internal : AdminMenuItem.TypeUrlStatus.Internal;
            menuItem.Url = (row["LNK_URL_CH"] != DBNull.Value) ?
                                            (string)row["LNK_URL_CH"] : string.Empty;

            menuItem.IsVertical = (bool)row["VERTICAL_BL"];
            menuItem.IsHorizontal = (bool)row["HORIZONTAL_BL"];
            menuItem.IsOpenInNewWindow = (bool)row["OPENWINDOW_BL"];
            menuItem.Order = (int)row["ORDER_NU"];
            menuItem.Depth = (int)row["DEPTH_NU"];
            menuItem.ParentId = (row["PARENT_ID"] == DBNull.Value) ? new int?() : (int?)row["PARENT_ID"];

            menuItem.IsDisplayStanding = (bool)row["MNI_STANDING_BL"];

            // Needs LAST_MODIFIED_USL_ID and LAST_MODIFIED_DATE_DT to be non-null, because both
            // are cast directly.
            var lastmodification = new AdminUserDate(AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)row["LAST_MODIFIED_USL_ID"]),
                                    (DateTime)row["LAST_MODIFIED_DATE_DT"]);
            menuItem.ModificationInfo = lastmodification;
            return menuItem;
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Menu; }
        }

        /// <summary>
        /// Builds the empty entity that the base class fills in, passing its arguments straight to
        /// the constructor.
        /// </summary>
        protected override AdminMenuEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminMenuEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
        #endregion BaseAdminFactory abstract class methods

        #region specific AdminMenu method

        /// <summary>
        /// By default, lists only the domains that are used for menus.
        /// </summary>
        public AdminDomain[] GetAdminDomains()
        {
            return this.GetAdminDomains(true);
        }

        /// <summary>
        /// Returns one AdminDomain per row in row order, or null when the procedure yields no rows
        /// collection. The parameter name carries no "@" prefix.
        /// </summary>
        public AdminDomain[] GetAdminDomains(bool isUseForMenu)
        {
            var query = new Query();
            query.CreateParameter("DHO_USEFORMENU_BL", isUseForMenu);

            var rows = query.GetRowsFromSP(Database.CONFIG, PS_DOMAIN);
            if (rows != null)
            {
                var result = new AdminDomain[rows.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    var row = rows[i];

                    int id = (int)row["DHO_ID"];
                    string hostName = (string)row["DHO_HOSTNAME_CH"];
                    string parCode = (string)row["DHO_PARCODE_CH"];
                    int lanId = (int)row["DHO_LAN_ID"];

                    // The preprod hostname is used only when the column exists and holds a value.
                    // Otherwise the four-argument constructor is used.
                    if (row.Table.Columns.Contains("DHO_HOSTNAME_PREPROD_CH") && row["DHO_HOSTNAME_PREPROD_CH"] != DBNull.Value)
                    {
                        string preProdHostName = (string)row["DHO_HOSTNAME_PREPROD_CH"];
                        result[i] = new AdminDomain(id, hostName, preProdHostName, parCode, lanId);
                    }
                    else
                    {
                        result[i] = new AdminDomain(id, hostName, parCode, lanId);
                    }
                }

                return result;
            }

            return null;
        }
        #endregion
    }
}
