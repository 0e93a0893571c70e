using System;
using System.Data;

using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Class definition for the administration discipline entity factory.
    /// </summary>
    public class AdminDisciplineFactory : BaseAdminEntityFactory<AdminDisciplineEntity>
    {
        // Stored procedure
        private const String PS_ADMIN_DISCIPLINE = "V6PS_ADMIN_DISCIPLINE";
        /// <summary>
        /// The read, delete and insert procedures share one entity suffix, so renaming one without
        /// the others splits the entity across procedures.
        /// </summary>
        private const String PD_ADMIN_DISCIPLINE = "V6PD_ADMIN_DISCIPLINE";
        private const String PI_ADMIN_DISCIPLINE = "V6PI_ADMIN_DISCIPLINE";

        /// <summary>
        /// Column widths for the discipline name and short name; each translation is cut to these
        /// whole-word limits before it goes into the table-valued parameter.
        /// </summary>
        private const int DB_LENGTH_EDI_NAME_CH = 50;
        private const int DB_LENGTH_EDI_SHORTNAME_CH = 10;

        /// <summary>
        /// Saves the given entity and returns it.
        /// </summary>
        /// <param name="adminObject">discipline entity to save</param>
        /// <param name="isUpdate">true/false if it is an update/insert</param>
        /// <param name="user">user requesting the operation</param>
        /// <returns>saved entity</returns>
        protected override AdminDisciplineEntity SaveAdminObject(AdminDisciplineEntity adminObject, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> addedAssociations, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Trim the name from ending characters that are incomplete words
            // This is required as Netsport would store it in its DB and there would be complications
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);


            // For international tournaments the InternalName is the one that will appear in the yoddid
            // Same for countries
            if (adminObject.Language == AdminLanguage.British)
            {
                // For UK the internal name is the translated name already trimmed to 150, not the
                // original name.
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                // Other languages keep the original name as internal name, trimmed to 150
                // whole-word characters like the localized name.
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);
            }


            Query queryObject = new Query();
            // The parameter name comes from the entity's data type, so it must match the name the
            // procedure declares for that type.
            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            // The procedure returns the saved id through this output parameter, which is read back
            // after execution.
            queryObject.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);


            // Order matters: name first, short name second, matching the two text columns of the
            // TVP_INT_CHAR_CHAR table type.
            String[] namesArray = new String[] {
                StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_EDI_NAME_CH)
                , StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportShortName, DB_LENGTH_EDI_SHORTNAME_CH)
            };


            // Must have the same length and order as namesArray, since both feed the same
            // two-column translation rows.
            String[] translatedNamesArray = new String[] {
                StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_EDI_NAME_CH)
                , StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportShortName, DB_LENGTH_EDI_SHORTNAME_CH)
            };

            DataTable translationsTable = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, namesArray, translatedNamesArray, DataTableHelper.TVP_INT_CHAR_CHAR);

            queryObject.CreateParameter("@TVP_LOCALIZED_NAMES", translationsTable);
            queryObject.ExecuteProcedure(Database.OASIS, PI_ADMIN_DISCIPLINE);

            // The id is replaced by the procedure's output, so an insert leaves the entity with
            // its new id; the cast throws if the output is null.
            adminObject.NetsportId = (int)queryObject.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> addedAssociations, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // A discipline holds no association of its own: its generic associations are saved by the base class.
        }

        /// <summary>
        /// Marks as deleted the discipline entity with given netsport id
        /// </summary>
        /// <param name="netsportId">discipline id to mark as deleted</param>
        /// <param name="user">user requesting the operation</param>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query queryObject = new Query();

            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Discipline), netsportId);

            queryObject.ExecuteProcedure(Database.OASIS, PD_ADMIN_DISCIPLINE);
        }

        /// <summary>
        /// Fills the properties of the given discipline entity.
        /// </summary>
        /// <param name="adminObject">discipline entity to fill in</param>
        protected override void FillAdminObject(AdminDisciplineEntity adminObject)
        {
            Query queryObject = new Query();

            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Discipline), adminObject.NetsportId);
            queryObject.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));

            // Only the first row is used; if no row comes back the entity keeps its current
            // values.
            DataRowCollection resultCollection = queryObject.GetRowsFromSP(Database.OASIS, PS_ADMIN_DISCIPLINE) as DataRowCollection;

            if (resultCollection != null && resultCollection.Count > 0)
            {
                DataRow tabletennisRow = resultCollection[0] as DataRow;

                // Original name and short name are cast without a DBNull check, so a null in
                // either column throws InvalidCastException.
                adminObject.OriginalNetsportName = (String)tabletennisRow["ORIGINAL_EDI_NAME_CH"];
                // Fetching the shortname
                adminObject.OriginalNetsportShortName = (String)tabletennisRow["ORIGINAL_EDI_SHORTNAME_CH"];

                // Translations may be missing for the requested language; then the translated
                // properties are left unchanged.
                if (tabletennisRow["EDI_NAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportName = (String)tabletennisRow["EDI_NAME_CH"];
                if (tabletennisRow["EDI_SHORTNAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportShortName = (String)tabletennisRow["EDI_SHORTNAME_CH"];
            }
        }

        /// <summary>
        /// Type of data of entities created by this admin factory
        /// </summary>
        public override AdminDataType DataType { get { return AdminDataType.Discipline; } }

        /// <summary>
        /// Gets the specific instance for the factory of the given language and modification information
        /// </summary>
        /// <param name="language">language of the instance</param>
        /// <param name="modificationInfo">modification information</param>
        /// <returns>specific instance of the factory</returns>
        protected override AdminDisciplineEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminDisciplineEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
    }
}
