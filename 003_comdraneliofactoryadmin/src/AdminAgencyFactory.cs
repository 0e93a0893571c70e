/*
 * Loads, saves and deletes agency records through three stored procedures on the INFO database, as
 * one concrete entity factory under BaseAdminEntityFactory. Saving trims the name and the original
 * and translated description, link and label texts to their column limits. It sends the
 * translations as one table-valued parameter and reads the stored id back from an output
 * parameter. Loading reads the first returned row for the entity's id and language and sets only
 * the fields whose columns are not null. The overridden members tell the base class the data type,
 * how to create a blank entity, that DeleteTranslations is true and which name list to use.
 */
using System;
using System.Collections.Generic;
using com.dranelio.business.admin;
using System.Data;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminAgencyFactory : BaseAdminEntityFactory<AdminAgencyEntity>
    {
        #region private constants

        /// <summary>
        /// The first procedure is read by FillAdminObject, the second is run by DeleteAdminObject,
        /// and the third is run by SaveAdminObject for both inserts and updates.
        /// </summary>
        private const string PS_ADMIN_AGENCY = "V6PS_ADMIN_AGENCY";
        private const string PD_ADMIN_AGENCY = "V6PD_ADMIN_AGENCY";
        private const string PI_ADMIN_AGENCY = "V6PI_ADMIN_AGENCY";

        #endregion private constants

        /// <summary>
        /// These are the column limits passed to the trimming helper: 50 for the name, 400 for
        /// descriptions and 100 for link labels. The same limits apply to the original and the
        /// translated texts.
        /// </summary>
        private const int DB_LENGTH_WAG_NAME_CH = 50;
        private const int DB_LENGTH_WAT_DESCRIPTION_CH = 400;
        private const int DB_LENGTH_WAT_URL_CH = 255;
        private const int DB_LENGTH_WAT_URLLABEL_CH = 100;
        
        protected override AdminAgencyEntity SaveAdminObject(AdminAgencyEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, Boolean isUpdate, AdminUserListable user)
        {
            // The name is trimmed to the 50-character column first, and the trimmed value also
            // becomes the localized name, so the entity and the stored row hold the same text.
            adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.Name, DB_LENGTH_WAG_NAME_CH);
            adminObject.LocalizedName = adminObject.InternalName;
            Query query = new Query();
            // The id is sent under a parameter named from this factory's data type. An Int32
            // output parameter with the same name, prefixed by OUTPUT_, receives the id the
            // procedure stores, and its value is read back after execution.
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + utils.QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            query.CreateParameter("@WAG_NAME_CH", adminObject.InternalName);
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            // With no picture, -1 is sent. FillAdminObject treats a picture id that is not above
            // zero as no picture, so the save and load sides agree.
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(AdminDataType.Picture), Query.GetSqlValue(adminObject.Picture == null ? -1 : adminObject.Picture.NetsportId));
            // Both arrays hold the same four values in the same order: photo provider flag,
            // description trimmed to 400, link as an absolute URI string or null, and label
            // trimmed to 100. One array is for the original language and one for the translation,
            // and the helper packs both with the language and the update flag into one table.
            Object[] originalInfos = new object[] { adminObject.OriginalPhotoProvider, StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportDescription, DB_LENGTH_WAT_DESCRIPTION_CH), adminObject.OriginalNetsportLinkUrl == null ? null : adminObject.OriginalNetsportLinkUrl.AbsoluteUri, StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportLinkLabel, DB_LENGTH_WAT_URLLABEL_CH) };
            Object[] translatedInfos = new object[] { adminObject.TranslatedPhotoProvider, StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportDescription, DB_LENGTH_WAT_DESCRIPTION_CH), adminObject.TranslatedNetsportLinkUrl == null ? null : adminObject.TranslatedNetsportLinkUrl.AbsoluteUri, StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLinkLabel, DB_LENGTH_WAT_URLLABEL_CH) };
            DataTable languageTable = utils.AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, originalInfos, translatedInfos, DataTableHelper.TVP_INT_INT_CHAR_CHAR_CHAR);
            query.CreateParameter("@TVP_LOCALIZED_NAMES", languageTable);
            query.ExecuteProcedure(Database.INFO, PI_ADMIN_AGENCY);
            // On an insert, this is where the entity receives the id the procedure created, before
            // the entity is returned to the base class.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + utils.QueryHelper.GetTypeString(adminObject.DataType)].Value;
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // An agency holds no association of its own: its generic associations are saved by the base class.
        }

        protected override void DeleteAdminObject(Int32 netsportId, AdminUserListable user)
        {

            Query query = new Query();
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(AdminDataType.Agency), netsportId);
            query.ExecuteProcedure(Database.INFO, PD_ADMIN_AGENCY);
        }

        protected override void FillAdminObject(AdminAgencyEntity adminObject)
        {
            Query query = new Query();
            // Rows are requested for the entity's id and its language, and only the first returned
            // row is read. With no row, the entity keeps the values it already had.
            query.CreateParameter("@" + utils.QueryHelper.GetTypeString(AdminDataType.Agency), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", (Int32)adminObject.Language);
            DataRowCollection rows = query.GetRowsFromSP(Database.INFO, PS_ADMIN_AGENCY);
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                // The name column is cast without a null check, so it must be non-null in the
                // returned row.
                adminObject.Name = (String)row["WAG_NAME_CH"];
                // A picture is loaded only for a non-null id above zero, so the -1 written when
                // saving without a picture leaves Picture unset.
                if (row[utils.QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value && ((Int32)row[utils.QueryHelper.GetTypeString(AdminDataType.Picture)]) > 0)
                    adminObject.Picture = utils.AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>((int)row[utils.QueryHelper.GetTypeString(AdminDataType.Picture)]);
                // Each optional column is copied only when it is not null. ORIGINAL_ columns fill
                // the Original properties and WAT_ columns fill the Translated ones, mirroring the
                // two arrays built when saving. Stored URLs must be absolute, because they are
                // parsed with UriKind.Absolute.
                if (row["ORIGINAL_DESCRIPTION_CH"] != DBNull.Value) adminObject.OriginalNetsportDescription = (String)row["ORIGINAL_DESCRIPTION_CH"];
                if (row["ORIGINAL_URL_CH"] != DBNull.Value) adminObject.OriginalNetsportLinkUrl = new Uri((String)row["ORIGINAL_URL_CH"], UriKind.Absolute);
                if (row["ORIGINAL_URLLABEL_CH"] != DBNull.Value) adminObject.OriginalNetsportLinkLabel = (String)row["ORIGINAL_URLLABEL_CH"];
                if (row["WAT_DESCRIPTION_CH"] != DBNull.Value) adminObject.TranslatedNetsportDescription = (String)row["WAT_DESCRIPTION_CH"];
                if (row["WAT_URL_CH"] != DBNull.Value) adminObject.TranslatedNetsportLinkUrl = new Uri((String)row["WAT_URL_CH"], UriKind.Absolute);
                if (row["WAT_URLLABEL_CH"] != DBNull.Value) adminObject.TranslatedNetsportLinkLabel = (String)row["WAT_URLLABEL_CH"];
                if (row["ORIGINAL_PHOTO_PROVIDER_BL"] != DBNull.Value) adminObject.OriginalPhotoProvider = (Boolean)row["ORIGINAL_PHOTO_PROVIDER_BL"];
                if (row["WAT_PHOTO_PROVIDER_BL"] != DBNull.Value) adminObject.TranslatedPhotoProvider = (Boolean)row["WAT_PHOTO_PROVIDER_BL"];
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Agency; }
        }

        protected override AdminAgencyEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, Boolean wasTranslated)
        {
            return new AdminAgencyEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        protected override Boolean DeleteTranslations
        {
            get { return true; }
        }

        /// <summary>
        /// Agency names reach the base class through GetCompleteNameListAsTranslated, regardless of
        /// isUpdate.
        /// </summary>
        protected override List<AdminLocalizedName> GetLocalizedNameList(AdminAgencyEntity entity, Boolean isUpdate)
        {
            return GetCompleteNameListAsTranslated(entity);
        }
    }
}
