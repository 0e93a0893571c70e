/*
 * Saves, loads and deletes topic entities through stored procedures on the Netsport database,
 * filling the hooks of the generic admin entity factory. Saving derives the localized and internal
 * names from the original and translated names, passes the translated name as a one-row
 * table-valued parameter, and copies the identifier returned by the insert procedure back onto the
 * entity. Loading reads the first returned row for the entity's language.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.factory.admin.utils;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminTopicFactory : BaseAdminEntityFactory<AdminTopicEntity>
    {
        // SP's
        private const string PS_ADMIN_TOPIC = "V6PS_ADMIN_TOPIC";
        private const string PD_ADMIN_TOPIC = "V6PD_ADMIN_TOPIC";
        private const string PI_ADMIN_TOPIC = "V6PI_ADMIN_TOPIC";

        // FACTORY IMPLEMENTATION
        #region BaseAdminEntityFactory implementation

        protected override AdminTopicEntity SaveAdminObject(AdminTopicEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // PARSE THE INTERNAL NAME TO DEFAULT TO NETSPORT V5 ONE
            adminObject.LocalizedName = adminObject.TranslatedNetsportName.TrimCompleteWordsToLength(DB_LENGTH_ENTITY_NAME);
            // For Spanish, the internal name is the trimmed translated name; for every other
            // language, it comes from the trimmed original name.
            if (adminObject.Language == AdminLanguage.Spanish)
            {
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                adminObject.InternalName = adminObject.OriginalNetsportName.TrimCompleteWordsToLength(DB_LENGTH_ENTITY_NAME);
            }

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            // One original and one translated name are passed, so the translations table carries a
            // single entry for the entity's language.
            string[] originalNames = new string[] { adminObject.OriginalNetsportName };
            string[] translatedNames = new string[] { adminObject.TranslatedNetsportName };
            
            
            // The table is shaped by isUpdate, the language and the data type, and uses the
            // int/char table-valued type that the procedure's @TVP_LOCALIZED_NAMES parameter
            // receives.
            DataTable dt = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType,
                                                                         originalNames, translatedNames,
                        com.dranelio.data.DataTableHelper.TVP_INT_CHAR);
            query.CreateParameter("@TVP_LOCALIZED_NAMES", dt);

            // After this call the output parameter holds the topic identifier, which replaces
            // NetsportId.
            query.ExecuteProcedure(Database.Netsport, PI_ADMIN_TOPIC);

            // FETCH THE GENERATED UNIQUE IDENTIFIER
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            throw new NotImplementedException();
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            // The parameter name comes from the topic type string, matching the naming used on
            // load and save.
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Topic), netsportId);
            query.ExecuteProcedure(Database.Netsport, PD_ADMIN_TOPIC);
        }

        protected override void FillAdminObject(AdminTopicEntity adminObject)
        {
            // LOAD DATA
            Query q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Topic), adminObject.NetsportId);
            q.CreateParameter("@LAN_ID", (int)adminObject.Language);
            DataRowCollection rows = q.GetRowsFromSP(Database.Netsport, PS_ADMIN_TOPIC);
            // When no row is returned, both names keep their previous values.
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                // The translated name may be empty for this language, in which case the existing
                // TranslatedNetsportName is left as it was.
                if (row["TOPIC_NAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportName = (string)row["TOPIC_NAME_CH"];
                }
                // The original name is read without a null check, unlike the translated one.
                adminObject.OriginalNetsportName = (string)row["ORIGINAL_TOPIC_NAME_CH"];
            }
        }

        public override AdminDataType DataType
        {
            get
            {
                return AdminDataType.Topic;
            }
        }

        #endregion

        protected override AdminTopicEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminTopicEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
    }
}
