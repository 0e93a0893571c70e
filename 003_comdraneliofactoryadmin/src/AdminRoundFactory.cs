/*
 * Maps round entities to stored procedures on the Netsport database. It loads a round's original
 * and translated names, and saves them through a translations table-valued parameter in one insert
 * or update call. It also deletes a round by id and lists the rounds of a recurring event as
 * association entries. The overrides are hooks of BaseAdminEntityFactory, which also supplies
 * DB_LENGTH_ENTITY_NAME; the class itself keeps no state beyond constants. Names are trimmed on
 * whole words before saving, and the id the save procedure assigns is read back from an output
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminRoundFactory : BaseAdminEntityFactory<AdminRoundEntity>
    {
    #region Stored procedures definitions

        /// <summary>
        /// Procedure names: PS_ADMIN_ROUND is read with GetRowsFromSP, PD_ADMIN_ROUND deletes, and
        /// PI_ADMIN_ROUND saves both new and existing rounds.
        /// </summary>
        private const string PS_ADMIN_ROUND = "V6PS_ADMIN_ROUND";
        private const string PD_ADMIN_ROUND = "V6PD_ADMIN_ROUND";
        private const string PI_ADMIN_ROUND = "V6PI_ADMIN_ROUND";
        private const string PS_ADMIN_ROUNDS_BY_RECURRING_EVENT = "V6PS_ADMIN_ROUNDS_BY_RECURRING_EVENT";

        #endregion

        #region Stored procedure members lengths

        /// <summary>
        /// Column widths used to trim the original and translated name and short name before they
        /// go into the translations table.
        /// </summary>
        private const int DB_LENGTH_ROI_NAME_CH = 50;
        private const int DB_LENGTH_ROI_SHORTNAME_CH = 50;

        #endregion

        /// <summary>
        /// Returns an empty list, never null, when the procedure yields no rows. Each row becomes
        /// one association with provider Dranelio and a Round entity in the requested language. The
        /// casts throw if ROI_NAME_CH or ROI_ID holds DBNull.
        /// </summary>
        public static List<IBaseAdminAssociationInfo> GetRoundsByRecurringEvent(int recurringEventId, AdminLanguage language)
        {
            var results = new List<IBaseAdminAssociationInfo>();

            var query = new Query();
            // The parameter name is "@" plus the type string of RecurringEvent, and the language
            // is sent as its integer enum value.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.RecurringEvent), recurringEventId);
            query.CreateParameter("@LAN_ID", (int)language);

            var rows = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_ROUNDS_BY_RECURRING_EVENT);

            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    IBaseAdminAssociationInfo association = new BaseAdminAssociationInfo();
                    association.Provider = AdminDataProvider.Dranelio;
                    association.Entity = new AdminEntityLocalized(AdminDataType.Round, language);
                    association.Entity.LocalizedName = (string)row["ROI_NAME_CH"];
                    association.Entity.NetsportId = (int)row["ROI_ID"];
                    results.Add(association);
                }
            }
            return results;
        }

        protected override AdminRoundEntity SaveAdminObject(AdminRoundEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // The localized name is the translated name trimmed to DB_LENGTH_ENTITY_NAME. When the
            // language is All, the internal name is the same value; otherwise it is taken from the
            // original name.
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);
            if (adminObject.Language == AdminLanguage.All)
            {
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);
            }

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            // The output parameter receives the round id set by the procedure, for a new round as
            // well as an updated one.
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            // Both arrays hold the name first and the short name second, each trimmed to its own
            // column width. With isUpdate and the language, they build a table shaped as
            // TVP_INT_CHAR_CHAR.
            string[] original = { StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ROI_NAME_CH), StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportShortName, DB_LENGTH_ROI_SHORTNAME_CH) };
            string[] translated = { StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ROI_NAME_CH), StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportShortName, DB_LENGTH_ROI_SHORTNAME_CH) };
            var t = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, original, translated, DataTableHelper.TVP_INT_CHAR_CHAR);
            query.CreateParameter("@TVP_LOCALIZED_NAMES", t);

            query.ExecuteProcedure(Database.Netsport, PI_ADMIN_ROUND);

            // Casting the output value to int throws if the procedure leaves it null.
            adminObject.NetsportId = (int) query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // A round holds no association of its own: its generic associations are saved by the base class.
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            var query = new Query();
            // Only the round id is sent; the user argument is not passed to the delete procedure.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Round), netsportId);
            query.ExecuteProcedure(Database.Netsport, PD_ADMIN_ROUND);
        }

        protected override void FillAdminObject(AdminRoundEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Round), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", adminObject.Language);
            // Only the first row is read. The original name columns are cast directly, so a DBNull
            // there throws. A null translated column leaves the current property value untouched.
            var rows = query.GetRowsFromSP(Database.Netsport, PS_ADMIN_ROUND);
            if (rows != null && rows.Count > 0)
            {
                var row = rows[0];
                adminObject.OriginalNetsportName = (string)row["ORIGINAL_ROI_NAME_CH"];
                adminObject.OriginalNetsportShortName = (string)row["ORIGINAL_ROI_SHORTNAME_CH"];
                if (row["ROI_NAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportName = (string)row["ROI_NAME_CH"];
                if (row["ROI_SHORTNAME_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportShortName = (string)row["ROI_SHORTNAME_CH"];
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Round; }
        }

        /// <summary>
        /// The wasTranslated flag is forwarded unchanged to the entity constructor.
        /// </summary>
        protected override AdminRoundEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminRoundEntity(language, modificationInfo, dataProvider,wasTranslated);
        }
    }
}
