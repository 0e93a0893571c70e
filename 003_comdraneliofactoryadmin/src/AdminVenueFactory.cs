/*
 * Loads, saves and deletes venue admin entities and their additional links, and supplies the
 * procedure names and domain id the add-info base class uses. The save is built as one procedure
 * call carrying names, optional fields, a picture id, the saving user and association parameters.
 * The venue's discipline is not chosen directly: when a sport is linked, the pending discipline
 * changes are rewritten so that the sport's first discipline becomes the venue's discipline. This
 * rewrite must finish before the mandatory discipline parameter is added. After the procedure
 * returns, the new or existing id is read back and additional links are saved with it.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace com.dranelio.factory.admin
{
    public class AdminVenueFactory : BaseAdminEntityAddInfoFactory<AdminVenueEntity>
    {
        private const string PS_ADMIN_VENUE = "V6PS_ADMIN_VENUE";
        private const string PD_ADMIN_VENUE = "V6PD_ADMIN_VENUE";
        private const string PI_ADMIN_VENUE = "V6PI_ADMIN_VENUE";

        private const string PS_ADMIN_VENUE_ADD_INFO = "V6PS_ADMIN_VENUE_ADD_INFO";
        private const string PU_ADMIN_VENUE_ADD_INFO = "V6PU_ADMIN_VENUE_ADD_INFO";

        /// <summary>
        /// This is the cap passed to TrimCompleteWordsToLength for the single name column in the
        /// translations table, which uses the TVP_INT_CHAR layout.
        /// </summary>
        private const int DB_LENGTH_ZVI_NAME_CH = 50;

        /// <summary>
        /// Returned through AddInfoDomainId to the add-info base class.
        /// </summary>
        private const int VENUE_ADD_INFO_DOMAIN = 37;

        /// <summary>
        /// Reuses the association lists by ref because the sport-to-discipline step below can
        /// create them or change their contents. The caller's lists then show the discipline that
        /// was actually saved.
        /// </summary>
        protected override AdminVenueEntity SaveAdminObject(AdminVenueEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Localized Name
            ((AdminEntityLocalized)adminObject).LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);
            // Internal Name
            if (adminObject.Language == AdminLanguage.English)
                adminObject.InternalName = ((AdminEntityLocalized)adminObject).LocalizedName;
            else
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);

            Query q = new Query();
            // If modif => update entity // if creation : get the new id
            q.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            q.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            string[] originalValues = new string[] { StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ZVI_NAME_CH) };
            string[] translatedValues = new string[] { StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ZVI_NAME_CH) };
            var localizedTable = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, originalValues, translatedValues, DataTableHelper.TVP_INT_CHAR);
            q.CreateParameter("@TVP_LOCALIZED_NAMES", localizedTable);

            #region Manage Association Venue -> Sport

            // A result of -1 is treated as no sport chosen in this save. On an update the code
            // then falls back to the sport already stored for the venue, so a discipline can still
            // be derived without a new sport selection.
            int idml_associated_id = QueryHelper.ManageOptionalUniqueAssocQuery(q, AdminDataType.Sport, adminObject, addedAssociations, removedAssociations);
            if (idml_associated_id == -1 & isUpdate)
            {
                var curIdml = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(adminObject.DataType, adminObject.NetsportId, AdminDataType.Sport);
                if (curIdml != null && curIdml.Length > 0)
                    idml_associated_id = curIdml[0].NetsportId;
            }
            // Example: an update with no sport change, stored sport 12, whose first discipline is
            // 4. Any pending discipline adds and removes are dropped, the venue's current first
            // discipline is queued for removal, and discipline 4 is queued for adding.
            if (idml_associated_id != -1)
            {
                // Get discipline from the associated sport
                var sportInIdml = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Sport, idml_associated_id, AdminDataType.Discipline);

                // When the sport has no discipline, the lists are left untouched and the
                // discipline is decided only by what the caller queued.
                if(sportInIdml != null && sportInIdml.Length > 0 )
                {
                    IAdminReference idom = sportInIdml[0];

                    #region Remove all Discipline

                    // The lists may arrive as null, so they are created here before the derived
                    // discipline changes are added to them.
                    if (removedAssociations == null)
                        removedAssociations = new List<IBaseAdminAssociationInfo>();
                    else
                        removedAssociations.RemoveAll((assoc) => assoc.Entity.DataType == AdminDataType.Discipline);

                    if (addedAssociations == null)
                        addedAssociations = new List<IBaseAdminAssociationInfo>();
                    else
                        addedAssociations.RemoveAll((assoc) => assoc.Entity.DataType == AdminDataType.Discipline);

                    // Remove in DB the Venue <-> Discipline
                    var disciplineAssociated = AssociationHelper.GetFirstAssociation<BaseAdminAssociationInfo>(adminObject, AdminDataType.Discipline);
                    // Only an existing discipline with a loaded Entity is queued for removal. The
                    // new association added next carries just the id and language of the sport's
                    // discipline.
                    if (disciplineAssociated != null && disciplineAssociated.Entity != null)
                        removedAssociations.Add(disciplineAssociated);

                    #endregion

                    //Add new Association Venue -> Discipline
                    addedAssociations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Discipline, adminObject.Language) { NetsportId = idom.NetsportId }, adminObject.DataProvider));
                }
            }

            #endregion

            // Runs after the rewrite above, so the discipline parameter reflects the sport-derived
            // choice. The isUpdate flag is passed along to the helper.
            QueryHelper.ManageMandatoryUniqueAssocQuery(q, AdminDataType.Discipline, adminObject, addedAssociations, removedAssociations, isUpdate);

            // -1 is sent when there is no picture, foundation year or capacity, so the procedure
            // always receives a value for these parameters.
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Picture), Query.GetSqlValue(adminObject.Picture == null ? -1 : adminObject.Picture.NetsportId));
            q.CreateParameter("@ZVI_BUILD_NU", Query.GetSqlValue(adminObject.FoundationYear.HasValue ? adminObject.FoundationYear.Value : -1));
            q.CreateParameter("@ZVI_CAPACITY_NU", Query.GetSqlValue(adminObject.Capacity.HasValue ? adminObject.Capacity.Value : -1));
            q.CreateParameter("@ZVI_AUTOLINK_BL", adminObject.IsAutoLink);

            // Parameters for entity history tracking
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), Query.GetSqlValue(user.NetsportId));

            // The user id parameter just above goes with the save for history tracking, and the
            // output id is read only after this call.
            q.ExecuteProcedure(Database.Dranelio, PI_ADMIN_VENUE);

            // Set created PK to object
            adminObject.NetsportId = (int)q.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            // Manage additional links
            if(adminObject.AdditionalLinks != null)
            {
                // Links are saved only when the list is not null. This happens after the id has
                // been set, so a newly created venue has its id before the links are saved.
                AdminFactoryHelper.AdminAdditionalLinkF.SaveAdminAdditionalLinks(adminObject, adminObject.Language, adminObject.AdditionalLinks);
            }

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            throw new NotSupportedException();
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Venue), netsportId);
            q.ExecuteProcedure(Database.Dranelio, PD_ADMIN_VENUE);
        }

        protected override void FillAdminObject(AdminVenueEntity adminObject)
        {
            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Venue), adminObject.NetsportId);
            q.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));

            DataRowCollection rows = q.GetRowsFromSP(Database.Dranelio, PS_ADMIN_VENUE);
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                adminObject.OriginalNetsportName = (string)row["ORIGINAL_ZVI_NAME_CH"];
                // The translated name, foundation year and capacity are each set only when not
                // DBNull, while the original name and the autolink flag are cast directly.
                if (row["ZVI_NAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportName = (string)row["ZVI_NAME_CH"];
                if (row["ZVI_BUILD_NU"] != DBNull.Value)
                    adminObject.FoundationYear = (int)row["ZVI_BUILD_NU"];
                if (row["ZVI_CAPACITY_NU"] != DBNull.Value)
                    adminObject.Capacity = (int)row["ZVI_CAPACITY_NU"];
                // Additional links are reloaded only when a row was found.
                adminObject.IsAutoLink = (bool)row["ZVI_AUTOLINK_BL"];

                // ---> Get Picture
                if (row[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
                {
                    // A picture id of 0 or below loads no thumbnail, and Picture is left
                    // unchanged.
                    int associatedThumbnail = (int)row[QueryHelper.GetTypeString(AdminDataType.Picture)];
                    if (associatedThumbnail > 0)
                    {
                        adminObject.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(associatedThumbnail);
                    }
                }
                // <--- Get Picture

                // Get additional links
                adminObject.AdditionalLinks = AdminFactoryHelper.AdminAdditionalLinkF.GetAdminAdditionalLinks(adminObject, adminObject.Language);
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Venue; }
        }

        protected override AdminVenueEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminVenueEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        // ADD INFO

        public override int AddInfoDomainId
        {
            get
            {
                return VENUE_ADD_INFO_DOMAIN;
            }
        }

        public override string PS_ADMIN_ENTITY_ADD_INFO
        {
            get { return PS_ADMIN_VENUE_ADD_INFO; }
        }

        public override string PU_ADMIN_ENTITY_ADD_INFO
        {
            get { return PU_ADMIN_VENUE_ADD_INFO; }
        }

        /// <summary>
        /// Always returns false, whatever the add-info or sport id.
        /// </summary>
        protected override bool IsAddInfoDisabledIfNotDranelioEntity(int addInfoId, int sportId)
        {
            return false;
        }
    }
}
