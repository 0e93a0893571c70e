using System;
using System.Data;

using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Class definition for the administration group factory.
    /// </summary>
    public class AdminGroupFactory : BaseAdminEntityFactory<AdminGroupEntity>
    {
        // Stored procedures
        private const String PS_ADMIN_GROUP = "V6PS_ADMIN_GROUP";
        /// <summary>
        /// Delete and insert procedures for groups, run on the OASIS database.
        /// </summary>
        private const String PD_ADMIN_GROUP = "V6PD_ADMIN_GROUP";
        private const String PI_ADMIN_GROUP = "V6PI_ADMIN_GROUP";

        /// <summary>
        /// Column widths for the group name and short name used when trimming translations to whole
        /// words.
        /// </summary>
        private const int DB_LENGTH_RGI_NAME_CH = 50;
        private const int DB_LENGTH_RGI_SHORTNAME_CH = 10;

        /// <summary>
        /// Saves the given entity and returns it.
        /// </summary>
        /// <param name="adminObject">group entity to save</param>
        /// <param name="isUpdate">true/false if it is an update/insert</param>
        /// <param name="user">user requesting the operation</param>
        /// <returns>saved entity</returns>
        protected override AdminGroupEntity SaveAdminObject(AdminGroupEntity adminObject, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> addedAssociations, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Trim the name from ending characters that are incomplete words
            // This is required as Netsport would store it in its DB and there would be complications
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);

            // For international tournaments the InternalName is the one that will appear in the yoddid
            // Same for countries
            if (adminObject.Language == AdminLanguage.British)
            {
                // For UK the internal name is the localized name, already cut to 150 characters.
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                // For other languages the original name, trimmed to 150 whole-word characters,
                // becomes the internal name.
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);
            }
            
            Query queryObject = new Query();
            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            queryObject.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);


            // Name then short name, in the column order of the TVP_INT_CHAR_CHAR table type.
            String[] namesArray = new String[] {
                StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_RGI_NAME_CH)
                , StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportShortName, DB_LENGTH_RGI_SHORTNAME_CH)
            };


            // Must match namesArray in length and order for the two-column translation rows.
            String[] translatedNamesArray = new String[] {
                StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_RGI_NAME_CH)
                , StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportShortName, DB_LENGTH_RGI_SHORTNAME_CH)
            };
            
            DataTable translationsTable = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, namesArray, translatedNamesArray, DataTableHelper.TVP_INT_CHAR_CHAR);

            queryObject.CreateParameter("@TVP_LOCALIZED_NAMES", translationsTable);
            queryObject.ExecuteProcedure(Database.OASIS, PI_ADMIN_GROUP);

            // The output parameter holds the saved group id and replaces the entity's id, which
            // matters after an insert.
            adminObject.NetsportId = (int)queryObject.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> addedAssociations, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // A group holds no association of its own: its generic associations are saved by the base class.
        }

        /// <summary>
        /// Marks as deleted the group entity with given netsport id
        /// </summary>
        /// <param name="netsportId">group id to mark as deleted</param>
        /// <param name="user">user requesting the operation</param>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query queryObject = new Query();
            // Only the id is sent; the user argument is not passed to the delete procedure.
            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Group), netsportId);

            // Need database 2
            queryObject.ExecuteProcedure(Database.OASIS, PD_ADMIN_GROUP);
        }

        /// <summary>
        /// Fills the properties of the given group admin entity.
        /// </summary>
        /// <param name="adminObject">group entity to fill in</param>
        protected override void FillAdminObject(AdminGroupEntity adminObject)
        {
            Query queryObject = new Query();

            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Group), adminObject.NetsportId);
            // Unlike the discipline and country loaders, the language enum is passed directly here
            // instead of being cast to int and wrapped by GetSqlValue.
            queryObject.CreateParameter("@LAN_ID", adminObject.Language);

            DataRowCollection resultCollection = queryObject.GetRowsFromSP(Database.OASIS, PS_ADMIN_GROUP) as DataRowCollection;

            if (resultCollection != null && resultCollection.Count > 0)
            {
                // Only the first returned row is used; an empty result leaves the entity
                // unchanged.
                DataRow groupRow = resultCollection[0] as DataRow;

                // Original names are cast without DBNull checks, so a null in either column
                // throws.
                adminObject.OriginalNetsportName = (String)groupRow["ORIGINAL_RGI_NAME_CH"];
                adminObject.OriginalNetsportShortName = (String)groupRow["ORIGINAL_RGI_SHORTNAME_CH"];

                // Translated names are optional and only overwrite the entity when the column is
                // not null.
                if (groupRow["RGI_NAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportName = (String)groupRow["RGI_NAME_CH"];
                if (groupRow["RGI_SHORTNAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportShortName = (String)groupRow["RGI_SHORTNAME_CH"];
            }
        }

        /// <summary>
        /// Type of data of entities created by this admin factory
        /// </summary>
        public override AdminDataType DataType { get { return AdminDataType.Group; } }

        /// <summary>
        /// Gets the specific instance for the factory of the given language and modification information
        /// </summary>
        /// <param name="language">language of the instance</param>
        /// <param name="modificationInfo">modification information</param>
        /// <returns>specific instance of the factory</returns>
        protected override AdminGroupEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminGroupEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
    }
}
