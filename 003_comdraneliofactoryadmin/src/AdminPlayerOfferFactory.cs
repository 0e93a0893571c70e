/*
 * Loads, saves and deletes player offers through stored procedures of the Data_Broker database,
 * including their links to media groups and POS programs. FillAdminObject reads one row for an id
 * and language and copies it through FillFromDataRow. SaveAdminObject sends labels, offer columns,
 * service and association changes in one procedure call and reads the stored id back.
 * SaveAdminObjectAssociations updates only the links, and DeleteAdminObject removes an offer by id
 * for a user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Reads and saves the player offers, with their media groups and POS programs (procedures of the Data_Broker database).
    /// </summary>
    public class AdminPlayerOfferFactory : BaseAdminEntityFactory<AdminPlayerOfferEntity>
    {
        /// <summary>
        /// SaveAdminObject runs the PI procedure for both new and existing offers; isUpdate only
        /// shapes the translations table.
        /// </summary>
        private const string PS_ADMIN_OFFER = "V6PS_ADMIN_PLY_OFFER";
        private const string PI_ADMIN_OFFER = "V6PI_ADMIN_PLY_OFFER";
        private const string PU_ADMIN_OFFER_ASSOCIATIONS = "V6PU_ADMIN_PLY_OFFER_ASSOCIATIONS";
        private const string PD_ADMIN_OFFER = "V6PD_ADMIN_PLY_OFFER";

        /// <summary>
        /// Association types stored with the player offer (those its entity authorizes).
        /// </summary>
        private static readonly List<AdminDataType> AssociationTypes = new List<AdminDataType> { AdminDataType.MediaGroup, AdminDataType.POSProgram };

        public override AdminDataType DataType
        {
            // This value also builds the id parameter names, "@" or "@OUTPUT_" plus its type
            // string.
            get { return AdminDataType.Ply_Offer; }
        }

        protected override AdminPlayerOfferEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPlayerOfferEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        protected override void FillAdminObject(AdminPlayerOfferEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", (int)adminObject.Language);

            // A null result or zero rows leaves the entity as it was; only the first row is read.
            DataRowCollection rows = query.GetRowsFromSP(Database.Data_Broker, PS_ADMIN_OFFER);
            if (rows != null && rows.Count > 0)
                FillFromDataRow(adminObject, rows[0]);
        }

        /// <summary>
        /// Copies the columns of one player offer row into the entity: the original name (language-free
        /// column) and the translated one (column of the entity's language, the original when it
        /// is NULL), then the offer id, name, description and service.
        /// </summary>
        internal static void FillFromDataRow(AdminPlayerOfferEntity adminObject, DataRow row)
        {
            adminObject.OriginalNetsportLabel = row["OFF_NAME_CH"] == DBNull.Value ? null : (string)row["OFF_NAME_CH"];
            // When the localized column is NULL the original label is used, so a missing
            // translation shows the offer's own name.
            adminObject.TranslatedNetsportLabel = row["ELN_LOCALIZED_NAME"] == DBNull.Value ? adminObject.OriginalNetsportLabel : (string)row["ELN_LOCALIZED_NAME"];
            adminObject.OffId = (int)row["OFF_ID"];
            // OffName comes from the same column as OriginalNetsportLabel.
            adminObject.OffName = row["OFF_NAME_CH"] == DBNull.Value ? null : (string)row["OFF_NAME_CH"];
            adminObject.OffDescription = row["OFF_DESCRIPTION_CH"] == DBNull.Value ? null : (string)row["OFF_DESCRIPTION_CH"];
            // Convert.ToInt32 turns the stored SVC_ID number into an int before the cast to
            // SVC_Services; SaveAdminObject casts it back to int for @SVC_ID.
            adminObject.OffService = (SVC_Services)Convert.ToInt32(row["SVC_ID"]);
        }

        protected override AdminPlayerOfferEntity SaveAdminObject(AdminPlayerOfferEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // Both names are cut at whole words to DB_LENGTH_ENTITY_NAME.
            adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportLabel, DB_LENGTH_ENTITY_NAME);
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLabel, DB_LENGTH_ENTITY_NAME);

            Query query = new Query();
            // GetSqlValue lets the procedure see whether the offer already has an id.
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(DataType), DbType.Int32);
            // The table holds the untrimmed original and translated labels for the entity's
            // language.
            query.CreateParameter("@TVP_LOCALIZED_NAMES", AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, DataType,
                new object[] { adminObject.OriginalNetsportLabel }, new object[] { adminObject.TranslatedNetsportLabel }, DataTableHelper.TVP_INT_CHAR));
            query.CreateParameter("@OFF_NAME_CH", Query.GetSqlValue(adminObject.OffName));
            query.CreateParameter("@OFF_DESCRIPTION_CH", Query.GetSqlValue(adminObject.OffDescription));
            query.CreateParameter("@SVC_ID", (int)adminObject.OffService);
            // Added and removed media group and POS program associations travel in the same call
            // as the offer itself.
            AddAssociationTables(query, addedAssociations, removedAssociations, AssociationTypes);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            query.ExecuteProcedure(Database.Data_Broker, PI_ADMIN_OFFER);

            // The output parameter replaces NetsportId, so a newly inserted offer gets its id
            // here.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(DataType)].Value;
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
            // The user parameter is added and the procedure run only when AddAssociationTables
            // returns true; otherwise the database is not called.
            if (AddAssociationTables(query, addedAssociations, removedAssociations, AssociationTypes))
            {
                query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
                query.ExecuteProcedure(Database.Data_Broker, PU_ADMIN_OFFER_ASSOCIATIONS);
            }
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(DataType), netsportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            // The procedure receives only the offer id and the acting user.
            query.ExecuteProcedure(Database.Data_Broker, PD_ADMIN_OFFER);
        }
    }
}
