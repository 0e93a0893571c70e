/*
 * Maps recurring-event admin entities to and from the Dranelio_MDM database through stored
 * procedures. SaveAdminObject trims names and adds the sport and discipline associations to one
 * Query. It then builds original and translated value rows plus an optional phases table, runs a
 * single procedure and reads the id back from an output parameter. On insert it also derives url
 * fragments for the original and the edit language, each made unique per sport and language by
 * probing the url-lookup procedure with numbered suffixes. FillAdminObject reads a header table
 * and an optional phases table back into the entity, and DeleteAdminObject runs the delete
 * procedure with the acting user.
 */
using com.dranelio.data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;
using com.dranelio.enums;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Implements BaseAdminEntityFactory's abstract steps for recurring events, plus two internal
    /// url-fragment lookups that share one procedure.
    /// </summary>
    public class AdminRecurringEventFactory : BaseAdminEntityFactory<AdminRecurringEventEntity>
    {
        #region SP Names
        /// <summary>
        /// PS_ADMIN_RECURRING_EVENT is run by FillAdminObject, PD_ADMIN_RECURRING_EVENT by
        /// DeleteAdminObject, PI_ADMIN_RECURRING_EVENT by SaveAdminObject for both insert and
        /// update, and PS_ADMIN_RECURRING_EVENT_URL by both url-fragment lookups with different
        /// parameters.
        /// </summary>
        private const string PS_ADMIN_RECURRING_EVENT = "V6PS_ADMIN_RECURRING_EVENT";
        private const string PD_ADMIN_RECURRING_EVENT = "V6PD_ADMIN_RECURRING_EVENT";
        private const string PI_ADMIN_RECURRING_EVENT = "V6PI_ADMIN_RECURRING_EVENT";
        private const string PS_ADMIN_RECURRING_EVENT_URL = "V6PS_ADMIN_RECURRING_EVENT_URL";
        #endregion

        #region DataType Lengths
        /// <summary>
        /// Column limits enforced through StringUtil.TrimCompleteWordsToLength before values are
        /// sent: names are cut to 150 characters and short names to 15, at whole-word boundaries.
        /// </summary>
        private const int DB_LENGTH_REV_NAME_CH = 150;
        private const int DB_LENGTH_REV_SHORTNAME_CH = 15;
        private const int DB_LENGTH_REV_URLNAME_CH = 150;
        #endregion

        #region Abstract Methods Definition
        /// <summary>
        /// Saves an AdminRecurringEventEntity in the database
        /// </summary>
        /// <param name="adminObject">The AdminRecurringEventEntity to be saved</param>
        /// <param name="addedAssociations">Infomation about associations added to the AdminRecurringEventEntity</param>
        /// <param name="removedAssociations">Infomation about associations removed from the AdminRecurringEventEntity</param>
        /// <param name="isUpdate">Specifies if the save should be an update or an insert</param>
        /// <param name="user">The AdminUserListable that performs the save</param>
        protected override AdminRecurringEventEntity SaveAdminObject(AdminRecurringEventEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // The localized name always comes from the translated name, cut at whole words to fit
            // the 150-character column.
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_REV_NAME_CH);

            // For English the internal name is the same as the localized name; for any other
            // language it is rebuilt from the original name, so it does not take the translated
            // text.
            if (adminObject.Language == AdminLanguage.English)
            {
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_REV_NAME_CH);
            }

            Query query = new Query();
            // The entity id goes in under a parameter named from the entity's data type string,
            // and the output parameter with the same base name returns the saved id after the
            // procedure runs.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            query.CreateParameter("@REV_CODE", adminObject.Code);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            #region Sport Association

            // The sport association is added to this same query, and the returned sport id scopes
            // the url-fragment uniqueness checks further down.
            int sportId = QueryHelper.ManageMandatoryUniqueAssocQuery(query,
                                                           AdminDataType.Sport,
                                                           adminObject,
                                                           addedAssociations,
                                                           removedAssociations,
                                                           isUpdate);

            #endregion

            #region Discipline Association

            // Discipline is optional; the call only adds to the query, so no return value is kept.
            QueryHelper.ManageOptionalUniqueAssocQuery(query, AdminDataType.Discipline, adminObject, addedAssociations, removedAssociations);

            #endregion

            #region Generation UrlFragment
            // On insert both fragments are generated: the original one in English from the
            // original name, and the translated one in the edit language from the translated name,
            // with the original name passed as the second source each time.
            if (!isUpdate) //Insert
            {
                string originalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_REV_NAME_CH);
                string translatedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_REV_NAME_CH);

                adminObject.OriginalUrlFragment = GenerateUniqueRecurringEventUrlFragment(adminObject.NetsportId, originalName, originalName, sportId, AdminLanguage.English);
                adminObject.TranslatedUrlFragment = GenerateUniqueRecurringEventUrlFragment(adminObject.NetsportId, translatedName, originalName, sportId, adminObject.Language);
            }
            else //Update
            {
                // On update the original fragment keeps its loaded value, and the translated
                // fragment is regenerated only when WasTranslated is false. Passing the event's
                // own id lets the uniqueness loop accept a fragment the event already owns.
                if (!adminObject.WasTranslated)
                {
                    string originalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_REV_NAME_CH);
                    string translatedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_REV_NAME_CH);

                    adminObject.TranslatedUrlFragment = GenerateUniqueRecurringEventUrlFragment(adminObject.NetsportId, translatedName, originalName, sportId, adminObject.Language);
                }
                else
                {
                    // When WasTranslated is true the translated fragment is cleared, so a null
                    // reaches translatedDBValues through Query.GetSqlValue.
                    adminObject.TranslatedUrlFragment = null;
                }
            }
            #endregion

            // Both arrays share one column order: importance, picture id, name, short name, url
            // fragment. A missing picture is sent as -1. The order has to stay in step with what
            // CreateTranslationsDataTable builds from them.
            object[] originalDBValues = new object[]
            {
                adminObject.OriginalImportance,
                Query.GetSqlValue(adminObject.OriginalPicture == null ? -1 : adminObject.OriginalPicture.NetsportId),
                StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_REV_NAME_CH),
                StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportShortName, DB_LENGTH_REV_SHORTNAME_CH),
                Query.GetSqlValue(adminObject.OriginalUrlFragment)
            };

            object[] translatedDBValues = new object[]
            {
                adminObject.TranslatedImportance,
                Query.GetSqlValue(adminObject.TranslatedPicture == null ? -1 : adminObject.TranslatedPicture.NetsportId),
                StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_REV_NAME_CH),
                StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportShortName, DB_LENGTH_REV_SHORTNAME_CH),
                Query.GetSqlValue(adminObject.TranslatedUrlFragment)
            };

            // CreateTranslationsDataTable receives isUpdate, the language and data type alongside
            // both arrays, and the resulting table goes to the procedure as one table-valued
            // parameter.
            DataTable localizedFields = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, originalDBValues, translatedDBValues, DataTableHelper.TVP_INT_INT_INT_CHAR_CHAR_CHAR);
            query.CreateParameter("@TVP_LOCALIZED_NAMES", localizedFields);

            // A null or empty phase list sends no @TVP_PHASES parameter at all.
            if (adminObject.Phases != null && adminObject.Phases.Count > 0)
            {
                List<object[]> phasesData = new List<object[]>();
                foreach (AdminRecurringEventPhase phase in adminObject.Phases)
                {
                    // Each row holds order, phase type as int, starting round id and standing
                    // flag, matching TVP_INT_INT_INT_INT. Every phase needs a Round, or reading
                    // its NetsportId throws a NullReferenceException.
                    phasesData.Add(new object[]{
                        phase.Order,
                        (int) phase.Type,
                        phase.Round.NetsportId,
                        phase.IsStanding
                    });
                }
                query.CreateParameter("@TVP_PHASES", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_INT, phasesData.ToArray()));
            }

            // One procedure serves both insert and update, and the localized rows, phases and
            // associations travel as parameters in this same call.
            query.ExecuteProcedure(Database.Dranelio_MDM, PI_ADMIN_RECURRING_EVENT);

            // The int cast expects the procedure to fill the output parameter. The id read here is
            // written back onto the entity that is returned.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // The sport and discipline of a recurring event are columns saved with it; the generic associations are saved by the base class.
        }

        /// <summary>
        /// Deletes an AdminRecurringEventEntity from the database
        /// </summary>
        /// <param name="netsportId">The id of the AdminRecurringEventEntity to delete</param>
        /// <param name="user">The AdminUserListable that performs the deletion</param>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            // Only the event id and the acting user are sent; anything else the delete does is
            // left to the procedure.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.RecurringEvent), netsportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            query.ExecuteProcedure(Database.Dranelio_MDM, PD_ADMIN_RECURRING_EVENT);
        }

        /// <summary>
        /// Loads all the data of an AdminRecurringEventEntity from the database
        /// </summary>
        /// <param name="adminObject">The AdminRecurringEventEntity to be filled</param>
        protected override void FillAdminObject(AdminRecurringEventEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.RecurringEvent), adminObject.NetsportId);
            // @LAN_ID picks which translation fills the REV_ columns, while the ORIGINAL_ columns
            // carry the original-language values.
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));

            DataSet ds = query.GetDataSetFromSP(Database.Dranelio_MDM, PS_ADMIN_RECURRING_EVENT);

            #region Fill Recurring Event Data
            // When no header row comes back, the entity is left exactly as it was, including its
            // Phases.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                #region Basic Entity Data
                DataRow headerRow = ds.Tables[0].Rows[0];

                // Code and the original names are cast without a DBNull check, so these columns
                // must be non-null. The translated and optional columns below are checked and stay
                // unchanged when null.
                adminObject.Code = (int)headerRow["REV_CODE"];
                adminObject.OriginalNetsportName = (string)headerRow["ORIGINAL_REV_NAME_CH"];
                adminObject.OriginalNetsportShortName = (string)headerRow["ORIGINAL_REV_SHORTNAME_CH"];

                if (headerRow["REV_NAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportName = (string)headerRow["REV_NAME_CH"];
                }
                if (headerRow["REV_SHORTNAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportShortName = (string)headerRow["REV_SHORTNAME_CH"];
                }
                if (headerRow["REV_URLNAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedUrlFragment = (string)headerRow["REV_URLNAME_CH"];
                }
                if (headerRow["REV_IMPORTANCE_NU"] != DBNull.Value)
                {
                    adminObject.TranslatedImportance = (Importance)headerRow["REV_IMPORTANCE_NU"];
                }
                if (headerRow["ORIGINAL_REV_URLNAME_CH"] != DBNull.Value)
                {
                    adminObject.OriginalUrlFragment = (string)headerRow["ORIGINAL_REV_URLNAME_CH"];
                }
                if (headerRow["ORIGINAL_REV_IMPORTANCE_NU"] != DBNull.Value)
                {
                    adminObject.OriginalImportance = (Importance)headerRow["ORIGINAL_REV_IMPORTANCE_NU"];
                }
                if (headerRow["ORIGINAL_PIC_ID"] != DBNull.Value)
                {
                    int originalPictureId = (int)headerRow["ORIGINAL_PIC_ID"];
                    // Only positive picture ids are loaded as thumbnails. Zero or negative ids,
                    // including the -1 that SaveAdminObject sends when there is no picture, leave
                    // the picture unset.
                    if (originalPictureId > 0)
                    {
                        adminObject.OriginalPicture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(originalPictureId);
                    }
                }
                // The translated picture id sits in the column named by the Picture type string
                // rather than in a fixed column name.
                if (headerRow[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
                {
                    int translatedPictureId = (int)headerRow[QueryHelper.GetTypeString(AdminDataType.Picture)];
                    if (translatedPictureId > 0)
                    {
                        adminObject.TranslatedPicture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(translatedPictureId);
                    }
                }

                #endregion

                #region Recurring Event Stages
                // Phases are reset to an empty list whenever the header row exists, so a missing
                // or empty second table yields no phases rather than leftover ones.
                adminObject.Phases = new List<AdminRecurringEventPhase>();

                if (ds.Tables.Count > 1 && ds.Tables[1].Rows != null && ds.Tables[1].Rows.Count > 0)
                {
                    foreach (DataRow phaseRow in ds.Tables[1].Rows)
                    {
                        AdminRecurringEventPhase phase = new AdminRecurringEventPhase();
                        // The column holds a byte, which must be unboxed as byte before widening
                        // to int; unboxing it directly as int would throw InvalidCastException.
                        phase.Order = (int)(byte)phaseRow["REP_ORDER_NU"];
                        phase.Type = (PhaseType)phaseRow["REP_ID"];
                        phase.IsStanding = (bool)phaseRow["REP_STANDINGS_BL"];
                        // Each starting round is loaded in the entity's language through
                        // AdminRoundF, with one call per phase row.
                        phase.Round = AdminFactoryHelper.AdminRoundF.Get((int)phaseRow["REP_STARTING_ROI_ID"], adminObject.Language);

                        adminObject.Phases.Add(phase);
                    }
                }
                #endregion

            }
            #endregion
        }
        #endregion

        #region Abstract Property Implementation
        public override AdminDataType DataType
        {
            get
            {
                // Fixed to RecurringEvent, matching the type string used for the id parameters in
                // the delete, fill and url procedures.
                return AdminDataType.RecurringEvent;
            }
        }
        #endregion

        #region Abstract Methods Implementation
        protected override AdminRecurringEventEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            // Passes the base class's construction arguments straight to the entity constructor.
            return new AdminRecurringEventEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a unique url fragment for a recurring event query string name based on a given name for a given sport.
        /// </summary>
        /// <param name="recurringEventId">Recurring event id</param>
        /// <param name="name">The desired name</param>
        /// <param name="originalName">The original name in English</param>
        /// <param name="sportId">The sport id</param>
        /// <param name="language">The admin language</param>
        private string GenerateUniqueRecurringEventUrlFragment(int recurringEventId, string name, string originalName, int sportId, AdminLanguage language)
        {
            // The base fragment comes from AdminKeywordHelper.BuildUrlFragment over the name, with
            // the original name and language as further inputs.
            string urlFragment = AdminKeywordHelper.BuildUrlFragment(name, originalName, language);

            string candidate = urlFragment;
            int index = 1;
            int entityId = GetEntityByUrlFragment(candidate, sportId, language);

            // A fragment is free when no event uses it (-1) or the match is this event. Example:
            // base "open" is held by event 7 while this is event 3, so "open-1" is tried next. If
            // that returns -1 the result is "open-1"; otherwise "open-2" follows, and so on. Each
            // probe is one database call.
            while (entityId != recurringEventId && entityId != -1)
            {
                candidate = urlFragment + "-" + index;
                index++;

                entityId = GetEntityByUrlFragment(candidate, sportId, language);
            }

            return candidate;
        }

         /// <summary>
        /// Gets the recurring event id belonging to a given url fragment and sport id pair.
        /// </summary>
        /// <param name="recurringEventFragment">The recurring event query string name</param>
        /// <param name="sportId">The sport id</param>
        /// <param name="language">The admin language</param>
        /// <returns>The recurring event ID if found, -1 otherwise</returns>
        internal int GetEntityByUrlFragment(string recurringEventFragment, int sportId, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@REV_URLNAME_CH", recurringEventFragment);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection Rows = query.GetRowsFromSP(Database.Dranelio_MDM, PS_ADMIN_RECURRING_EVENT_URL);
            // Only the first returned row is read. No rows means the fragment is unused for that
            // sport and language, which is signalled by -1.
            if (Rows != null && Rows.Count > 0)
            {
                return (int)Rows[0][QueryHelper.GetTypeString(AdminDataType.RecurringEvent)];
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Reads the stored fragment of one event in one language through the same url procedure,
        /// keyed here by event id instead of by fragment and sport. Returns null when no row comes
        /// back.
        /// </summary>
        internal string GetEntityUrlFragment(int recurringEventId, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.RecurringEvent), recurringEventId);
            query.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection Rows = query.GetRowsFromSP(Database.Dranelio_MDM, PS_ADMIN_RECURRING_EVENT_URL);
            if (Rows != null && Rows.Count > 0)
            {
                return (string)Rows[0]["REV_URLNAME_CH"];
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
