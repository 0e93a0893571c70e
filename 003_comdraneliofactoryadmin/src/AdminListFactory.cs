using System;
using System.Collections.Generic;

using System.Data;
using System.Linq;

using com.dranelio.business;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;


namespace com.dranelio.factory.admin
{
    /// <summary>
	/// AdminListFactory class.
	/// </summary>
	public class AdminListFactory : BaseAdminEntityFactory<AdminListEntity>
	{
        /// <summary>
        /// Private constant string to hold the procedure to select an admin list.
        /// </summary>
        private const string PS_ADMIN_LIST = "V6PS_ADMIN_ENTITY_LIST";

        /// <summary>
        /// Private constant string to hold the procedure to delete an admin list.
        /// </summary>
        private const string PD_ADMIN_LIST = "V6PD_ADMIN_ENTITY_LIST";

        /// <summary>
        /// Private constant string to hold the procedure to insert an admin list.
        /// </summary>
        private const string PI_ADMIN_LIST = "V6PI_ADMIN_ENTITY_LIST";
        
        /// <summary>
        /// Private constant string to hold the procedure to insert an admin list item.
        /// </summary>
        private const string PI_ADMIN_LIST_ITEM = "V6PI_ADMIN_ENTITY_LIST_ITEM";

        /// <summary>
        /// Private constant string to hold the procedure to delete an admin list item.
        /// </summary>
        private const string PD_ADMIN_LIST_ITEM = "V6PD_ADMIN_ENTITY_LIST_ITEM";

        /// <summary>
        /// Private constant string to hold the procedure to verify whether an entity is localized.
        /// </summary>
        private const string PS_ADMIN_LIST_VERIFY = "V6PS_ADMIN_LIST_VERIFY";

        /// <summary>
        /// Private constant string to hold the procedure to find broken child entities.
        /// </summary>
        private const string PS_ADMIN_LIST_FIND_BROKEN = "V6PS_ADMIN_LIST_FIND_BROKEN";

        /// <summary>
        /// Private constant string to hold the procedure to check the publication of a listed entity.
        /// </summary>
        private const string PS_ADMIN_LIST_CHECK_ENTITY_PUBLICATION = "V6PS_ADMIN_LIST_CHECK_ENTITY_PUBLICATION";


        /// <summary>
		/// Saves a list to the database.
		/// </summary>
		/// <param name="adminObject">The adminObject to save.</param>
        /// <param name="addedAssociations">The list to hold added associations.</param>
        /// <param name="removedAssociations">The list to hold removed associations.</param>
		/// <param name="isUpdate">Specify whether the list was updated or created.</param>
		/// <param name="user">An AdminUser object that represents the saving user.</param>
		/// <returns>The saved list as an AdminListEntity.</returns>
		protected override AdminListEntity SaveAdminObject(AdminListEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
		{
		    // The list name is trimmed at a whole-word boundary to 150 characters for the internal
		    // name, while the untrimmed Name is what goes to the procedure.
		    adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.Name,
				                                                            DB_LENGTH_ENTITY_NAME);

			// Lists keep a single name, so the localized name is the same trimmed text.
			adminObject.LocalizedName = adminObject.InternalName;

			Query query = new com.dranelio.data.Query();

			query.CreateParameter(
				"@" + QueryHelper.GetTypeString(adminObject.DataType),
				Query.GetSqlValue(adminObject.NetsportId));

			query.CreateOutputParameter(
				"@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), 
				DbType.Int32);	

			query.CreateParameter(
				"@ENL_NAME_CH",
				adminObject.Name);

			query.CreateParameter(
				"@ENL_DESCRIPTION_CH", 
				adminObject.Description);

			query.CreateParameter(
				"@LAN_ID",
				(int)adminObject.Language);

			query.CreateParameter(
				"@" + QueryHelper.GetTypeString(AdminDataType.User),
				user.NetsportId);	

			// The list must be saved first so its new id exists before any item is saved against
			// it.
			query.ExecuteProcedure(Database.PROD, PI_ADMIN_LIST);

			adminObject.NetsportId = (int)query.OutputParams[
				"@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

			// Children are saved through a ref copy and written back, so each item receives the id
			// assigned to it by the database.
			for (int i = 0; i < adminObject.Children.Count; i++)
			{
				AdminListItem item = adminObject.Children[i];

				// Top-level items have no parent, so null is passed and stored as a database null
				// parent.
				SaveChild(adminObject.NetsportId, null, ref item, user);

				adminObject.Children[i] = item;
			}

			return adminObject;
		}

		/// <summary>
		/// Saves a list item to the database.
		/// </summary>
		/// <param name="listId">The id of the list.</param>
		/// <param name="parentItemId">The id of the parent list item.</param>
		/// <param name="item">The list item to save.</param>
		/// <param name="user">An AdminUser object that represents the saving user.</param>
		private void SaveChild(int listId, int? parentItemId, ref AdminListItem item, AdminUserListable user)
		{
			// A deleted item that was never saved has nothing in the database, so only stored
			// items get a delete call.
			if (item.IsDeleted)
			{
				if (!item.IsNew)
				{
					Query query = new Query();

					query.CreateParameter(
						"@ELI_ID",
						Query.GetSqlValue(item.Id));

					query.CreateParameter(
						"@" + QueryHelper.GetTypeString(AdminDataType.User),
						user.NetsportId);

					query.ExecuteProcedure(Database.PROD, PD_ADMIN_LIST_ITEM);
				}
			}
			else
			{
				// Unchanged items are skipped to avoid needless writes, but their children are
				// still visited below.
				if (item.IsNew || item.IsModified)
				{
					Query query = new Query();

					query.CreateParameter(
						"@ELI_ID",
						Query.GetSqlValue(item.Id));

					query.CreateParameter(
						"@" + QueryHelper.GetTypeString(AdminDataType.List),
						listId);

					query.CreateOutputParameter(
						"@OUTPUT_ELI_ID",
						DbType.Int32);

					query.CreateParameter(
						"@PARENT_ELI_ID",
						Query.GetSqlValue(parentItemId));

					query.CreateParameter(
						"@TYP_ID",
						Query.GetSqlValue((int)item.Entity.DataType));

					query.CreateParameter(
						"@NETSPORT_ID",
						Query.GetSqlValue(item.Entity.NetsportId));

					query.CreateParameter(
						"@ELI_ORDER_NU",
						item.Order);

					query.CreateParameter(
						"@ELI_NAME_CH",
						Query.GetSqlValue(item.Name));

					query.CreateParameter(
						"@" + QueryHelper.GetTypeString(AdminDataType.User),
						user.NetsportId);

					query.ExecuteProcedure(Database.PROD, PI_ADMIN_LIST_ITEM);

					// The new id must be set before recursing, because children use it as their
					// parent id.
					item.Id = (int)query.OutputParams["@OUTPUT_ELI_ID"].Value;
				}
			}

			for (int i = 0; i < item.Children.Count; i++)
			{
				AdminListItem child = item.Children[i];

				// Deleting an item deletes its whole subtree; marking each child as deleted makes
				// them take the delete path too.
				if (item.IsDeleted)
					child.IsDeleted = true;

                // A new item under a deleted parent has no database id, but as its child is also
                // deleted and new, nothing is written for it.
                SaveChild(listId, item.Id, ref child, user);

				item.Children[i] = child;
			}
		}	

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // The items of a list are saved with the list; its generic associations are saved by the base class.
        }

		/// <summary>
		/// Deletes a list from the database.
		/// </summary>
		/// <param name="netsportId">The Netsport Id.</param>
		/// <param name="user">An AdminUser object that represents the deleting user.</param>
		protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
		{
			Query query = new Query();

			query.CreateParameter(
				"@" + QueryHelper.GetTypeString(AdminDataType.List),
				netsportId);

			query.CreateParameter(
				"@" + QueryHelper.GetTypeString(AdminDataType.User),
				user.NetsportId);

			query.ExecuteProcedure(Database.PROD, PD_ADMIN_LIST);
		}

		/// <summary>
		/// Populates list data on the AdminListEntity.
		/// </summary>
		/// <param name="adminObject">The AdminListEntity to fill.</param>
		protected override void FillAdminObject(AdminListEntity adminObject)
		{
			Query query = new Query();

			query.CreateParameter(
				"@" + QueryHelper.GetTypeString(AdminDataType.List),
				adminObject.NetsportId);

			query.CreateParameter(
				"@LAN_ID",
				(int)adminObject.Language);

            // Two result sets are expected: table 0 holds the list row and table 1 holds its
            // items.
            DataSet sets = query.GetDataSetFromSP(Database.PROD, PS_ADMIN_LIST);

            if (sets != null)
            {
                DataRowCollection listCollection = sets.Tables[0].Rows;

                if (listCollection != null)
                {
                    if (listCollection.Count > 0)
                    {
                        adminObject.Name = (string)listCollection[0]["ENL_NAME_CH"];
                        adminObject.Description = (string)listCollection[0]["ENL_DESCRIPTION_CH"];

                        // Items are read only when the list row exists, so an unknown id leaves
                        // the entity unchanged.
                        DataRowCollection itemCollection = sets.Tables[1].Rows;

                        if (itemCollection != null)
                        {
                            if (itemCollection.Count > 0)
                            {
                                // The items are a flat set of rows; they are indexed by id first
                                // so parents can be linked in a second pass whatever order the
                                // rows come in.
                                Dictionary<int, AdminListItem> items = new Dictionary<int, AdminListItem>(itemCollection.Count);
                                Dictionary<int, int> children = new Dictionary<int, int>(itemCollection.Count);

                                foreach (DataRow row in itemCollection)
                                {
                                    AdminListItem item = new AdminListItem();

                                    item.Id = (int)row["ELI_ID"];

                                    if (row["ELI_NAME_CH"] != DBNull.Value)
                                        item.Name = (string)row["ELI_NAME_CH"];

                                    // The order column is read as a short, so its database type
                                    // must be a 16-bit integer.
                                    item.Order = (short)row["ELI_ORDER_NU"];

                                    // An item with no entity type is a plain named node, such as a
                                    // group heading, and is left without an Entity.
                                    if (row["TYP_ID"] != DBNull.Value)
                                        item.Entity = new AdminEntityLocalized((AdminDataType)row["TYP_ID"], adminObject.Language)
                                        {
                                            NetsportId = (int)row["NETSPORT_ID"],
                                            LocalizedName = (string)row["ELN_LOCALIZED_NAME"]
                                        };

                                    items.Add(item.Id, item);

                                    // Items without a parent become roots of the list; the rest
                                    // are linked after all rows are read.
                                    if (row["PARENT_ELI_ID"] != DBNull.Value)
                                        children.Add(item.Id, (int)row["PARENT_ELI_ID"]);
                                    else
                                        adminObject.Children.Add(item);
                                }

                                foreach (KeyValuePair<int, int> pair in children)
                                {
                                    AdminListItem child;
                                    items.TryGetValue(pair.Key, out child);

                                    AdminListItem parent;
                                    items.TryGetValue(pair.Value, out parent);

                                    // An item whose parent is not in the result set is dropped
                                    // from the tree instead of causing an error.
                                    if (child != null && parent != null)
                                        parent.Children.Add(child);
                                }

                                // Children are added in row order, so the whole tree is sorted
                                // afterwards by each item's Order value.
                                SortTree(adminObject);
                            }
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Sorts the tree by the order attribute of the list items.
		/// </summary>
		/// <param name="listItem">The list item to sort.</param>
		private void SortTree(IAdminListItem listItem)
		{
			if (listItem.Children.Count > 0)
			{
				// OrderBy is a stable sort, so items with equal Order keep their relative
				// position; the collection is replaced rather than sorted in place.
				listItem.Children = new System.Collections.ObjectModel.ObservableCollection<AdminListItem>(listItem.Children.OrderBy(item => item.Order));
                
                foreach (AdminListItem item in listItem.Children)
				{					
					SortTree(item);
				}
			}
		}

		/// <summary>
		/// The AdminDataType of the AdminListEntity used in the factory.
		/// </summary>
		public override AdminDataType DataType
		{
			get { return AdminDataType.List; }
		}

		/// <summary>
		/// Creates an AdminListEntity of the specified language and modification info. Intended to be used for polymorphic instantiation of objects.
		/// </summary>
		/// <param name="language">The language.</param>
		/// <param name="modificationInfo">The modification info.</param>
		/// <param name="dataProvider">The dataProvider.</param>
		/// <param name="wasTranslated">Specify whether the list was translated or not.</param>
		protected override AdminListEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
		{
			return new AdminListEntity(language, modificationInfo, dataProvider, wasTranslated);
		}

        /// <summary>
        /// Gets a list of incomplete lists.
        /// </summary>
        public IAdminLocalized[] GetBrokenLists(AdminLanguage language)
	    {
            Query query = new Query();

            query.CreateParameter(
              "@LAN_ID", 
              (int)language);

	        DataRowCollection rows = query.GetRowsFromSP(Database.PROD, PS_ADMIN_LIST_FIND_BROKEN);

            if (rows != null)
            {
                if (rows.Count > 0)
                {
                    // A null result, not an empty array, means no broken lists were found, so
                    // callers must check for null.
                    IAdminLocalized[] brokenLists = new IAdminLocalized[rows.Count];

                    for (int i = 0; i < brokenLists.Length; i++)
                    {
                        AdminEntityLocalized list = new AdminEntityLocalized(AdminDataType.List, language);

                        list.LocalizedName = (string)rows[i]["ELN_LOCALIZED_NAME"];
                        list.NetsportId = (int)rows[i]["NETSPORT_ID"];

                        brokenLists[i] = list;
                    }

                    return brokenLists;
                }
            }

	        return null;
	    }

        /// <summary>
        /// Gets entity for list item that can be used when localizing a listed entity.
        /// This method only returns an object if the added entity is listed and the base entity is lower in the list tree than the added entity.
        /// Also used to check modifications of entities that are listed to verify that all children are still localized.
        /// </summary>
        /// <param name="listId">The list id.</param>
        /// <param name="entity">The base entity to check.</param>
        /// <param name="language">The language.</param>
        /// <returns>Returns an AdminEntityLocalized object that represents one of the listed entities if any exist or null if none exist.</returns>
        public IAdminLocalized GetEntityForList(int listId, IAdminReference entity, AdminLanguage language)
        {
            IAdminLocalized listedEntity = null;

            if (entity != null)
            {
                switch (entity.DataType)
                {
                    // Only these content types are checked for publication in a list; any other
                    // type except LIST returns null.
                    case AdminDataType.Event:
                    case AdminDataType.Competition:
                    case AdminDataType.Match:
                    case AdminDataType.Team:
                    case AdminDataType.Story:
                        {
                            Query qry = new Query();

                            // Here the enum values are passed directly, while the LIST branch
                            // casts the language to int.
                            qry.CreateParameter("@TYP_ID", entity.DataType);
                            qry.CreateParameter("@NETSPORT_ID", entity.NetsportId);
                            qry.CreateParameter("@LAN_ID", language);

                            DataRowCollection rows = qry.GetRowsFromSP(Database.PROD, PS_ADMIN_LIST_CHECK_ENTITY_PUBLICATION);

                            if (rows != null && rows.Count > 0)
                            {
                                // Only the first matching row is used, even when the entity
                                // appears in several lists.
                                listedEntity = new AdminEntityLocalized((AdminDataType)rows[0]["TYP_ID"], language);
                                listedEntity.NetsportId = (int)rows[0]["NETSPORT_ID"];
                                listedEntity.LocalizedName = (string)rows[0]["ELN_LOCALIZED_NAME"];
                            }
                        }
                        break;
                    case AdminDataType.List:
                        {
                            Query qry = new Query();

                            qry.CreateParameter("@ENL_ID", Query.GetSqlValue(listId));
                            qry.CreateParameter("@ADDED_ENL_ID", entity.NetsportId);
                            qry.CreateParameter("@LAN_ID", (int)language);

                            DataRowCollection rows = qry.GetRowsFromSP(Database.PROD, PS_ADMIN_LIST_VERIFY);

                            // A row back means the added list is listed under the base list in the
                            // requested language; the returned object keeps the added list's id
                            // and the name the procedure gives back.
                            if (rows != null && rows.Count > 0)
                            {
                                listedEntity = new AdminEntityLocalized(AdminDataType.List, language);
                                listedEntity.NetsportId = entity.NetsportId;
                                listedEntity.LocalizedName = (string)rows[0]["ELN_LOCALIZED_NAME"];
                            }
                        }
                        break;
                }
            }

            return listedEntity;
        }

        /// <summary>
        /// Creates a list of objects that hold localized names that need to be saved.
        /// </summary>
        /// <param name="entity">The admin list entity.</param>
        /// <param name="isUpdate">Indicates whether the entity is updated.</param>
        /// <returns>A list of objects that hold localized names.</returns>
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminListEntity entity, bool isUpdate)
        {
            // Lists hold one name for every language, so a single-entry name list is enough for
            // both insert and update.
            return GetSingleNameList(entity);

        }
	}
}
