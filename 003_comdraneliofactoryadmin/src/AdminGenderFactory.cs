/*
 * Loads, saves and deletes gender admin entities through three stored procedures on the Dranelio
 * database. SaveAdminObject sets the localized and internal names, then sends the original and
 * translated name and short name in one translations table. It reads the entity id back from an
 * output parameter, so one call covers both creation and update. FillAdminObject reads the first
 * returned row for the entity's language and fills in the names. DeleteAdminObject passes only the
 * id.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;
using System;
using System.Collections.Generic;
using System.Data;

namespace com.dranelio.factory.admin
{
    public class AdminGenderFactory : BaseAdminEntityFactory<AdminGenderEntity>
    {
        private const string PS_ADMIN_GENDER = "V6PS_ADMIN_GENDER";
        private const string PD_ADMIN_GENDER = "V6PD_ADMIN_GENDER";
        private const string PI_ADMIN_GENDER = "V6PI_ADMIN_GENDER";

        /// <summary>
        /// These caps are passed to TrimCompleteWordsToLength for the name and short-name columns
        /// of the translations table, while the internal and localized names use the inherited
        /// DB_LENGTH_ENTITY_NAME.
        /// </summary>
        private const int DB_LENGTH_SSI_NAME_CH = 50;
        private const int DB_LENGTH_SSI_SHORTNAME_CH = 10;

        /// <summary>
        /// Fills in InternalName before the save. For English it equals the localized name, which
        /// is taken from the translation. For other languages it comes from the original name, so
        /// the internal name keeps the source wording.
        /// </summary>
        protected override AdminGenderEntity SaveAdminObject(AdminGenderEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Localized Name
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);
            // Internal Name
            if (adminObject.Language == AdminLanguage.English)
                adminObject.InternalName = adminObject.LocalizedName;
            else
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);

            var q = new Query();
            // If modif => update entity // if creation : get the new id
            q.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            // After ExecuteProcedure this output parameter holds the entity id, created or
            // existing, and it is copied back into NetsportId before the object is returned.
            q.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            // The original and translated arrays both list name then short name. This order
            // matches the two text columns of the TVP_INT_CHAR_CHAR table layout.
            string[] originalValues = new string[] { StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_SSI_NAME_CH), StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportShortName, DB_LENGTH_SSI_SHORTNAME_CH) };
            string[] translatedValues = new string[] { StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_SSI_NAME_CH), StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportShortName, DB_LENGTH_SSI_SHORTNAME_CH) };
            var localizedTable = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, originalValues, translatedValues, DataTableHelper.TVP_INT_CHAR_CHAR);
            q.CreateParameter("@TVP_LOCALIZED_NAMES", localizedTable);
            q.ExecuteProcedure(Database.Dranelio, PI_ADMIN_GENDER);

            // Set created PK to object
            adminObject.NetsportId = (int)q.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // This factory does not save associations on their own, so calling this method throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Gender), netsportId);
            q.ExecuteProcedure(Database.Dranelio, PD_ADMIN_GENDER);
        }

        protected override void FillAdminObject(AdminGenderEntity adminObject)
        {
            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Gender), adminObject.NetsportId);
            q.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));

            // When no row comes back, the entity keeps whatever names it already had.
            DataRowCollection rows = q.GetRowsFromSP(Database.Dranelio, PS_ADMIN_GENDER);
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                // The original names are cast straight to string. The translated names are set
                // only when the column is not DBNull, so if a language has no translation the
                // earlier values are left as they were.
                adminObject.OriginalNetsportName = (string)row["ORIGINAL_SSI_NAME_CH"];
                adminObject.OriginalNetsportShortName = (string)row["ORIGINAL_SSI_SHORTNAME_CH"];
                if (row["SSI_NAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportName = (string)row["SSI_NAME_CH"];
                if (row["SSI_SHORTNAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportShortName = (string)row["SSI_SHORTNAME_CH"];
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Gender; }
        }

        protected override AdminGenderEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminGenderEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
    }
}
