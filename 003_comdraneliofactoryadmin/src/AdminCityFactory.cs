using System;

using System.Data;
using System.Collections.Generic;

using com.dranelio.business;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// AdminCityFactory class.
    /// </summary>
    public class AdminCityFactory : BaseAdminEntityFactory<AdminCityEntity>
    {
        /// <summary>
        /// Private constant string to hold the procedure to select an admin city.
        /// </summary>
        private const string PS_ADMIN_CITY = "V6PS_ADMIN_CITY";

        /// <summary>
        /// Private constant string to hold the procedure to delete an admin city.
        /// </summary>
        private const string PD_ADMIN_CITY = "V6PD_ADMIN_CITY";

        /// <summary>
        /// Private constant string to hold the procedure to insert an admin city.
        /// </summary>
        private const string PI_ADMIN_CITY = "V6PI_ADMIN_CITY";

        /// <summary>
        /// Private constant int to hold the database length of a city name.
        /// </summary>
        private const int DB_LENGTH_CIT_NAME_CH = 150;

        /// <summary>
        /// Saves a city to the database.
        /// </summary>
        /// <param name="adminObject">The adminObject to save.</param>
        /// <param name="addedAssociations">The list to hold added associations.</param>
        /// <param name="removedAssociations">The list to hold removed associations.</param>
        /// <param name="isUpdate">Specify whether the city was updated or created.</param>
        /// <param name="user">An AdminUser object that represents the saving user.</param>
        /// <returns>The saved city as an AdminCityEntity.</returns>
        protected override AdminCityEntity SaveAdminObject(AdminCityEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // The localized name is always the translated name cut to the 150-character column
            // width at a whole-word boundary, so the stored value fits the column without
            // splitting a word.
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName,
                                                                             DB_LENGTH_CIT_NAME_CH);

            // For the original language the translated and original names are the same text, so
            // the internal name reuses the trimmed localized name instead of trimming again.
            if (adminObject.Language == AdminLanguage.NotSet)
            {
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                // For any other language the internal name comes from the original name, so it
                // stays in the original language whatever language is being edited.
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName,
                                                                                DB_LENGTH_CIT_NAME_CH);
            }

            Query query = new Query();

            // A new city passes its current NetsportId through GetSqlValue; the insert procedure
            // returns the id it actually used in the output parameter read after execution.
            query.CreateParameter(
                "@" + QueryHelper.GetTypeString(adminObject.DataType),
                Query.GetSqlValue(adminObject.NetsportId));

            query.CreateOutputParameter(
                "@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType),
                DbType.Int32);

            query.CreateParameter(
                "@" + QueryHelper.GetTypeString(AdminDataType.User),
                user.NetsportId);


            // Both name arrays hold exactly one entry, since a city has a single name per
            // language; they are trimmed with the same 150-character limit as the entity
            // properties so the table and the entity agree.
            string[] originalNames = {StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName,
                                                                                DB_LENGTH_CIT_NAME_CH)};

            string[] translatedNames = { StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName,
                                                                                DB_LENGTH_CIT_NAME_CH)};


            // The translations table is built from the language and isUpdate flag, so the same
            // insert procedure handles both creating a city and adding or changing a translation.
            DataTable translations = AdminDataTableHelper.CreateTranslationsDataTable(
                                            isUpdate,
                                            adminObject.Language,
                                            adminObject.DataType, 
                                            originalNames,
                                            translatedNames,
                                            DataTableHelper.TVP_INT_CHAR);
          

            query.CreateParameter("@TVP_LOCALIZED_NAMES", translations);


         
            // A city must belong to exactly one country; this adds that association to the query
            // and records it in the added or removed lists passed by reference.
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Country, adminObject, addedAssociations, removedAssociations, isUpdate);

            

     
            // The procedure must run before the output parameter is read, because the id is only
            // set once it has executed.
            query.ExecuteProcedure(Database.PROD, PI_ADMIN_CITY);

            // The cast assumes the procedure always sets the output id; a DBNull value would make
            // this cast throw.
            adminObject.NetsportId = (int)query.OutputParams[
                    "@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // The country of a city is a column saved with the city; the generic associations are saved by the base class.
        }

        /// <summary>
        /// Deletes a city from the database.
        /// </summary>
        /// <param name="netsportId">The Netsport Id.</param>
        /// <param name="user">An AdminUser object that represents the deleting user.</param>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();

            query.CreateParameter(
                "@" + QueryHelper.GetTypeString(AdminDataType.City),
                netsportId);

            query.CreateParameter(
                "@" + QueryHelper.GetTypeString(AdminDataType.User),
                user.NetsportId);

            query.ExecuteProcedure(Database.PROD, PD_ADMIN_CITY);
        }

        /// <summary>
        /// Populates city data on the AdminCityEntity.
        /// </summary>
        /// <param name="adminObject">The AdminCityEntity to fill.</param>
        protected override void FillAdminObject(AdminCityEntity adminObject)
        {
            Query query = new Query();

            query.CreateParameter(
                "@" + QueryHelper.GetTypeString(AdminDataType.City),
                adminObject.NetsportId);

            query.CreateParameter(
                "@LAN_ID",
                Query.GetSqlValue((int)adminObject.Language));

            DataRowCollection dataRowCollection = query.GetRowsFromSP(Database.PROD,
                                                                      PS_ADMIN_CITY);

            // Missing or empty results leave the entity unchanged rather than failing.
            if (dataRowCollection != null)
            {
                if (dataRowCollection.Count > 0)
                {
                    DataRow row = dataRowCollection[0];

                    // The original name is read without a DBNull check, so every returned row is
                    // expected to carry one.
                    adminObject.OriginalNetsportName = (string)row["ORIGINAL_CIT_NAME_CH"];

                    // The translated name may be null when no translation exists yet for the
                    // requested language; the property then keeps whatever value it had.
                    if (row["CIT_NAME_CH"] != DBNull.Value)
                        adminObject.TranslatedNetsportName = (string)row["CIT_NAME_CH"];
                }
            }
        }

        /// <summary>
        /// The AdminDataType of the AdminCityEntity used in the factory.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.City; }
        }

        /// <summary>
        /// Creates an AdminCityEntity of the specified language and modification info. Intended to be used for polymorphic instantiation of objects.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="modificationInfo">The modification info.</param>
        /// <param name="dataProvider">The dataProvider.</param>
        /// <param name="wasTranslated">Specify whether the city was translated or not.</param>
        protected override AdminCityEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminCityEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
    }
}
