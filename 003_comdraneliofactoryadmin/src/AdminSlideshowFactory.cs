/*
 * Saves slideshows through Netsport stored procedures and loads them back with their items. A
 * slideshow has a name, a description, a sort direction, an ordered list of picture items and one
 * associated story. SaveAdminObject packs all of this into a single insert or update call:
 * table-valued parameters carry removed and added items and story association changes, and the
 * story id goes as @STO_ID. Along the way it updates the caller's added and removed association
 * lists with picture associations. It does so by comparing the current items against pictures that
 * are deleted, already associated in the database, or already queued. Deleting removes the linked
 * story first, then the slideshow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminSlideshowFactory : BaseAdminEntityFactory<AdminSlideshowEntity>
    {
        #region Stored procedures definitions

        private const string PS_ADMIN_SLIDESHOW = "V6PS_ADMIN_SLIDESHOW";
        private const string PS_ADMIN_SLIDESHOW_ITEMS = "V6PS_ADMIN_SLIDESHOW_ITEMS";
        private const string PI_ADMIN_SLIDESHOW = "V6PI_ADMIN_SLIDESHOW";
        private const string PD_ADMIN_SLIDESHOW = "V6PD_ADMIN_SLIDESHOW";

        #endregion

        #region Stored procedure members lengths

        /// <summary>
        /// DB_LENGTH_DESCRIPTION_CH trims both the slideshow description and each item's
        /// description.
        /// </summary>
        private const int DB_LENGTH_NAME_CH = 100;
        private const int DB_LENGTH_DESCRIPTION_CH = 300;

        #endregion

        protected override AdminSlideshowEntity SaveAdminObject(AdminSlideshowEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Internal and localized names both take the name trimmed to DB_LENGTH_ENTITY_NAME,
            // and the stored name is that value trimmed again to 100.
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.Name,DB_LENGTH_ENTITY_NAME);
            adminObject.InternalName = adminObject.LocalizedName;

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));
            query.CreateParameter("@SLS_NAME_CH", Query.GetSqlValue(StringUtil.TrimCompleteWordsToLength(adminObject.LocalizedName, DB_LENGTH_NAME_CH)));
            query.CreateParameter("@SLS_DESCRIPTION_CH", Query.GetSqlValue(StringUtil.TrimCompleteWordsToLength(adminObject.Description,DB_LENGTH_DESCRIPTION_CH)));
            var sortDescending = adminObject.SortDirection == ListSortDirection.Descending;
            // A true flag means the items are shown in reverse order; FillAdminObject maps it back
            // to ListSortDirection.
            query.CreateParameter("@SLS_REVERSE_ORDER_BL", sortDescending);

            // The saving user's id goes to the procedure along with the slideshow data.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            // Removed item pictures are sent only on update, with -1 entries filtered out; for
            // example, DeletedPicIds {5, -1, 8} sends 5 and 8.
            if (isUpdate)
            {
                var temp = new List<object>();
                foreach (var i in adminObject.DeletedPicIds.Where(i => i != -1))
                {
                    temp.Add(i);
                }
                query.CreateParameter("@TVP_ITEMS_REMOVED", Query.CreateParameterDatatable(DataTableHelper.TVP_INT, temp.ToArray()));
            }

            // The full current item list is sent on both insert and update, renumbered by
            // PrepareItemsToSave.
            PrepareItemsToSave(adminObject, query);

            // Mandatory and unique association
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Story, adminObject, addedAssociations,
                removedAssociations, isUpdate);

            // Collects the distinct picture ids in item order. The thumbnail of the first item's
            // picture becomes the slideshow thumbnail, and an empty item list leaves Thumbnail
            // unchanged.
            var addedPic = new List<int>();
            var first = true;
            foreach (var item in adminObject.Items)
            {
                if (!addedPic.Contains(item.Picture.NetsportId))
                {
                    if (first)
                    {
                        adminObject.Thumbnail = item.Picture.Thumbnail;
                        first = false;
                    }
                    addedPic.Add(item.Picture.NetsportId);
                }
            }

            // A deleted picture becomes a removed association only if no remaining item still uses
            // it. For example, picture 7 dropped from one slot but kept in another stays
            // associated.
            foreach (var pic in adminObject.DeletedPicIds)
            {
                if (pic != -1 && !addedPic.Contains(pic))
                {
                    removedAssociations.Add(new BaseAdminAssociationInfo(
                        new AdminEntityLocalized(AdminDataType.Picture, adminObject.Language) {NetsportId = pic},
                        AdminDataProvider.Dranelio));
                }
            }
            var initialPic = new List<int>();
            // On update, pictures already associated in the database are loaded, so they are not
            // queued again as new associations.
            if (isUpdate)
            {
                var asses =
                    AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminObject.DataType,
                        adminObject.NetsportId, adminObject.Language, AdminDataType.Picture);
                foreach (var ae in asses)
                {
                    initialPic.Add(ae.Entity.NetsportId);
                }
            }
            var alreadyPic = new List<int>();
            // Pictures already queued by the caller are skipped too, so the same picture is never
            // added twice. addedAssociations may be null and is created only when a new picture
            // needs adding.
            if (addedAssociations != null)
            {
                foreach (var bai in addedAssociations)
                {
                    if (bai.Entity.DataType == AdminDataType.Picture)
                    {
                        alreadyPic.Add(bai.Entity.NetsportId);
                    }
                
                }
            }
            
            foreach (var pic in addedPic)
            {
                if (!initialPic.Contains(pic) && !alreadyPic.Contains(pic))
                {
                    if (addedAssociations == null)
                    {
                        addedAssociations = new List<IBaseAdminAssociationInfo>();
                    }
                    addedAssociations.Add(new BaseAdminAssociationInfo(
                        new AdminEntityLocalized(AdminDataType.Picture, adminObject.Language) {NetsportId = pic},
                        AdminDataProvider.Dranelio));

                }
            }

            // AdminStoryF handles the story together with the same association lists. The story it
            // returns replaces the entity's story, and that story's id is what @STO_ID receives.
            adminObject.Story = AdminFactoryHelper.AdminStoryF.ManageAssociatedStoryElement(adminObject, adminObject.Story, ref addedAssociations, ref removedAssociations, isUpdate, user);
            query.CreateParameter("@STO_ID", adminObject.Story.NetsportId);

            // Add associations
            var permittedTypes = new List<AdminDataType>();
            permittedTypes.Add(AdminDataType.Story);
            var dtAdd = AdminDataTableHelper.CreateNetsportAssociationsDataTable(addedAssociations, permittedTypes);
            if (dtAdd != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED", dtAdd);
            }

            // Remove associations 
            var dtRemove = AdminDataTableHelper.CreateNetsportAssociationsDataTable(removedAssociations, permittedTypes);
            if (dtRemove != null)
            {
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED", dtRemove);
            }
            query.ExecuteProcedure(Database.Netsport, PI_ADMIN_SLIDESHOW);

            // The procedure's output id replaces NetsportId, so a new slideshow carries its
            // assigned id on return.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // Association changes go through V6PI_ADMIN_SLIDESHOW_ASSOC, with Story as the type
            // argument.
            SaveAssociationsThroughProcedure(netsportId, ref addedAssociations, ref removedAssociations, user, Database.Netsport, "V6PI_ADMIN_SLIDESHOW_ASSOC", AdminDataType.Story);
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            // Story
            var story = AdminFactoryHelper.AdminStoryF.GetAdminStoryElement(DataType, netsportId);
            if (story != null)
            {
                AdminFactoryHelper.AdminStoryF.Delete(story.NetsportId, story.Language, user);
            }

            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Slideshow), netsportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.ExecuteProcedure(Database.Netsport, PD_ADMIN_SLIDESHOW);
        }

        protected override void FillAdminObject(AdminSlideshowEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Slideshow), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));
            var rows = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_SLIDESHOW);
            // Only the first row is used. The story and items are loaded by separate calls, and
            // only when the slideshow row exists.
            if (rows != null && rows.Count > 0)
            {
                var row = rows[0];
                adminObject.Name = (string)row["SLS_NAME_CH"];
                adminObject.Description = (string)row["SLS_DESCRIPTION_CH"];
                if ((bool)row["SLS_REVERSE_ORDER_BL"])
                    adminObject.SortDirection = ListSortDirection.Descending;
                else
                    adminObject.SortDirection = ListSortDirection.Ascending;
                adminObject.Story = AdminFactoryHelper.AdminStoryF.GetAdminStoryElement(adminObject);
                adminObject.Items = GetItems(adminObject.NetsportId);
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Slideshow; }
        }

        protected override AdminSlideshowEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminSlideshowEntity(language, modificationInfo, dataProvider);
        }

        /// <summary>
        /// Returns an empty collection when the procedure yields no rows. A picture is loaded only
        /// when its column is non-null and greater than zero; otherwise the item keeps the Picture
        /// it was constructed with. Items are marked IsNew false because they come from the store.
        /// </summary>
        public ObservableCollection<AdminSlideshowItem> GetItems(int slideshowId)
        {
            var tempList = new ObservableCollection<AdminSlideshowItem>();

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Slideshow), slideshowId);
            var rows = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_SLIDESHOW_ITEMS);

            if (rows != null && rows.Count > 0)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    var item = new AdminSlideshowItem();
                    item.SlideshowId = slideshowId;
                    if (rows[i][QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
                    {
                        var picId = (int)rows[i][QueryHelper.GetTypeString(AdminDataType.Picture)];
                        if (picId > 0)
                            item.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(picId);
                    }

                    item.Order = (int)rows[i]["ORDER_NU"];

                    if (rows[i]["ITEM_DESCRIPTION_CH"] != DBNull.Value)
                    {
                        item.Description = (string)rows[i]["ITEM_DESCRIPTION_CH"];
                    }
                    item.IsNew = false;

                    tempList.Add(item);
                }
            }

            return tempList;
        }

        /// <summary>
        /// A slideshow reports a single name entry rather than a per-language list.
        /// </summary>
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminSlideshowEntity entity, bool isUpdate)
        {
            return GetSingleNameList(entity);
        }

        /// <summary>
        /// Renumbers items 1 to n in their current list position, overwriting any stored Order, so
        /// three items get 1, 2 and 3. Each table row holds the picture id, the order and the
        /// description trimmed to 300, and an empty list gives an empty table.
        /// </summary>
        private void PrepareItemsToSave(AdminSlideshowEntity adminObject, Query query)
        {
            object[][] itemsList = new object[adminObject.Items.Count][];
            for (int i = 0; i < adminObject.Items.Count; i++)
            {
                adminObject.Items[i].Order = i + 1;
                itemsList[i] = new[]
                {
                    Query.GetSqlValue(adminObject.Items[i].Picture.NetsportId), adminObject.Items[i].Order,
                    StringUtil.TrimCompleteWordsToLength(adminObject.Items[i].Description, DB_LENGTH_DESCRIPTION_CH)
                };
            }
            DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_CHAR, itemsList.ToArray());
            query.CreateParameter("@TVP_ITEMS_ADDED", dt);
        }
    }
}
