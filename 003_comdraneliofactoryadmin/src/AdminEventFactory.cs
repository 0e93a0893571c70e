/*
 * Loads, saves and deletes sports events through stored procedures, and also builds unique URL
 * fragments, association details and lists of event ids. A save builds a single Query that carries
 * the event fields, the sport, season, gender, competition and venue links, table-valued
 * parameters for player, round and team links from PrepareAssocQuery, and a table of original and
 * translated localized values, then runs the insert procedure and reads the id back from an output
 * parameter. SaveAdminObjectAssociations sends only the player, round and team part to a separate
 * procedure. Each method creates its own Query, so no query state is shared between calls.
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
    public class AdminEventFactory : BaseAdminEntityFactory<AdminEventEntity>
    {
        /// <summary>
        /// Stored procedure names given to Query; PS_EVENT_CALENDAR is the only one carrying a
        /// schema prefix.
        /// </summary>
        private const string PS_ADMIN_EVENT = "V6PS_ADMIN_EVENT";
        private const string PD_ADMIN_EVENT = "V6PD_ADMIN_EVENT";
        private const string PI_ADMIN_EVENT = "V6PI_ADMIN_EVENT";
        private const string PS_ADMIN_EVENT_URL = "V6PS_ADMIN_EVENT_URL";
        private const string PS_ADMIN_EVENT_PLAYER_ASSOC = "V6PS_ADMIN_EVENT_PLAYER_ASSOC";
        private const string PS_ADMIN_EVENT_TEAM_ASSOC = "V6PS_ADMIN_EVENT_TEAM_ASSOC";
        private const string PS_ADMIN_EVENT_ROUND_ASSOC = "V6PS_ADMIN_EVENT_ROUND_ASSOC";
        private const string PI_ADMIN_EVENT_ASSOC = "V6PI_ADMIN_EVENT_ASSOC";
        private const string PS_ADMIN_EVENT_LIVEBOX = "V6PS_ADMIN_EVENT_LIVEBOX";
        private const string PU_ADMIN_EVENT_LIVEBOX = "V6PU_ADMIN_EVENT_LIVEBOX";
        private const string PS_EVENT_LATEST_BY_RECURRING_EVENT = "V6PS_EVENT_LATEST_BY_RECURRING_EVENT";
        private const string PS_EVENT_CALENDAR = "dbo.V6PS_CALENDAR_EVENTS";

        /// <summary>
        /// Maximum lengths that names, URL fragments, descriptions and keywords are cut to by
        /// TrimCompleteWordsToLength before being sent; the entity name limit used for
        /// InternalName, DB_LENGTH_ENTITY_NAME, is not declared in this class.
        /// </summary>
        private const int DB_LENGTH_SPE_NAME_CH = 50;
        private const int DB_LENGTH_SPE_URLNAME_CH = 255;
        private const int DB_LENGTH_DESCRIPTION_CH = 255;
        private const int DB_LENGTH_KEYWORDS_CH = 255;       

        #region "Save/Update/Delete"

        /// <summary>
        /// Inserts or updates an event in one procedure call; the same instance is returned with
        /// its NetsportId set from the procedure's output parameter, so on insert the caller gets
        /// the new id on the object it passed in.
        /// </summary>
        protected override AdminEventEntity SaveAdminObject(AdminEventEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            ((AdminEntityLocalized)adminObject).LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);
            // English events use the trimmed translated name as InternalName; for other languages
            // the trimmed original name is used, so InternalName follows the original language
            // whenever the two differ.
            if (((AdminEntityLocalized)adminObject).Language == AdminLanguage.English)
            {
                adminObject.InternalName = ((AdminEntityLocalized)adminObject).LocalizedName;
            }
            else
            {
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);
            }

            // The input and output parameter names are both built from the data type string, so
            // the output is read back under "@OUTPUT_" plus that same string after execution.
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(((AdminEntityReference)adminObject).DataType), Query.GetSqlValue(((AdminEntityReference)adminObject).NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(((AdminEntityReference)adminObject).DataType), DbType.Int32);

            // Each call adds the parameter for one mandatory single link; only the sport and
            // season ids are kept because URL fragments are checked for uniqueness within a season
            // and sport, while the gender, competition and venue results are not needed here.
            int newSportId = QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Sport, adminObject, addedAssociations, removedAssociations, isUpdate);
            int newSeasonId = QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Season, adminObject, addedAssociations, removedAssociations, isUpdate);
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Gender, adminObject, addedAssociations, removedAssociations, isUpdate);
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Competition, adminObject, addedAssociations, removedAssociations, isUpdate);
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Venue, adminObject, addedAssociations, removedAssociations, isUpdate);
            // Player, round and team links are packed into the same query, so the insert procedure
            // receives them in one call with the event fields.
            PrepareAssocQuery(query, addedAssociations, removedAssociations, isUpdate, ((AdminEntityReference)adminObject).NetsportId, ((AdminEntityLocalized)adminObject).Language);            

            // Dates go through GetSqlValue with an explicit DbType.DateTime.
            query.CreateParameter("@SPE_STARTDATE_DT", Query.GetSqlValue(adminObject.StartDate), DbType.DateTime);
            query.CreateParameter("@SPE_ENDDATE_DT", Query.GetSqlValue(adminObject.EndDate), DbType.DateTime);
            query.CreateParameter("@SPE_AUTOLINK_BL", adminObject.IsAutoLink);

            // On insert both fragments are generated: the original one in English from the
            // original name alone, and the translated one from the translated name with the
            // original name as second input. The id passed is whatever NetsportId holds before the
            // insert, and a lookup hit on that id counts as free.
            if (!isUpdate)
            {
                string originalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_SPE_URLNAME_CH);
                string translatedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_SPE_URLNAME_CH); 
                
                adminObject.OriginalUrlFragment = GenerateUniqueEventUrlFragment(
                        adminObject.NetsportId,
                        originalName, originalName, newSeasonId, newSportId,
                        AdminLanguage.English);

                adminObject.TranslatedUrlFragment = GenerateUniqueEventUrlFragment(
                            adminObject.NetsportId,
                            translatedName, originalName, newSeasonId, newSportId,
                            adminObject.Language);
            }
            else
            {
                // update URL
                if (!adminObject.WasTranslated)
                {
                    // On update only the translated fragment may change, and only while the event
                    // has not been translated yet; otherwise TranslatedUrlFragment is set to null
                    // before it is packed into translatedValues, and OriginalUrlFragment keeps the
                    // value loaded by FillAdminObject.
                    string originalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_SPE_URLNAME_CH);
                    string translatedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_SPE_URLNAME_CH);  
                    
                    adminObject.TranslatedUrlFragment = GenerateUniqueEventUrlFragment(
                                                            adminObject.NetsportId,
                                                            translatedName, originalName, newSeasonId,
                                                            newSportId, adminObject.Language);
                }
                else
                {
                    // if event was already translated we dont regenerate URL
                    adminObject.TranslatedUrlFragment = null;
                }
            }

            // The position of each value matters: promoted flag, comments flag, picture id (-1
            // when there is no picture), name trimmed to 50, URL fragment, description and
            // keywords trimmed to 255. translatedValues must keep the same order.
            object[] originalValues = new object[]
            {
                 adminObject.OriginalIsPromoted,
                 adminObject.OriginalAreCommentsDeactivated,
                 Query.GetSqlValue((adminObject.OriginalPicture == null ? -1 : ((AdminEntityReference)adminObject.OriginalPicture).NetsportId)),
                 StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_SPE_NAME_CH),
                 Query.GetSqlValue(adminObject.OriginalUrlFragment),
                 StringUtil.TrimCompleteWordsToLength(adminObject.OriginalMetaDescription, DB_LENGTH_DESCRIPTION_CH),
                 StringUtil.TrimCompleteWordsToLength(adminObject.OriginalMetaKeywords, DB_LENGTH_KEYWORDS_CH)
            };

            // Same layout as originalValues, filled from the translated side of the entity.
            object[] translatedValues = new object[]
            {
                 adminObject.TranslatedIsPromoted,
                 adminObject.TranslatedAreCommentsDeactivated,
                 Query.GetSqlValue((adminObject.TranslatedPicture == null ? -1 : ((AdminEntityReference)adminObject.TranslatedPicture).NetsportId)),
                 StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_SPE_NAME_CH),
                 Query.GetSqlValue(adminObject.TranslatedUrlFragment),
                 StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedMetaDescription, DB_LENGTH_DESCRIPTION_CH),
                 StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedMetaKeywords, DB_LENGTH_KEYWORDS_CH)
            };
            
            // Both value arrays are combined with the update flag, language and data type into one
            // table shaped by the TVP_INT_INT_INT_INT_CHAR_CHAR_CHAR_CHAR layout.
            DataTable localizedValuesDataTable = AdminDataTableHelper.CreateTranslationsDataTable(
                                            isUpdate,
                                            ((AdminEntityLocalized)adminObject).Language,
                                            ((AdminEntityReference)adminObject).DataType,
                                            originalValues,
                                            translatedValues,
                                            DataTableHelper.TVP_INT_INT_INT_INT_CHAR_CHAR_CHAR_CHAR);
            query.CreateParameter("@TVP_LOCALIZED_NAMES", localizedValuesDataTable);


            // After execution the output parameter is cast straight to int, so the procedure has
            // to set it for the id assignment to succeed.
            query.ExecuteProcedure(Database.DranelioLivesport, PI_ADMIN_EVENT);
            ((AdminEntityReference)adminObject).NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(((AdminEntityReference)adminObject).DataType)].Value;
                        
            return adminObject;
        }

        /// <summary>
        /// Saves only player, round and team links for an existing event. Both ref lists are
        /// replaced with new lists narrowed to those three types, so the caller's lists lose every
        /// other link type, and the same association packing as SaveAdminObject is used with the
        /// update flag forced to true.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), netsportId);

            var associationTypes = new AdminDataType[] { AdminDataType.Player, AdminDataType.Round, AdminDataType.Team };
            addedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(addedAssociations, associationTypes));
            removedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(removedAssociations, associationTypes));

            PrepareAssocQuery(query, addedAssociations, removedAssociations, true, netsportId, language);
            query.ExecuteProcedure(Database.DranelioLivesport, PI_ADMIN_EVENT_ASSOC);

            // Runs after the procedure and works on the narrowed lists through ref, so whatever it
            // changes is what the caller sees afterwards.
            AssociationHelper.FilterAssociations(ref addedAssociations, ref removedAssociations);
        }

        /// <summary>
        /// Deletes by event id alone; a single parameter named from the Event type string is passed
        /// to the delete procedure.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), netsportId);
            query.ExecuteProcedure(Database.DranelioLivesport, PD_ADMIN_EVENT);
        }

        #endregion

        #region "Overridables"

        /// <summary>
        /// Reads the first row for the event id and language. Columns prefixed ORIGINAL_ fill the
        /// original side and plain columns fill the side for the requested LAN_ID. With no row the
        /// entity is left unchanged. Columns without a DBNull check are cast directly and must not
        /// be null.
        /// </summary>
        protected override void FillAdminObject(AdminEventEntity adminObject)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), ((AdminEntityReference)adminObject).NetsportId);
            // The language enum is sent as its int value.
            query.CreateParameter("@LAN_ID", Query.GetSqlValue((int)((AdminEntityLocalized)adminObject).Language));

            DataRowCollection dt = query.GetRowsFromSP(Database.DranelioLivesport, PS_ADMIN_EVENT);
            if (dt != null && dt.Count > 0)
            {
                // Only the first row is read; any further rows are ignored.
                DataRow row = dt[0];

                if (row["SPE_STARTDATE_DT"] != DBNull.Value)
                {
                    adminObject.StartDate = (DateTime)row["SPE_STARTDATE_DT"];
                }
                if (row["SPE_ENDDATE_DT"] != DBNull.Value)
                {
                    adminObject.EndDate = (DateTime)row["SPE_ENDDATE_DT"];
                }
                // The autolink flag and the original name are cast without a DBNull check, so a
                // null in either column throws InvalidCastException.
                adminObject.IsAutoLink = (bool)row["SPE_AUTOLINK_BL"];
                                
                adminObject.OriginalNetsportName = (string)row["ORIGINAL_SPE_NAME_CH"];

                
                if (row["SPE_NAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportName = (string)row["SPE_NAME_CH"];
                }
                if (row["ORIGINAL_DESCRIPTION_CH"] != DBNull.Value)
                {
                    adminObject.OriginalMetaDescription = (string)row["ORIGINAL_DESCRIPTION_CH"];    
                }
                if (row["DESCRIPTION_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedMetaDescription = (string)row["DESCRIPTION_CH"];
                }

                if (row["ORIGINAL_KEYWORDS_CH"] != DBNull.Value)
                {
                    adminObject.OriginalMetaKeywords = (string)row["ORIGINAL_KEYWORDS_CH"];
                }
                if (row["KEYWORDS_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedMetaKeywords = (string)row["KEYWORDS_CH"];
                }

                if (row["ORIGINAL_SPE_URLNAME_CH"] != DBNull.Value)
                {
                    adminObject.OriginalUrlFragment = (string)row["ORIGINAL_SPE_URLNAME_CH"];
                }
                if (row["SPE_URLNAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedUrlFragment = (string)row["SPE_URLNAME_CH"];
                }

                // A picture is only loaded for a non-null id above zero, so the -1 that
                // SaveAdminObject writes for a missing picture reads back as no picture.
                if (row["ORIGINAL_PIC_ID"] != DBNull.Value)
                {
                    int id = (int)row["ORIGINAL_PIC_ID"];
                    if (id > 0)
                    {
                        adminObject.OriginalPicture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(id);
                    }
                }
                // The translated picture id column is named by the Picture type string rather than
                // an ORIGINAL_ style name.
                if (row[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
                {
                    int id = (int)row[QueryHelper.GetTypeString(AdminDataType.Picture)];
                    if (id > 0)
                    {
                        adminObject.TranslatedPicture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(id);
                    }
                }

                // Both promote flags are cast without a DBNull check and must be present in the
                // row.
                adminObject.OriginalIsPromoted = (bool)row["ORIGINAL_SPE_PROMOTE_BL"];
                adminObject.TranslatedIsPromoted = (bool)row["SPE_PROMOTE_BL"];

                if (row["ORIGINAL_SPE_COMMENTDEACTIVATED_BL"] != DBNull.Value)
                {
                    adminObject.OriginalAreCommentsDeactivated = (bool)row["ORIGINAL_SPE_COMMENTDEACTIVATED_BL"];
                }
                if (row["SPE_COMMENTDEACTIVATED_BL"] != DBNull.Value)
                {
                    adminObject.TranslatedAreCommentsDeactivated = (bool)row["SPE_COMMENTDEACTIVATED_BL"];
                }
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Event; }
        }

        /// <summary>
        /// Builds an empty entity for the given language, modification info, provider and
        /// translation flag.
        /// </summary>
        protected override AdminEventEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, Boolean wasTranslated)
        {
            return new AdminEventEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        #endregion

        #region "View Helpers"

        /// <summary>
        /// Returns the first fragment that is free or already belongs to eventId within the season,
        /// sport and language. Example: if "cup-final" is held by event 42 while eventId is 7,
        /// "cup-final-1" is tried, then "cup-final-2", and so on until a lookup returns -1 or 7.
        /// The loop has no upper bound and ends only on such a result.
        /// </summary>
        private string GenerateUniqueEventUrlFragment(int eventId,
                                                      string name,
                                                      string originalName, 
                                                      int seasonId, 
                                                      int sportId,
                                                      AdminLanguage language)
        {
            string urlFragment = AdminKeywordHelper.BuildUrlFragment(name, originalName, language);
            string fragmentToTest = urlFragment;
            // The bare fragment is tested first, so the first suffix tried is "-1".
            int i = 1;
            int foundId = GetEntityByUrlFragment(fragmentToTest, seasonId, sportId, language);

            while (foundId != eventId && foundId != -1)
            {
                fragmentToTest = urlFragment + "-" + i;
                i++;
                foundId = GetEntityByUrlFragment(fragmentToTest, seasonId, sportId, language);
            }

            return fragmentToTest;
        }

        /// <summary>
        /// Returns the event id from the first row matching the fragment in the given season, sport
        /// and language, or -1 when nothing matches; GenerateUniqueEventUrlFragment relies on -1
        /// meaning the fragment is free.
        /// </summary>
        internal int GetEntityByUrlFragment(string eventFragment, int seasonId, int sportId, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@SPE_URLNAME_CH", eventFragment);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Season), seasonId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@LAN_ID", (int)language);
            DataRowCollection dt = query.GetRowsFromSP(Database.DranelioLivesport, PS_ADMIN_EVENT_URL);
            if (dt != null && dt.Count > 0)
            {
                return (int)dt[0][QueryHelper.GetTypeString(AdminDataType.Event)];
            }
            return -1;
        }

        /// <summary>
        /// Uses the same procedure as GetEntityByUrlFragment, but looks up by event id and language
        /// only. seasonId is written through ref only when a row is found; with no row it stays
        /// unchanged and null is returned.
        /// </summary>
        internal string GetEntityUrlFragment(int eventId, ref int seasonId, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), eventId);
            query.CreateParameter("@LAN_ID", (int)language);
            DataRowCollection dt = query.GetRowsFromSP(Database.DranelioLivesport, PS_ADMIN_EVENT_URL);
            if (dt != null && dt.Count > 0)
            {
                seasonId = (int)dt[0][QueryHelper.GetTypeString(AdminDataType.Season)];
                return (string)dt[0]["SPE_URLNAME_CH"];
            }
            return null;
        }


        #endregion

        #region "View Helper for Associations"       

        /// <summary>
        /// Builds typed link details for players, rounds and teams from one procedure each; any
        /// other type is handled by the base class. When no row is found the link object is still
        /// returned, with its defaults.
        /// </summary>
        protected override IBaseAdminAssociationInfo BuildComplexAdminAssociationInfo(int entityNetsportId, AdminEntityLocalized linkedEntity, AdminDataProvider dataProvider)
        {
            Query query;
            DataRowCollection rows;

            switch (linkedEntity.DataType)
            {
                case AdminDataType.Player:
                    query = new Query();
                    query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), entityNetsportId);
                    query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), linkedEntity.NetsportId);
                    rows = query.GetRowsFromSP(Database.DranelioLivesport, PS_ADMIN_EVENT_PLAYER_ASSOC);

                    EventPlayerAssociationInfo player = new EventPlayerAssociationInfo(linkedEntity, dataProvider);
                    if (rows != null && rows.Count > 0)
                    {
                        // A player's number comes from the first row only, as a string.
                        player.Number = (string)rows[0]["EPN_NUMBER_NU"];
                    }
                    return player;

                case AdminDataType.Round:
                    query = new Query();
                    query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), entityNetsportId);
                    query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Round), linkedEntity.NetsportId);
                    rows = query.GetRowsFromSP(Database.DranelioLivesport, PS_ADMIN_EVENT_ROUND_ASSOC);

                    EventRoundAssociationInfo round = new EventRoundAssociationInfo(linkedEntity, dataProvider);
                    if (rows != null && rows.Count > 0)
                    {
                        // The order column is read as decimal and truncated to int, so 3.0 becomes
                        // 3. Both date columns are cast without DBNull checks.
                        round.Order = (int)((decimal)rows[0]["ERL_ORDER_SEQ"]);
                        round.StartDate = (DateTime)rows[0]["ERL_STARTDATE_DT"];
                        round.EndDate = (DateTime)rows[0]["ERL_ENDDATE_DT"];
                    }
                    return round;

                case AdminDataType.Team:
                    query = new Query();
                    query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), entityNetsportId);
                    query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), linkedEntity.NetsportId);
                    rows = query.GetRowsFromSP(Database.DranelioLivesport, PS_ADMIN_EVENT_TEAM_ASSOC);

                    EventTeamAssociationInfo team = new EventTeamAssociationInfo(linkedEntity, dataProvider);
                    if (rows != null && rows.Count > 0)
                    {
                        // A team can come back as several rows, one per round and group pair, and
                        // each row becomes one details entry. A null round or group column leaves
                        // that property null, which matches PrepareAssocQuery writing -1 for a
                        // missing round or group.
                        foreach (DataRow row in rows)
                        {
                            EventTeamAssociationDetails details = new EventTeamAssociationDetails();
                            
                            if (row[QueryHelper.GetTypeString(AdminDataType.Round)] != DBNull.Value)
                            {
                                details.Round = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(
                                                                AdminDataType.Round,
                                                                (int)row[QueryHelper.GetTypeString(AdminDataType.Round)],
                                                                linkedEntity.Language);
                            }

                            if (row[QueryHelper.GetTypeString(AdminDataType.Group)] != DBNull.Value)
                            {
                                details.Group = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(
                                                                AdminDataType.Group,
                                                                (int)row[QueryHelper.GetTypeString(AdminDataType.Group)],
                                                                linkedEntity.Language);
                            }

                            team.Details.Add(details);
                        }
                    }
                    return team;

                default:
                    return base.BuildComplexAdminAssociationInfo(entityNetsportId, linkedEntity, dataProvider);

            }
        }

        #endregion

        #region Event with matches

        /// <summary>
        /// Walks event ids in the order the procedure returns them and keeps those from the first
        /// count seasons. Only a qualifying event (started, or any event when startedEventsOnly is
        /// false) can move to a new season, and later events are added while their season matches
        /// the current one. Example with count 1: A (season 5, started), B (season 5), C (season 4,
        /// started) gives A, B, then C opens a second season, so [A, B] is returned. A count of 0
        /// returns an empty list at the first qualifying event.
        /// </summary>
        public List<int> FindMostRecentEventWithMatches(AdminLanguage language, int recurringEventId, int count, bool startedEventsOnly)
        {
            List<int> events = FindLastestEventsWithMatches(recurringEventId, language);

            List<int> result = new List<int>();

            if (events != null)
            {
                int currentId = -1;
                int i = 0;
                foreach (int id in events)
                {
                    // Each id loads a full entity, so one lookup is made per returned event.
                    AdminEventEntity e = AdminFactoryHelper.AdminEventF.Get(id, language);
                    // First throws InvalidOperationException if an event has no Season link, so
                    // every returned event must have one.
                    IBaseAdminAssociationInfo seasonInfo = e.Associations.First(a => a.Entity.DataType == AdminDataType.Season);

                    // The start date is compared with local time from DateTime.Now.
                    if(e.StartDate < DateTime.Now || !startedEventsOnly)
                    {
                        if(currentId != seasonInfo.Entity.NetsportId)
                        {
                            currentId = seasonInfo.Entity.NetsportId;
                            i++;
                            if(i > count)
                            {
                                return result;
                            }
                        }
                    }

                    // Events before the first qualifying one are skipped, because currentId is
                    // still -1 and their season id does not match it.
                    if (seasonInfo.Entity.NetsportId == currentId)
                    {                        
                        result.Add(e.NetsportId);
                    }                     
                }
            }                       

            return result;
        }

        /// <summary>
        /// Returns SPE_ID values in the procedure's row order; the result is an empty list rather
        /// than null when no rows come back.
        /// </summary>
        private List<int> FindLastestEventsWithMatches(int recurringEventId, AdminLanguage language)
        {
            List<int> ids = new List<int>();

            Query query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            query.CreateParameter("@REV_ID", recurringEventId);

            DataRowCollection dt = query.GetRowsFromSP(Database.DranelioLivesport, PS_EVENT_LATEST_BY_RECURRING_EVENT);

            if (dt != null && dt.Count > 0)
            {
                foreach (DataRow r in dt)
                {
                    ids.Add((int)r["SPE_ID"]);
                }
            }

            return ids;
        }

        /// <summary>
        /// Returns EventID values for the given season, sport, competition and gender, in the
        /// procedure's row order, and an empty list when there are no rows. The parameters are
        /// bound by name, so their order here does not need to match the method signature.
        /// </summary>
        public List<int> FindEventsForCalendar(AdminLanguage language, int sportId, int competitionId, int seasonId, int genderId)
        {
            List<int> ids = new List<int>();

            Query query = new Query();

            query.CreateParameter("@SeasonID", Query.GetSqlValue(seasonId));
            query.CreateParameter("@SportID", Query.GetSqlValue(sportId));
            query.CreateParameter("@CompID", Query.GetSqlValue(competitionId));
            query.CreateParameter("@GenderId", Query.GetSqlValue(genderId));
            // A fixed set of status ids is passed as a single-column int table; which events the
            // calendar lists depends on this array.
            query.CreateParameter("@STATUS_IDS", Query.CreateParameterDatatable<int>(DataTableHelper.TVP_INT, new int[] { 0, 1, 11, 12, 13, 15, 20 }));

            DataRowCollection dt = query.GetRowsFromSP(Database.DranelioLivesport, PS_EVENT_CALENDAR);

            if (dt != null && dt.Count > 0)
            {
                for (int i = 0; i < dt.Count; i++)
                {
                    ids.Add((int)dt[i]["EventID"]);
                }
            }

            return ids;
        }

        #endregion

        #region "LiveBox"
        
        /// <summary>
        /// Builds a livebox item from one row. The modifying user and the season are each resolved
        /// with a separate factory lookup per row. LiveboxOrder is only set when SPE_ORDER_NU is
        /// not null, and the other columns are cast directly.
        /// </summary>
        private static AdminEventLivebox BuildAdminEventLiveboxFromDataRow(AdminLanguage language, DataRow row)
        {
            AdminUserDate modificationInfo = new AdminUserDate(
                                            AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)row["LAST_MODIFIED_USL_ID"]),
                                            (DateTime)row["LAST_MODIFIED_DATE"]);

            AdminEventLivebox livebox = new AdminEventLivebox(language, modificationInfo);
            livebox.LocalizedName = (string)row["ELN_LOCALIZED_NAME"];
            livebox.NetsportId = (int)row["NETSPORT_ID"];
            if (row["SPE_ORDER_NU"] != DBNull.Value)
            {
                livebox.LiveboxOrder = (int)row["SPE_ORDER_NU"];
            }

            livebox.Season = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(
                                        AdminDataType.Season, (int)row[QueryHelper.GetTypeString(AdminDataType.Season)], language);

            
            return livebox;
        }

        #endregion

        #region "Association helper"

        /// <summary>
        /// Splits added and removed links by type through GetAssociations and
        /// EntityAuthorizedAssociations, and turns each non-empty group into one table-valued
        /// parameter. A group that is null or empty adds no parameter at all. Removed links send
        /// only the id; added players send id and number, added rounds send id, order, start and
        /// end, and added teams send team, round and group ids.
        /// </summary>
        static private void PrepareAssocQuery(Query query, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, int netsportId, AdminLanguage language)
        {
            IEnumerable<EventPlayerAssociationInfo> addedPlayers = AssociationHelper.GetAssociations<EventPlayerAssociationInfo>(addedAssociations, AdminEventEntity.EntityAuthorizedAssociations, AdminDataType.Player);
            IEnumerable<EventPlayerAssociationInfo> removedPlayers = AssociationHelper.GetAssociations<EventPlayerAssociationInfo>(removedAssociations, AdminEventEntity.EntityAuthorizedAssociations, AdminDataType.Player);
            
            IEnumerable<EventRoundAssociationInfo> addedRounds = AssociationHelper.GetAssociations<EventRoundAssociationInfo>(addedAssociations, AdminEventEntity.EntityAuthorizedAssociations, AdminDataType.Round);
            IEnumerable<EventRoundAssociationInfo> removedRounds = AssociationHelper.GetAssociations<EventRoundAssociationInfo>(removedAssociations, AdminEventEntity.EntityAuthorizedAssociations, AdminDataType.Round);

            IEnumerable<EventTeamAssociationInfo> addedTeams = AssociationHelper.GetAssociations<EventTeamAssociationInfo>(addedAssociations, AdminEventEntity.EntityAuthorizedAssociations, AdminDataType.Team);
            IEnumerable<EventTeamAssociationInfo> removedTeams = AssociationHelper.GetAssociations<EventTeamAssociationInfo>(removedAssociations, AdminEventEntity.EntityAuthorizedAssociations, AdminDataType.Team);

            List<object[]> valuesToAdd;

            // Each removed player becomes a one-column row holding its id, as the TVP_INT layout
            // expects.
            if (removedPlayers != null && removedPlayers.Count() > 0)
            {
                valuesToAdd = new List<object[]>(removedPlayers.Count());
                for (int i = 0; i < removedPlayers.Count(); i++)
                {
                    valuesToAdd.Add(new object[] { removedPlayers.ElementAt(i).Entity.NetsportId });
                }

                DataTable tvp_player_removed = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, valuesToAdd.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED_PLAYER", tvp_player_removed);
            }

            if (addedPlayers != null && addedPlayers.Count() > 0)
            {
                valuesToAdd = new List<object[]>(addedPlayers.Count());
                for (int i = 0; i < addedPlayers.Count(); i++)
                {
                    // The id and number order must match the TVP_INT_CHAR layout.
                    valuesToAdd.Add(new object[] { addedPlayers.ElementAt(i).Entity.NetsportId, addedPlayers.ElementAt(i).Number });
                }

                DataTable tvp_player_add = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_CHAR, valuesToAdd.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED_PLAYER", tvp_player_add);
            }

            if (removedRounds != null && removedRounds.Count() > 0)
            {
                valuesToAdd = new List<object[]>(removedRounds.Count());
                for (int i = 0; i < removedRounds.Count(); i++)
                {
                    valuesToAdd.Add(new object[] { removedRounds.ElementAt(i).Entity.NetsportId });
                }

                DataTable tvp_round_removed = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, valuesToAdd.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED_ROUND", tvp_round_removed);
            }

            if (addedRounds != null && addedRounds.Count() > 0)
            {
                valuesToAdd = new List<object[]>(addedRounds.Count());
                for (int i = 0; i < addedRounds.Count(); i++)
                {
                    // Column order is id, order, start date, end date to match
                    // TVP_INT_INT_DATETIME_DATETIME.
                    valuesToAdd.Add(new object[] { addedRounds.ElementAt(i).Entity.NetsportId, addedRounds.ElementAt(i).Order, addedRounds.ElementAt(i).StartDate, addedRounds.ElementAt(i).EndDate });
                }

                DataTable tvp_round_add = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_DATETIME_DATETIME, valuesToAdd.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED_ROUND", tvp_round_add);
            }

            if (removedTeams != null && removedTeams.Count() > 0)
            {
                valuesToAdd = new List<object[]>(removedTeams.Count());
                for (int i = 0; i < removedTeams.Count(); i++)
                {
                    // Removed teams send only the team id, so every round and group row of that
                    // team is covered by one entry.
                    valuesToAdd.Add(new object[] { removedTeams.ElementAt(i).Entity.NetsportId });
                }

                DataTable tvp_team_removed = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, valuesToAdd.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED_TEAM", tvp_team_removed);
            }

            if (addedTeams != null && addedTeams.Count() > 0)
            {
                valuesToAdd = new List<object[]>(addedTeams.Count());
                for (int i = 0; i < addedTeams.Count(); i++)
                {
                    EventTeamAssociationInfo team = addedTeams.ElementAt(i);

                    // A team with no details gets an empty details entry added to the caller's
                    // object, so it still produces one row of team id, -1, -1.
                    if (team.Details.Count == 0)
                    {
                        team.Details.Add(new EventTeamAssociationDetails());
                    }

                    // Each details entry becomes its own row; for example team 12 with round 3 and
                    // no group gives {12, 3, -1}.
                    foreach (var details in team.Details)
                    {
                        valuesToAdd.Add(new object[] 
                        {   team.Entity.NetsportId,
                            Query.GetSqlValue(details.Round == null ? -1 : details.Round.NetsportId),
                            Query.GetSqlValue(details.Group == null ? -1 : details.Group.NetsportId)
                        });
                    }
                }

                // Rows follow the TVP_INT_INT_INT layout: team, round and group ids.
                DataTable tvp_team_add = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT, valuesToAdd.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED_TEAM", tvp_team_add);
            }          
        }

        #endregion
    }
}
