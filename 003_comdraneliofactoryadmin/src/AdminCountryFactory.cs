using System;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Definition of the administration country factory used to save and retrieve countries.
    /// </summary>
    public class AdminCountryFactory : BaseAdminEntityFactory<AdminCountryEntity>
    {
        // Stored procedures
        private const String PS_ADMIN_COUNTRY = "V6PS_ADMIN_COUNTRY";
        /// <summary>
        /// Delete and insert procedures for countries; both run against the OASIS database.
        /// </summary>
        private const String PD_ADMIN_COUNTRY = "V6PD_ADMIN_COUNTRY";
        private const String PI_ADMIN_COUNTRY = "V6PI_ADMIN_COUNTRY";
        
        // Char lengths in database
        private const int DB_LENGTH_CNT_NAME_CH = 255;
        /// <summary>
        /// Code column widths: three characters for IOC, FIFA and ISO codes and two for the Akamai
        /// code. These constants only document the limits; the codes are sent untrimmed.
        /// </summary>
        private const int DB_LENGTH_CNT_CODE_CH = 3;
        private const int DB_LENGTH_CNT_AKAMAI_CODE_CH = 2;

        /// <summary>
        /// Saves the given entity and returns it.
        /// </summary>
        /// <param name="adminObject">country entity to save</param>
        /// <param name="isUpdate">true/false if it is an update/insert</param>
        /// <param name="user">user requesting the operation</param>
        /// <returns>saved entity</returns>
        protected override AdminCountryEntity SaveAdminObject(AdminCountryEntity adminObject, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> addedAssociations, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Trim the name from ending characters that are incomplete words
            // This is required as Netsport would store it in its DB and there would be complications
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);

            // For international tournaments the InternalName is the one that will appear in the yoddid
            // Same for countries
            if (adminObject.Language == AdminLanguage.British)
            {
                // For UK the internal name equals the localized name, both cut to 150 whole-word
                // characters.
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                // Other languages keep the untranslated original name as internal name.
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);
            }

            Query queryObject = new Query();
            // The id goes through GetSqlValue, and the procedure's output parameter carries back
            // the saved id.
            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            queryObject.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            // The requesting user's id is passed only to the country procedure, not to the
            // discipline or group ones.
            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            // UpdateCodes tells the procedure whether the code parameters below should be applied.
            queryObject.CreateParameter("@UPDATE_CODES_BL", adminObject.UpdateCodes);
            queryObject.CreateParameter("@CNT_IOCCODE_CH", Query.GetSqlValue(adminObject.IocCode));
            queryObject.CreateParameter("@CNT_FIFACODE_CH", Query.GetSqlValue(adminObject.FifaCode));
            queryObject.CreateParameter("@CNT_ISOCODE_CH", Query.GetSqlValue(adminObject.IsoCode));
            queryObject.CreateParameter("@CNT_AKAMAICODE_CH", Query.GetSqlValue(adminObject.AkamaiCode));
            // The country type is passed as it stands; FillAdminObject reads it back as a
            // CountryType cast.
            queryObject.CreateParameter("@CNT_TYPE_NU", adminObject.Type);

            // Countries have one name column of 255 characters and no short name, so the
            // one-column TVP_INT_CHAR table type is used.
            String[] namesArray = new String[] { StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_CNT_NAME_CH) };

            String[] translatedNamesArray = new String[] { StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_CNT_NAME_CH) };

            DataTable translationsTable = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, namesArray, translatedNamesArray, DataTableHelper.TVP_INT_CHAR);

            queryObject.CreateParameter("@TVP_LOCALIZED_NAMES", translationsTable);

            // Need database 2
            queryObject.ExecuteProcedure(Database.OASIS, PI_ADMIN_COUNTRY);

            // The saved id is read from the output parameter; the cast to int throws if the
            // procedure leaves it null.
            adminObject.NetsportId = (int)queryObject.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> addedAssociations, ref System.Collections.Generic.List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // A country holds no association of its own: its generic associations are saved by the base class.
        }

        /// <summary>
        /// Marks as deleted the country entity with given netsport id.
        /// </summary>
        /// <param name="netsportId">country id to mark as deleted</param>
        /// <param name="user">user requesting the operation</param>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query queryObject = new Query();

            // Only the id is passed; the user argument is not used by the delete call.
            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Country), netsportId);

            // Need database 2
            queryObject.ExecuteProcedure(Database.OASIS, PD_ADMIN_COUNTRY);
        }

        /// <summary>
        /// Fills the properties of the given country entity.
        /// </summary>
        /// <param name="adminObject">country entity to fill in</param>
        protected override void FillAdminObject(AdminCountryEntity adminObject)
        {
            Query queryObject = new Query();

            queryObject.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Country), adminObject.NetsportId);
            queryObject.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));

            DataRowCollection resultCollection = queryObject.GetRowsFromSP(Database.OASIS, PS_ADMIN_COUNTRY) as DataRowCollection;

            if (resultCollection != null && resultCollection.Count > 0)
            {
                // Only the first row of the result is read.
                DataRow countryRow = resultCollection[0] as DataRow;

                // The original name is cast without a DBNull check, so a null original name
                // throws.
                adminObject.OriginalNetsportName = (String)countryRow["ORIGINAL_CNT_NAME_CH"];
                if (countryRow["CNT_NAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportName = (String)countryRow["CNT_NAME_CH"];
                // Each optional code is copied only when present, so a missing code leaves the
                // entity's previous value in place.
                if (countryRow["CNT_FIFACODE_CH"] != DBNull.Value)
                    adminObject.FifaCode = (String)countryRow["CNT_FIFACODE_CH"];
                if (countryRow["CNT_IOCCODE_CH"] != DBNull.Value)
                    adminObject.IocCode = (String)countryRow["CNT_IOCCODE_CH"];
                if (countryRow["CNT_ISOCODE_CH"] != DBNull.Value)
                    adminObject.IsoCode = (String)countryRow["CNT_ISOCODE_CH"];
                if(countryRow["CNT_AKAMAICODE_CH"] != DBNull.Value)
                    adminObject.AkamaiCode = (String)countryRow["CNT_AKAMAICODE_CH"];

                // The type is cast without a DBNull check and must be a value that unboxes to
                // CountryType.
                adminObject.Type = (CountryType)countryRow["CNT_TYPE_NU"];
            }
        }

        /// <summary>
        /// Type of data of entities created by this admin factory.
        /// </summary>
        public override AdminDataType DataType { get { return AdminDataType.Country; } }

        /// <summary>
        /// Gets the specific instance for the factory of the given language and modification information.
        /// </summary>
        /// <param name="language">language of the instance</param>
        /// <param name="modificationInfo">modification information</param>
        /// <returns>specific instance of the factory</returns>
        protected override AdminCountryEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminCountryEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
    }
}
