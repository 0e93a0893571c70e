/*
 * Reads and writes match records for the admin tools through stored procedures on
 * Database.SportsDAPI. Most methods build a fresh Query, add named or table-valued parameters, and
 * then either run a procedure or turn the returned DataRows into admin objects. Saving a match
 * goes through SaveAdminObject, which also sends team and player link changes via
 * PrepareAssocQuery; SaveAdminObjectAssociations sends only player and team links for a match that
 * already has an id. Reading results first finds the sport through the match's event and then
 * picks a parser for that sport, which splits delimited score strings into per-set, tie-break,
 * submatch and extra-column values. The class keeps no state of its own beyond the procedure-name
 * constants, so calls do not depend on each other except through the database.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.enums;
using com.dranelio.toolkit;

#endregion
namespace com.dranelio.factory.admin
{
    /// <summary>
    /// The protected overrides supply the match-specific steps of BaseAdminEntityFactory, and the
    /// public methods add result, action, submatch, livebox, period and autolink handling for
    /// matches.
    /// </summary>
    public class AdminMatchFactory : BaseAdminEntityFactory<AdminMatchEntity>
    {
        #region Constant members

        /// <summary>
        /// Procedure names used by this factory. Constants starting with PS_ are passed to
        /// GetRowsFromSP and read rows back; those starting with PD_, PI_ or PU_ are passed to
        /// ExecuteProcedure and return nothing except output parameters.
        /// </summary>
        private const string PS_ADMIN_MATCH = "V6PS_ADMIN_MATCH";
        private const string PD_ADMIN_MATCH = "V6PD_ADMIN_MATCH";
        private const string PI_ADMIN_MATCH = "V6PI_ADMIN_MATCH";

        /// <summary>
        /// Both constants are used as a pair: GetMatchResultProperties reads status fields through
        /// the first one and SaveMatchResultProperties writes them through the second.
        /// </summary>
        private const string PS_ADMIN_MATCH_RESULT_PROPERTIES = "V6PS_ADMIN_MATCH_RESULT_PROPERTIES";
        private const string PI_ADMIN_MATCH_RESULT_PROPERTIES = "V6PI_ADMIN_MATCH_RESULT_PROPERTIES";

        private const string PS_ADMIN_MATCH_RESULT = "V6PS_ADMIN_MATCH_RESULT";
        private const string PI_ADMIN_MATCH_RESULT = "V6PI_ADMIN_MATCH_RESULT";

        private const string PD_ADMIN_MATCH_RESULT_ROW = "V6PD_ADMIN_MATCH_RESULT_ROW";

        /// <summary>
        /// PS_ADMIN_MATCH_ACTION serves both the list lookup by match and the single lookup by
        /// action id, depending on which parameters are sent.
        /// </summary>
        private const string PS_ADMIN_MATCH_ACTION = "V6PS_ADMIN_MATCH_ACTION";
        private const string PD_ADMIN_MATCH_ACTION = "V6PD_ADMIN_MATCH_ACTION";
        private const string PI_ADMIN_MATCH_ACTION = "V6PI_ADMIN_MATCH_ACTION";
        private const string PD_ADMIN_MATCH_ACTION_POSITION = "V6PD_ADMIN_MATCH_ACTION_POSITION";

        private const string PD_ADMIN_GROUP_TIME_GAP = "V6PD_ADMIN_GROUP_TIME_GAP";
        private const string PI_ADMIN_GROUP_TIME_GAP = "V6PI_ADMIN_GROUP_TIME_GAP";

        /// <summary>
        /// The two association reads return the extra columns of a match-team or match-player link,
        /// and the single PI_ADMIN_MATCH_ASSOC procedure writes both kinds of link.
        /// </summary>
        private const string PS_ADMIN_MATCH_TEAM_ASSOC = "V6PS_ADMIN_MATCH_TEAM_ASSOC";
        private const string PS_ADMIN_MATCH_PLAYER_ASSOC = "V6PS_ADMIN_MATCH_PLAYER_ASSOC";
        private const string PI_ADMIN_MATCH_ASSOC = "V6PI_ADMIN_MATCH_ASSOC";

        private const string PU_ADMIN_MATCH_CLEAN_LINEUP = "V6PU_ADMIN_MATCH_CLEAN_LINEUP";

        /// <summary>
        /// The livebox read procedure serves both GetLiveboxMatch, which sends a match id, and
        /// GetLiveboxMatches, which sends an optional date.
        /// </summary>
        private const string PS_ADMIN_MATCH_LIVEBOX = "V6PS_ADMIN_MATCH_LIVEBOX";
        private const string PU_ADMIN_MATCH_LIVEBOX = "V6PU_ADMIN_MATCH_LIVEBOX";

        private const string PS_ADMIN_SUBMATCH_CONTAINER_MATCH_ID = "V6PS_ADMIN_SUBMATCH_CONTAINER_MATCH_ID";
        private const string PS_ADMIN_SUBMATCH_ID = "V6PS_ADMIN_SUBMATCH_ID";

        private const string PD_ADMIN_SUBMATCH = "V6PD_ADMIN_SUBMATCH";
        private const string PI_ADMIN_SUBMATCH = "V6PI_ADMIN_SUBMATCH";

        private const string PS_ADMIN_SUBMATCH_RESULT = "V6PS_ADMIN_SUBMATCH_RESULT";

        private const string PS_ADMIN_MATCH_FIND = "V6PS_ADMIN_MATCH_FIND";

        private const string PI_ADMIN_MATCH_PERIOD_TIME = "V6PI_ADMIN_MATCH_PERIOD_TIME";
        private const string PD_ADMIN_MATCH_PERIOD_TIME = "V6PD_ADMIN_MATCH_PERIOD_TIME";
        private const string PI_ADMIN_MATCH_PICTURE = "V6PI_ADMIN_MATCH_PICTURE";

        private const string PS_ADMIN_MATCH_PARTICIPANTS = "V6PS_ADMIN_MATCH_PARTICIPANTS";

        private const string PS_ADMIN_MATCH_WITHOUT_EVENT = "V6PS_ADMIN_MATCH_WITHOUT_EVENT";

        #endregion

        #region BaseAdminEntityFactory<AdminMatchEntity> Members

        /// <summary>
        /// Saves the match itself and returns the same object with NetsportId set from the
        /// procedure's output parameter. The Query carries the match id, the user id, the unique
        /// links to event, round, discipline, gender, group and venue, the team and player link
        /// tables, the scalar match fields and a translations table, all sent in one call.
        /// </summary>
        protected override AdminMatchEntity SaveAdminObject(AdminMatchEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // LocalizedName is rebuilt from TranslatedNetsportName on every save, cut on whole
            // words to DB_LENGTH_ENTITY_NAME, so a value set directly on LocalizedName beforehand
            // is overwritten.
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);
            // For English the internal name reuses the localized name just computed; for any other
            // language it is built from OriginalNetsportName with the same word-boundary trim.
            if (adminObject.Language == AdminLanguage.English)
            {
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);
            }

            var query = new Query();
            // The input and output parameters share the type string derived from the entity's
            // DataType, with OUTPUT_ added to the output name; the output is read back after the
            // procedure runs.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            // Event and Round are managed as mandatory unique links and receive isUpdate, while
            // Discipline, Gender, Group and Venue are optional unique links that get only the
            // added and removed lists.
            query.ManageMandatoryUniqueAssocQuery(AdminDataType.Event, adminObject, addedAssociations, removedAssociations, isUpdate);
            query.ManageMandatoryUniqueAssocQuery(AdminDataType.Round, adminObject, addedAssociations, removedAssociations, isUpdate);
            query.ManageOptionalUniqueAssocQuery(AdminDataType.Discipline, adminObject, addedAssociations, removedAssociations);
            query.ManageOptionalUniqueAssocQuery(AdminDataType.Gender, adminObject, addedAssociations, removedAssociations);
            query.ManageOptionalUniqueAssocQuery(AdminDataType.Group, adminObject, addedAssociations, removedAssociations);
            query.ManageOptionalUniqueAssocQuery(AdminDataType.Venue, adminObject, addedAssociations, removedAssociations);

            // Adds up to four table-valued parameters for added and removed team and player links;
            // a table is sent only when its list is not empty.
            PrepareAssocQuery(query, addedAssociations, removedAssociations);

            query.CreateParameter("@MAI_DATE_DT", adminObject.Date, DbType.DateTime);
            query.CreateParameter("@MAI_ORDER_NU", adminObject.Order);
            query.CreateParameter("@MAI_MATCHDETAILS_HTML", adminObject.Details);
            // IsgCoverage is wrapped by Query.GetSqlValue; FillAdminObject maps a null column back
            // to -1 when reading.
            query.CreateParameter("@MAI_ISGCOVERAGE_NU", Query.GetSqlValue(adminObject.IsgCoverage));

            object[] originalNameCulture;
            // Each culture array has five slots in the same order as currentNameCulture: livebox
            // order, livebox type, picture id, comments-deactivated flag and name. An insert and
            // an update fill the first three slots of the original culture differently.
            if (!isUpdate)
            {
                originalNameCulture = new object[] { 1000, 0, DBNull.Value, adminObject.OriginalAreCommentsDeactivated, adminObject.OriginalNetsportName };
            }
            else
            {
                originalNameCulture = new object[] { DBNull.Value, DBNull.Value, 0, adminObject.OriginalAreCommentsDeactivated, adminObject.OriginalNetsportName };
            }

            object[] currentNameCulture;
            // When per-language names are present, the fifth slot carries the LocalizedNames
            // dictionary instead of the single translated name, so one save can write several
            // languages.
            if (adminObject.LocalizedNames != null && adminObject.LocalizedNames.Count > 0)
            {
                currentNameCulture = new object[] { adminObject.LiveboxOrder, adminObject.LiveboxType, adminObject.Picture != null ? adminObject.Picture.NetsportId : (int?)null, adminObject.TranslatedAreCommentsDeactivated, adminObject.LocalizedNames };
            }
            else
            {
                currentNameCulture = new object[] { adminObject.LiveboxOrder, adminObject.LiveboxType, adminObject.Picture != null ? adminObject.Picture.NetsportId : (int?)null, adminObject.TranslatedAreCommentsDeactivated, adminObject.TranslatedNetsportName };
            }

            // The table layout is TVP_INT_INT_INT_INT_INT_CHAR, matching the five slots of each
            // culture array, and both arrays are combined with the language, data type and
            // isUpdate flag.
            DataTable dtTranslations = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate,
                                                                                        adminObject.Language,
                                                                                        adminObject.DataType,
                                                                                        originalNameCulture,
                                                                                        currentNameCulture,
                                                                                        DataTableHelper.TVP_INT_INT_INT_INT_INT_CHAR
                                                                                        );
            query.CreateParameter("@LOCALIZED_NAMES", dtTranslations);

            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_MATCH);
            // The output value is cast straight to int and written back into NetsportId, which is
            // how a new match gets its id; the caller receives the same instance it passed in.
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            return adminObject;
        }

        /// <summary>
        /// Writes only player and team links for an existing match id through PI_ADMIN_MATCH_ASSOC.
        /// Other link types in the incoming lists are not sent here.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), netsportId);

            var associationTypes = new[] { AdminDataType.Player, AdminDataType.Team };
            // Both ref lists are replaced by new lists that hold only Player and Team
            // associations, so after the call the caller's lists hold no other types.
            addedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(addedAssociations, associationTypes));
            removedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(removedAssociations, associationTypes));

            PrepareAssocQuery(query, addedAssociations, removedAssociations);

            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_MATCH_ASSOC);

            // FilterAssociations runs only after the procedure has succeeded, so if
            // ExecuteProcedure throws, the lists stay in their extracted but unfiltered state.
            AssociationHelper.FilterAssociations(ref addedAssociations, ref removedAssociations);
        }

        public void SaveMatchPicture(int matchId, int pictureId, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Picture), pictureId);
            query.CreateParameter("@LAN_ID", (int)language);

            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_MATCH_PICTURE);
        }

        /// <summary>
        /// Deletes a match by id; the user id is sent alongside the match id.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), netsportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            query.ExecuteProcedure(Database.SportsDAPI, PD_ADMIN_MATCH);
        }

        /// <summary>
        /// Loads the scalar fields of a match into an existing entity whose NetsportId and Language
        /// are already set. Nothing is changed when the procedure returns no rows.
        /// </summary>
        protected override void FillAdminObject(AdminMatchEntity adminObject)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", (int)adminObject.Language);

            // Only the first returned row is read; any further rows are ignored.
            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH);
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                if (row["MAI_DATE_DT"] != DBNull.Value) adminObject.Date = (DateTime)row["MAI_DATE_DT"];
                // MAI_ORDER_NU is cast without a DBNull check, unlike the columns around it, so a
                // null in that column raises an InvalidCastException here.
                adminObject.Order = (int)row["MAI_ORDER_NU"];
                if (row["ORIGINAL_MAI_NAME_CH"] != DBNull.Value) adminObject.OriginalNetsportName = (string)row["ORIGINAL_MAI_NAME_CH"];
                if (row["MAI_NAME_CH"] != DBNull.Value) adminObject.TranslatedNetsportName = (string)row["MAI_NAME_CH"];
                if (row["MAI_LIVEBOXTYPE_NU"] != DBNull.Value) adminObject.LiveboxType = (LiveboxType)row["MAI_LIVEBOXTYPE_NU"];
                if (row["MAI_LIVEORDER_NU"] != DBNull.Value) adminObject.LiveboxOrder = (int)row["MAI_LIVEORDER_NU"];
                if (row["MAI_MATCHDETAILS_HTML"] != DBNull.Value) adminObject.Details = (string)row["MAI_MATCHDETAILS_HTML"];
                if (row["MAI_COMMENTDEACTIVATED_BL"] != DBNull.Value) adminObject.TranslatedAreCommentsDeactivated = (bool)row["MAI_COMMENTDEACTIVATED_BL"];
                if (row["ORIGINAL_MAI_COMMENTDEACTIVATED_BL"] != DBNull.Value) adminObject.OriginalAreCommentsDeactivated = (bool)row["ORIGINAL_MAI_COMMENTDEACTIVATED_BL"];
                // The picture column is named by the Picture type string. A null or a non-positive
                // id leaves Picture untouched, and a positive id loads a thumbnail entity through
                // AdminEntityF.
                if (row[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
                {
                    var pictureId = (int)row[QueryHelper.GetTypeString(AdminDataType.Picture)];
                    if (pictureId > 0)
                    {
                        adminObject.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(pictureId);
                    }
                }
                // A null coverage column is stored as -1 rather than left at its previous value.
                if (row["MAI_ISGCOVERAGE_NU"] != DBNull.Value) adminObject.IsgCoverage = (int)row["MAI_ISGCOVERAGE_NU"];
                else adminObject.IsgCoverage = -1;
            }
        }

        /// <summary>
        /// Fixes the data type of this factory to Match, which the type-string helpers use to name
        /// parameters and columns.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.Match; }
        }

        /// <summary>
        /// Builds a new, empty match entity from language, modification info, provider and
        /// translation flag; the fields are filled later by FillAdminObject or by the caller.
        /// </summary>
        protected override AdminMatchEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminMatchEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        #endregion

        #region BaseAdminAssociationInfo members

        /// <summary>
        /// Builds the link info for a match and one linked entity. Player and Team links each run
        /// their own read procedure to load the extra columns of the link; every other type is
        /// handled by the base class.
        /// </summary>
        protected override IBaseAdminAssociationInfo BuildComplexAdminAssociationInfo(int entityNetsportId, AdminEntityLocalized linkedEntity, AdminDataProvider dataProvider)
        {
            DataRowCollection rows;
            switch (linkedEntity.DataType)
            {
                case AdminDataType.Player:
                    var player_p = new Query();
                    player_p.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), entityNetsportId);
                    player_p.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), linkedEntity.NetsportId);

                    // The player link is created before the read, so if no row comes back the
                    // caller still gets a MatchPlayerAssociationInfo with default values for the
                    // extra fields.
                    rows = player_p.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_PLAYER_ASSOC);
                    var assoc_player = new MatchPlayerAssociationInfo(linkedEntity, dataProvider);
                    if (rows != null && rows.Count > 0)
                    {
                        DataRow row = rows[0];
                        // The team of a player link is optional and is loaded as a localized
                        // entity in the linked entity's language.
                        if (row[QueryHelper.GetTypeString(AdminDataType.Team)] != DBNull.Value)
                            assoc_player.Team = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Team, (int)row[QueryHelper.GetTypeString(AdminDataType.Team)], linkedEntity.Language);
                        // The start number arrives as a boxed decimal, which cannot be unboxed
                        // straight to int; it is unboxed to decimal first and then converted,
                        // which truncates toward zero, so 2.9 becomes 2.
                        assoc_player.StartSequence = (int)(decimal)row["MCI_STARTNO_SEQ"];
                        // PRO_ID is read without a null check and so must always be present in the
                        // row, while the default position, tactics position, shirt number and
                        // captain flag are each optional.
                        assoc_player.DetailedPosition = (int)row["PRO_ID"];
                        if (row["DEFAULT_PRO_ID"] != DBNull.Value)
                            assoc_player.DefaultPosition = (int)row["DEFAULT_PRO_ID"];
                        if (row["MCI_POS_IN_TACTICS"] != DBNull.Value)
                            assoc_player.PositionInTactics = (int)row["MCI_POS_IN_TACTICS"];
                        if (row["MCI_SHIRTNUMBER_CH"] != DBNull.Value)
                            assoc_player.ShirtNumber = (string)row["MCI_SHIRTNUMBER_CH"];
                        if (row["MCI_ISCAPTAIN_BL"] != DBNull.Value)
                            assoc_player.IsCaptain = (bool)row["MCI_ISCAPTAIN_BL"];

                    }
                    return assoc_player;
                case AdminDataType.Team:
                    var query = new Query();
                    query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), entityNetsportId);
                    query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), linkedEntity.NetsportId);

                    // The team link follows the same pattern: defaults when no row comes back,
                    // otherwise the sequence and optional tactics string from the first row.
                    rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_TEAM_ASSOC);
                    var assoc_team = new MatchTeamAssociationInfo(linkedEntity, dataProvider);
                    if (rows != null && rows.Count > 0)
                    {
                        DataRow row = rows[0];
                        // MTL_TEAM_SEQ also arrives as a decimal; GetMatchResult later uses this
                        // sequence, 1 or 2, to decide which team is the first side.
                        assoc_team.Sequence = (int)(decimal)row["MTL_TEAM_SEQ"];
                        if (row["MTL_TACTICS_CH"] != DBNull.Value)
                            assoc_team.Tactics = (string)row["MTL_TACTICS_CH"];
                    }
                    return assoc_team;
                default:
                    return base.BuildComplexAdminAssociationInfo(entityNetsportId, linkedEntity, dataProvider);

            }
        }

        #endregion

        #region IAdminMatchFactory Members

        /// <summary>
        /// The public GetMatches overloads all forward to the eight-argument version, filling the
        /// ids that are not given with null and choosing Team or Player as the reference type.
        /// </summary>
        public AdminMatchEntity[] GetMatches(int homeTeamId, int awayTeamId, DateTime matchDate, AdminLanguage language)
        {
            return GetMatches(homeTeamId, awayTeamId, AdminDataType.Team, null, null, null, matchDate, language);
        }

        public AdminMatchEntity[] GetMatches(int[] playerIds, DateTime matchDate, AdminLanguage language)
        {
            // Only an array of exactly two player ids starts a search; null, empty or any other
            // length returns an empty array without calling the database.
            if (playerIds != null && playerIds.Any() && playerIds.Length == 2)
            {
                return GetMatches(playerIds[0], playerIds[1], AdminDataType.Player, null, null, null, matchDate, language);
            }
            return new AdminMatchEntity[] { };
        }

        public AdminMatchEntity[] GetMatches(int homeTeamId, int awayTeamId, int eventId, DateTime matchDate, AdminLanguage language)
        {
            return GetMatches(homeTeamId, awayTeamId, AdminDataType.Team, null, null, eventId, matchDate, language);
        }

        public AdminMatchEntity[] GetMatches(int homeTeamId, int awayTeamId, int recurringEventId, int seasonId, DateTime matchDate, AdminLanguage language)
        {
            return GetMatches(homeTeamId, awayTeamId, AdminDataType.Team, recurringEventId, seasonId, null, matchDate, language);
        }

        public AdminMatchEntity[] GetMatches(int homeTeamId, int awayTeamId, int recurringEventId, int seasonId, AdminLanguage language)
        {
            return GetMatches(homeTeamId, awayTeamId, AdminDataType.Team, recurringEventId, seasonId, null, null, language);
        }

        /// <summary>
        /// Looks up matches between two participants, optionally narrowed by recurring event,
        /// season, event and date. adminDataType tells the procedure whether the two ids are teams
        /// or players.
        /// </summary>
        public AdminMatchEntity[] GetMatches(int refId1, int refId2, AdminDataType adminDataType, int? recurringEventId, int? seasonId, int? eventId, DateTime? matchDate, AdminLanguage language)
        {
            var query = new Query();
            query.CreateParameter("@REF_ID_1", Query.GetSqlValue(refId1));
            query.CreateParameter("@REF_ID_2", Query.GetSqlValue(refId2));
            query.CreateParameter("@TYPE_NU", Query.GetSqlValue((int)adminDataType));
            // The nullable filters go through the generic GetSqlValue, so a filter that is not
            // given reaches the procedure in the form that helper produces for a null value.
            query.CreateParameter("@REV_ID", Query.GetSqlValue<int>(recurringEventId));
            query.CreateParameter("@SPN_ID", Query.GetSqlValue<int>(seasonId));
            query.CreateParameter("@SPE_ID", Query.GetSqlValue<int>(eventId));
            query.CreateParameter("@MAI_DATE_DT", Query.GetSqlValue<DateTime>(matchDate), DbType.DateTime);

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_FIND);

            AdminMatchEntity[] matches = null;
            if (rows != null && rows.Count > 0)
            {
                matches = new AdminMatchEntity[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    DataRow row = rows[i];
                    // Each match is created with a blank modification record and the Dranelio
                    // provider, and only its id and date are filled, so callers needing more must
                    // load the entity fully.
                    AdminMatchEntity match = this.GetInstance(language, new AdminUserDate(new AdminUserContactable()), AdminDataProvider.Dranelio, false);
                    if (row["MAI_ID"] != DBNull.Value) match.NetsportId = (int)row["MAI_ID"];
                    if (row["MAI_DATE_DT"] != DBNull.Value) match.Date = (DateTime)row["MAI_DATE_DT"];
                    matches[i] = match;
                }
            }
            // Returns null, not an empty array, when no match is found.
            return matches;
        }

        #endregion

        #region Match results members

        /// <summary>
        /// Reads the status, status minute and total minute of a match; returns null when the
        /// procedure gives no row, and leaves each property unset when its column is null.
        /// </summary>
        public AdminMatchResultProperties GetMatchResultProperties(int matchId)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_RESULT_PROPERTIES);
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];

                var matchResultProperties = new AdminMatchResultProperties();

                if (row["LST_ID"] != DBNull.Value) matchResultProperties.Status = (int)row["LST_ID"];
                if (row["MAI_STATUSMINUTE_NU"] != DBNull.Value) matchResultProperties.StatusMinute = (int)row["MAI_STATUSMINUTE_NU"];
                if (row["MAI_TOTALMINUTE_NU"] != DBNull.Value) matchResultProperties.TotalMinute = (int)row["MAI_TOTALMINUTE_NU"];

                return matchResultProperties;
            }
            return null;
        }

        /// <summary>
        /// Builds a sport-specific result object for a match. The sport is found by taking the
        /// first event linked to the match and then the first sport linked to that event; the
        /// result rows are then parsed by the branch for that sport, and any sport without a branch
        /// yields null.
        /// </summary>
        public AdminMatchResult GetMatchResult(int matchId, AdminLanguage language)
        {
            IAdminReference[] matchSportReferences = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, AdminDataType.Event);
            // The NetsportId of the linked sport entity is cast straight to the Sport enum, so
            // sport ids and enum values must line up for the switch below to match.
            Sport sport = (Sport)AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Event, matchSportReferences[0].NetsportId, AdminDataType.Sport)[0].NetsportId;

            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_RESULT);
            if (rows != null && rows.Count > 0)
            {
                #region Main Match Data

                // For the score-based branches the first row is the main row; its REF_ID says
                // which side the score columns belong to.
                DataRow row = rows[0];

                AdminMatchResult matchResult;
                switch (sport)
                {
                    case Sport.Badminton:
                        #region Badminton
                        {
                            // Badminton is read into a score-and-penalty result. Status and time
                            // columns are optional, while both flag columns are cast without a
                            // null check.
                            var mr = new AdminScoreAndPenaltyMatchResult();
                            if (row["LST_ID"] != DBNull.Value) mr.Status = (int)row["LST_ID"];
                            if (row["MAI_STATUSMINUTE_NU"] != DBNull.Value) mr.StatusMinute = (int)row["MAI_STATUSMINUTE_NU"];
                            if (row["MAI_TOTALMINUTE_NU"] != DBNull.Value) mr.TotalMinute = (int)row["MAI_TOTALMINUTE_NU"];
                            if (row["MAI_CURRENTPERIODTIMEPLAYED_NU"] != DBNull.Value) mr.CurrentPeriodTimePlayed = (long)row["MAI_CURRENTPERIODTIMEPLAYED_NU"];
                            if (row["MAI_CURRENTPERIODTIMENOTPLAYED_NU"] != DBNull.Value) mr.CurrentPeriodTimeNotPlayed = (long)row["MAI_CURRENTPERIODTIMENOTPLAYED_NU"];
                            mr.IsTacticsValid = (bool)row["MAI_TACTICS_VALID_BL"];
                            mr.IsTimeUnknown = (bool)row["MAI_TIME_UNKNOWN_BL"];
                            // The type is set to Team here regardless of the data, so badminton
                            // results are always shaped as team results.
                            mr.Type = MatchType.Team;

                            // The two team links may arrive in either order, so each one is placed
                            // by its Sequence: 1 becomes TeamPlayer1 and 2 becomes TeamPlayer2. A
                            // link with any other sequence leaves that side unset.
                            IBaseAdminAssociationInfo[] assocMatchTeams = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, language, AdminDataType.Team);
                            var assocMatchTeam = assocMatchTeams[0] as MatchTeamAssociationInfo;
                            switch (assocMatchTeam.Sequence)
                            {
                                case 1:
                                    mr.TeamPlayer1 = assocMatchTeam.Entity;
                                    break;
                                case 2:
                                    mr.TeamPlayer2 = assocMatchTeam.Entity;
                                    break;
                            }

                            assocMatchTeam = assocMatchTeams[1] as MatchTeamAssociationInfo;
                            switch (assocMatchTeam.Sequence)
                            {
                                case 1:
                                    mr.TeamPlayer1 = assocMatchTeam.Entity;
                                    break;
                                case 2:
                                    mr.TeamPlayer2 = assocMatchTeam.Entity;
                                    break;
                            }

                            int reference = (int)row["REF_ID"];

                            // The bracketed annex string is trimmed, stripped of parentheses and
                            // split on " - ": for example "(3 - 2)" becomes ["3", "2"], giving
                            // Penalty1 = 3 and Penalty2 = 2. Empty pieces are dropped, so an empty
                            // string gives no entries and no penalties.
                            var scoreChain = (((string)row["PIR_ANNEXERESULT_CH"]).Trim().Trim(new[] { '(', ')' })).Split(new[] { " - " }, StringSplitOptions.RemoveEmptyEntries);

                            // If the main row belongs to the first side, its result is Score1 and
                            // its annex result Score2; if it belongs to the second side they swap.
                            // Points are read from both rows, so a second row for the other side
                            // is needed here.
                            if (reference == mr.TeamPlayer1.NetsportId)
                            {
                                // Math.Round on a decimal rounds halves to the nearest even
                                // number, so 2.5 becomes 2 and 3.5 becomes 4 before the cast to
                                // int.
                                mr.Score1 = (int)Math.Round((decimal)row["PIR_RESULT_NU"]);
                                mr.Score2 = (int)Math.Round((decimal)row["PIR_ANNEXERESULT_NU"]);

                                mr.Points1 = (int)Math.Round(((decimal)rows[0]["PIR_POINTS_NU"]));
                                mr.Points2 = (int)Math.Round(((decimal)rows[1]["PIR_POINTS_NU"]));
                            }
                            else if (reference == mr.TeamPlayer2.NetsportId)
                            {
                                mr.Score1 = (int)Math.Round((decimal)row["PIR_ANNEXERESULT_NU"]);
                                mr.Score2 = (int)Math.Round((decimal)row["PIR_RESULT_NU"]);

                                mr.Points1 = (int)Math.Round(((decimal)rows[1]["PIR_POINTS_NU"]));
                                mr.Points2 = (int)Math.Round(((decimal)rows[0]["PIR_POINTS_NU"]));
                            }
                            if (scoreChain.Length > 0)
                            {
                                mr.Penalty1 = int.Parse(scoreChain[0]);
                                mr.Penalty2 = int.Parse(scoreChain[1]);
                            }

                            matchResult = mr;
                            break;
                        }
                        #endregion
                    // Football, athletics, boxing, judo and karate share a plain score result
                    // built like the badminton one, with the same team placement by sequence and
                    // score swap by REF_ID, but without any penalty parsing.
                    case Sport.Football:
                    case Sport.Athletics:
                    case Sport.Boxing:
                    case Sport.Judo:
                    case Sport.Karate:
                        #region Soccer, Athletics, Boxing, Judo, Karate
                        {
                            var mr = new AdminScoreMatchResult();
                            if (row["LST_ID"] != DBNull.Value) mr.Status = (int)row["LST_ID"];
                            if (row["MAI_STATUSMINUTE_NU"] != DBNull.Value) mr.StatusMinute = (int)row["MAI_STATUSMINUTE_NU"];
                            if (row["MAI_TOTALMINUTE_NU"] != DBNull.Value) mr.TotalMinute = (int)row["MAI_TOTALMINUTE_NU"];
                            if (row["MAI_CURRENTPERIODTIMEPLAYED_NU"] != DBNull.Value) mr.CurrentPeriodTimePlayed = (long)row["MAI_CURRENTPERIODTIMEPLAYED_NU"];
                            if (row["MAI_CURRENTPERIODTIMENOTPLAYED_NU"] != DBNull.Value) mr.CurrentPeriodTimeNotPlayed = (long)row["MAI_CURRENTPERIODTIMENOTPLAYED_NU"];
                            mr.IsTacticsValid = (bool)row["MAI_TACTICS_VALID_BL"];
                            mr.IsTimeUnknown = (bool)row["MAI_TIME_UNKNOWN_BL"];
                            mr.Type = MatchType.Team;

                            IBaseAdminAssociationInfo[] assocMatchTeams = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, language, AdminDataType.Team);
                            var assocMatchTeam = assocMatchTeams[0] as MatchTeamAssociationInfo;
                            switch (assocMatchTeam.Sequence)
                            {
                                case 1:
                                    mr.TeamPlayer1 = assocMatchTeam.Entity;
                                    break;
                                case 2:
                                    mr.TeamPlayer2 = assocMatchTeam.Entity;
                                    break;
                            }

                            assocMatchTeam = assocMatchTeams[1] as MatchTeamAssociationInfo;
                            switch (assocMatchTeam.Sequence)
                            {
                                case 1:
                                    mr.TeamPlayer1 = assocMatchTeam.Entity;
                                    break;
                                case 2:
                                    mr.TeamPlayer2 = assocMatchTeam.Entity;
                                    break;
                            }

                            int reference = (int)row["REF_ID"];
                            // When REF_ID matches neither side, no scores or points are set and
                            // the result is returned with only its status fields.
                            if (reference == mr.TeamPlayer1.NetsportId)
                            {
                                mr.Score1 = (int)Math.Round((decimal)row["PIR_RESULT_NU"]);
                                mr.Score2 = (int)Math.Round((decimal)row["PIR_ANNEXERESULT_NU"]);

                                mr.Points1 = (int)Math.Round((decimal)rows[0]["PIR_POINTS_NU"]);
                                mr.Points2 = (int)Math.Round((decimal)rows[1]["PIR_POINTS_NU"]);
                            }
                            else if (reference == mr.TeamPlayer2.NetsportId)
                            {
                                mr.Score1 = (int)Math.Round((decimal)row["PIR_ANNEXERESULT_NU"]);
                                mr.Score2 = (int)Math.Round((decimal)row["PIR_RESULT_NU"]);

                                mr.Points1 = (int)Math.Round((decimal)rows[1]["PIR_POINTS_NU"]);
                                mr.Points2 = (int)Math.Round((decimal)rows[0]["PIR_POINTS_NU"]);
                            }

                            matchResult = mr;
                            break;
                        }
                        #endregion
                    // Tennis needs exactly two rows, one per side; any other count returns null.
                    // Status and time fields come from the first row, and the match type is read
                    // from TYPE_NU rather than fixed.
                    case Sport.Tennis:
                        #region Tennis
                        {
                            if (rows.Count == 2)
                            {
                                DataRow row1 = rows[0];
                                DataRow row2 = rows[1];

                                var mr = new AdminSetAndTieBreakMatchResult();

                                if (row1["LST_ID"] != DBNull.Value) mr.Status = (int)row1["LST_ID"];
                                if (row1["MAI_STATUSMINUTE_NU"] != DBNull.Value) mr.StatusMinute = (int)row1["MAI_STATUSMINUTE_NU"];
                                if (row1["MAI_TOTALMINUTE_NU"] != DBNull.Value) mr.TotalMinute = (int)row1["MAI_TOTALMINUTE_NU"];
                                if (row1["MAI_CURRENTPERIODTIMEPLAYED_NU"] != DBNull.Value) mr.CurrentPeriodTimePlayed = (long)row1["MAI_CURRENTPERIODTIMEPLAYED_NU"];
                                if (row1["MAI_CURRENTPERIODTIMENOTPLAYED_NU"] != DBNull.Value) mr.CurrentPeriodTimeNotPlayed = (long)row1["MAI_CURRENTPERIODTIMENOTPLAYED_NU"];
                                mr.IsTacticsValid = (bool)row1["MAI_TACTICS_VALID_BL"];
                                mr.IsTimeUnknown = (bool)row1["MAI_TIME_UNKNOWN_BL"];
                                mr.Type = (MatchType)(int)row1["TYPE_NU"];

                                // Sides are taken from player links for player matches and from
                                // team links for team matches, both read with
                                // AdminLanguage.NotSet. The sides are set only when exactly two
                                // links come back, ordered by StartSequence or Sequence equal to
                                // 1.
                                switch (mr.Type)
                                {
                                    case MatchType.Player:
                                        IBaseAdminAssociationInfo[] assocMatchTeams = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, AdminLanguage.NotSet, AdminDataType.Player);
                                        if (assocMatchTeams != null && assocMatchTeams.Length == 2)
                                        {
                                            if ((assocMatchTeams[0] as MatchPlayerAssociationInfo).StartSequence == 1)
                                            {
                                                mr.TeamPlayer1 = assocMatchTeams[0].Entity;
                                                mr.TeamPlayer2 = assocMatchTeams[1].Entity;
                                            }
                                            else
                                            {
                                                mr.TeamPlayer1 = assocMatchTeams[1].Entity;
                                                mr.TeamPlayer2 = assocMatchTeams[0].Entity;
                                            }
                                        }
                                        break;
                                    case MatchType.Team:
                                        IBaseAdminAssociationInfo[] assocMatchPlayers = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, AdminLanguage.NotSet, AdminDataType.Team);
                                        if (assocMatchPlayers != null && assocMatchPlayers.Length == 2)
                                        {
                                            if ((assocMatchPlayers[0] as MatchTeamAssociationInfo).Sequence == 1)
                                            {
                                                mr.TeamPlayer1 = assocMatchPlayers[0].Entity;
                                                mr.TeamPlayer2 = assocMatchPlayers[1].Entity;
                                            }
                                            else
                                            {
                                                mr.TeamPlayer1 = assocMatchPlayers[1].Entity;
                                                mr.TeamPlayer2 = assocMatchPlayers[0].Entity;
                                            }
                                        }
                                        break;
                                }

                                // Sums every game won by either side across all sets; the sum is
                                // passed into the first-service calculation below.
                                int firstServiceReference = 0;
                                if (row1["PIR_RESULT_CH"] != DBNull.Value)
                                {
                                    // Each side's result string lists set scores separated by
                                    // dots, and the position gives the set number. For example
                                    // "6.4.7" yields sets 1, 2 and 3 with 6, 4 and 7; "6..4"
                                    // yields set 1 with 6 and set 3 with 4, because an empty piece
                                    // is skipped but still uses its position.
                                    string[] sp = ((string)row1["PIR_RESULT_CH"]).Split('.');
                                    for (int i = 0; i < sp.Length; i++)
                                    {
                                        if (sp[i].Length > 0)
                                        {
                                            // Scores are placed on the side that owns the row,
                                            // comparing the row's REF_ID with TeamPlayer1, so the
                                            // two rows may arrive in either order.
                                            if ((int)row1["REF_ID"] == mr.TeamPlayer1.NetsportId)
                                            {
                                                // A piece equal to "A" records which side abandoned
                                                // instead of adding a set score; if both rows
                                                // contain it, the second row's value wins.
                                                if (sp[i] == "A")
                                                {
                                                    mr.TeamPlayerAbandonned = 1;
                                                }
                                                else
                                                {
                                                    int score = int.Parse(sp[i]);
                                                    firstServiceReference += score;
                                                    mr.TeamPlayer1PeriodScore.Add(i + 1, score);
                                                }
                                            }
                                            else
                                            {
                                                if (sp[i] == "A")
                                                {
                                                    mr.TeamPlayerAbandonned = 2;
                                                }
                                                else
                                                {
                                                    int score = int.Parse(sp[i]);
                                                    firstServiceReference += score;
                                                    mr.TeamPlayer2PeriodScore.Add(i + 1, score);
                                                }
                                            }
                                        }
                                    }
                                }
                                // The second row is handled the same way but checked against
                                // TeamPlayer2, so a row whose REF_ID matches neither side has its
                                // scores placed on the first side.
                                if (row2["PIR_RESULT_CH"] != DBNull.Value)
                                {
                                    string[] sp = ((string)row2["PIR_RESULT_CH"]).Split('.');
                                    for (int i = 0; i < sp.Length; i++)
                                    {
                                        if (sp[i].Length > 0)
                                        {
                                            if ((int)row2["REF_ID"] == mr.TeamPlayer2.NetsportId)
                                            {
                                                if (sp[i] == "A")
                                                {
                                                    mr.TeamPlayerAbandonned = 2;
                                                }
                                                else
                                                {
                                                    int score = int.Parse(sp[i]);
                                                    firstServiceReference += score;
                                                    mr.TeamPlayer2PeriodScore.Add(i + 1, score);
                                                }
                                            }
                                            else
                                            {
                                                if (sp[i] == "A")
                                                {
                                                    mr.TeamPlayerAbandonned = 1;
                                                }
                                                else
                                                {
                                                    int score = int.Parse(sp[i]);
                                                    firstServiceReference += score;
                                                    mr.TeamPlayer1PeriodScore.Add(i + 1, score);
                                                }
                                            }
                                        }
                                    }
                                }

                                // The tie-break string comes from the first row whose annex string
                                // starts with 'T'; if neither row's does, no tie-breaks are read.
                                string annexeResult = null;
                                if (row1["PIR_ANNEXERESULT_CH"] != DBNull.Value)
                                {
                                    annexeResult = (string)row1["PIR_ANNEXERESULT_CH"];
                                    if (annexeResult.Length == 0 || annexeResult[0] != 'T')
                                    {
                                        annexeResult = null;
                                    }
                                }
                                if (annexeResult == null && row2["PIR_ANNEXERESULT_CH"] != DBNull.Value)
                                {
                                    annexeResult = (string)row2["PIR_ANNEXERESULT_CH"];
                                    if (annexeResult.Length == 0 || annexeResult[0] != 'T')
                                    {
                                        annexeResult = null;
                                    }
                                }

                                if (annexeResult != null)
                                {
                                    // One trailing 'L' and the leading 'T' are removed, then the
                                    // rest is split on spaces and each part on '/'. For example
                                    // "T7/5 3/7L" becomes "7/5 3/7", giving tie-break 1 as 7 and 5
                                    // and tie-break 2 as 3 and 7. Parts that do not split into
                                    // exactly two pieces are skipped but still use up a tie-break
                                    // number.
                                    if (annexeResult.EndsWith("L"))
                                    {
                                        annexeResult = annexeResult.Remove(annexeResult.Length - 1);
                                    }
                                    annexeResult = annexeResult.Remove(0, 1);
                                    var tieBreaks = annexeResult.Split(' ');
                                    for (int i = 0; i < tieBreaks.Length; i++)
                                    {
                                        var scores = tieBreaks[i].Split('/');
                                        if (scores.Length == 2)
                                        {
                                            int score1 = int.Parse(scores[0]);
                                            int score2 = int.Parse(scores[1]);
                                            // The two numbers of a tie-break are in the first
                                            // row's order, so they are swapped when the first row
                                            // belongs to the second side.
                                            if ((int)row1["REF_ID"] == mr.TeamPlayer1.NetsportId)
                                            {
                                                mr.TeamPlayer1TieBreakScore.Add(i + 1, score1);
                                                mr.TeamPlayer2TieBreakScore.Add(i + 1, score2);
                                            }
                                            else
                                            {
                                                mr.TeamPlayer1TieBreakScore.Add(i + 1, score2);
                                                mr.TeamPlayer2TieBreakScore.Add(i + 1, score1);
                                            }
                                        }
                                    }
                                }

                                // Runs only when both points columns are filled and at least one
                                // of them equals 1. test is 1 when the row holding the 1 is the
                                // first side and 2 when it is the second side.
                                if (row1["PIR_POINTS_NU"] != DBNull.Value && row2["PIR_POINTS_NU"] != DBNull.Value)
                                {
                                    bool checkRow1 = (int)(decimal)row1["PIR_POINTS_NU"] == 1;
                                    bool checkRow2 = (int)(decimal)row2["PIR_POINTS_NU"] == 1;
                                    if (checkRow1 || checkRow2)
                                    {
                                        bool isRow1TeamPlayer1 = (int)row1["REF_ID"] == mr.TeamPlayer1.NetsportId;
                                        int test = checkRow1 != isRow1TeamPlayer1 ? 2 : 1;
                                        // Because / binds tighter than &, the divided term is a
                                        // value divided by itself, which is always 1, so the
                                        // result is 2 - (test & 1). test 1 gives 1 and test 2
                                        // gives 2, so the side whose row holds the 1 is recorded
                                        // as the first server.
                                        mr.FirstServiceTeamPlayer = 2 - ((test) & (((firstServiceReference % 2) + 1)) / ((firstServiceReference % 2) + 1));
                                    }
                                }

                                matchResult = mr;

                            }
                            else
                            {
                                return null;
                            }
                        }
                        #endregion
                        break;
                    case Sport.Volleyball:
                    case Sport.BeachVolley:
                        #region Volleyball, BeachVolleyBall
                        {
                            // Volleyball and beach volleyball need exactly two rows like tennis
                            // and parse set scores the same way, including "A" for abandon. There
                            // are no tie-breaks, no first-service calculation and no
                            // current-period time columns.
                            if (rows.Count == 2)
                            {
                                DataRow row1 = rows[0];
                                DataRow row2 = rows[1];

                                var mr = new AdminSetMatchResult();

                                if (row1["LST_ID"] != DBNull.Value) mr.Status = (int)row1["LST_ID"];
                                if (row1["MAI_STATUSMINUTE_NU"] != DBNull.Value) mr.StatusMinute = (int)row1["MAI_STATUSMINUTE_NU"];
                                if (row1["MAI_TOTALMINUTE_NU"] != DBNull.Value) mr.TotalMinute = (int)row1["MAI_TOTALMINUTE_NU"];
                                mr.IsTacticsValid = (bool)row1["MAI_TACTICS_VALID_BL"];
                                mr.IsTimeUnknown = (bool)row1["MAI_TIME_UNKNOWN_BL"];
                                mr.Type = (MatchType)(int)row1["TYPE_NU"];

                                switch (mr.Type)
                                {
                                    case MatchType.Player:
                                        IBaseAdminAssociationInfo[] assocMatchTeams = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, AdminLanguage.NotSet, AdminDataType.Player);
                                        if (assocMatchTeams != null && assocMatchTeams.Length == 2)
                                        {
                                            if ((assocMatchTeams[0] as MatchPlayerAssociationInfo).StartSequence == 1)
                                            {
                                                mr.TeamPlayer1 = assocMatchTeams[0].Entity;
                                                mr.TeamPlayer2 = assocMatchTeams[1].Entity;
                                            }
                                            else
                                            {
                                                mr.TeamPlayer1 = assocMatchTeams[1].Entity;
                                                mr.TeamPlayer2 = assocMatchTeams[0].Entity;
                                            }
                                        }
                                        break;
                                    case MatchType.Team:
                                        IBaseAdminAssociationInfo[] assocMatchPlayers = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, AdminLanguage.NotSet, AdminDataType.Team);
                                        if (assocMatchPlayers != null && assocMatchPlayers.Length == 2)
                                        {
                                            if ((assocMatchPlayers[0] as MatchTeamAssociationInfo).Sequence == 1)
                                            {
                                                mr.TeamPlayer1 = assocMatchPlayers[0].Entity;
                                                mr.TeamPlayer2 = assocMatchPlayers[1].Entity;
                                            }
                                            else
                                            {
                                                mr.TeamPlayer1 = assocMatchPlayers[1].Entity;
                                                mr.TeamPlayer2 = assocMatchPlayers[0].Entity;
                                            }
                                        }
                                        break;
                                }

                                if (row1["PIR_RESULT_CH"] != DBNull.Value)
                                {
                                    string[] sp = ((string)row1["PIR_RESULT_CH"]).Split('.');
                                    for (int i = 0; i < sp.Length; i++)
                                    {
                                        if (sp[i].Length > 0)
                                        {
                                            if ((int)row1["REF_ID"] == mr.TeamPlayer1.NetsportId)
                                            {
                                                if (sp[i] == "A")
                                                {
                                                    mr.TeamPlayerAbandonned = 1;
                                                }
                                                else
                                                {
                                                    int score = int.Parse(sp[i]);
                                                    mr.TeamPlayer1PeriodScore.Add(i + 1, score);
                                                }
                                            }
                                            else
                                            {
                                                if (sp[i] == "A")
                                                {
                                                    mr.TeamPlayerAbandonned = 2;
                                                }
                                                else
                                                {
                                                    int score = int.Parse(sp[i]);
                                                    mr.TeamPlayer2PeriodScore.Add(i + 1, score);
                                                }
                                            }
                                        }
                                    }
                                }
                                if (row2["PIR_RESULT_CH"] != DBNull.Value)
                                {
                                    string[] sp = ((string)row2["PIR_RESULT_CH"]).Split('.');
                                    for (int i = 0; i < sp.Length; i++)
                                    {
                                        if (sp[i].Length > 0)
                                        {
                                            if ((int)row2["REF_ID"] == mr.TeamPlayer2.NetsportId)
                                            {
                                                if (sp[i] == "A")
                                                {
                                                    mr.TeamPlayerAbandonned = 2;
                                                }
                                                else
                                                {
                                                    int score = int.Parse(sp[i]);
                                                    mr.TeamPlayer2PeriodScore.Add(i + 1, score);
                                                }
                                            }
                                            else
                                            {
                                                if (sp[i] == "A")
                                                {
                                                    mr.TeamPlayerAbandonned = 1;
                                                }
                                                else
                                                {
                                                    int score = int.Parse(sp[i]);
                                                    mr.TeamPlayer1PeriodScore.Add(i + 1, score);
                                                }
                                            }
                                        }
                                    }
                                }

                                matchResult = mr;
                            }
                            else
                            {
                                return null;
                            }
                        }
                        #endregion
                        break;
                    // Sports without a branch here return null, as does an empty row set below.
                    default:
                        return null;
                }
                return matchResult;
                #endregion
            }
            return null;
        }

        /// <summary>
        /// Writes only the status fields of a match. A missing status is sent as -1 through
        /// Query.GetSqlValue, and the minutes go through the generic overload for nullable values.
        /// </summary>
        public void SaveMatchResultProperties(int matchId, AdminMatchResultProperties matchResultProperties, AdminUserListable user)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@LST_ID", Query.GetSqlValue(matchResultProperties.Status ?? -1));
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.CreateParameter("@MAI_STATUSMINUTE_NU", Query.GetSqlValue<int>(matchResultProperties.StatusMinute));
            query.CreateParameter("@MAI_TOTALMINUTE_NU", Query.GetSqlValue<int>(matchResultProperties.TotalMinute));

            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_MATCH_RESULT_PROPERTIES);
        }

        /// <summary>
        /// Writes the whole result of a match in one call: the scalar status and time fields, and a
        /// results table built by the result object itself.
        /// </summary>
        public void SaveMatchResult(int matchId, AdminMatchResult matchResult, AdminUserListable user)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@TYPE_NU", (int)matchResult.Type);
            query.CreateParameter("@LST_ID", Query.GetSqlValue(matchResult.Status ?? -1));
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.CreateParameter("@MAI_STATUSMINUTE_NU", Query.GetSqlValue<int>(matchResult.StatusMinute));
            query.CreateParameter("@MAI_TOTALMINUTE_NU", Query.GetSqlValue<int>(matchResult.TotalMinute));
            query.CreateParameter("@MAI_TACTICS_VALID_BL", matchResult.IsTacticsValid);
            query.CreateParameter("@MAI_TIME_UNKNOWN_BL", matchResult.IsTimeUnknown);
            query.CreateParameter("@MAI_CURRENTPERIODTIMEPLAYED_NU", Query.GetSqlValue<long>(matchResult.CurrentPeriodTimePlayed));
            query.CreateParameter("@MAI_CURRENTPERIODTIMENOTPLAYED_NU", Query.GetSqlValue<long>(matchResult.CurrentPeriodTimeNotPlayed));
            // Flag value 1 tells the procedure to delete the old result lines, so the table sent
            // here replaces all earlier lines for the match.
            query.CreateParameter("@DELETE_OLD_LINES", 1);

            // The results table is added only when a status is set and that status is not 20;
            // otherwise only the scalar fields are sent.
            if (matchResult.Status.HasValue && matchResult.Status.Value != 20)
            {
                object[][] results = matchResult.GetResultsTVP();
                DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_ZPIR_POS_IN_RANKING, results);
                query.CreateParameter("@TVP_RESULTS", dt);
            }

            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_MATCH_RESULT);
        }

        public void SaveMatchResultRow(int matchId, AdminMatchResult matchResult, AdminMatchResultRow matchResultRow, AdminUserListable user)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@TYPE_NU", (int)matchResult.Type);
            query.CreateParameter("@LST_ID", Query.GetSqlValue(matchResult.Status ?? -1));
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            query.CreateParameter("@MAI_STATUSMINUTE_NU", Query.GetSqlValue<int>(matchResult.StatusMinute));
            query.CreateParameter("@MAI_TOTALMINUTE_NU", Query.GetSqlValue<int>(matchResult.TotalMinute));
            query.CreateParameter("@MAI_TACTICS_VALID_BL", matchResult.IsTacticsValid);
            query.CreateParameter("@MAI_TIME_UNKNOWN_BL", matchResult.IsTimeUnknown);
            query.CreateParameter("@MAI_CURRENTPERIODTIMEPLAYED_NU", Query.GetSqlValue<long>(matchResult.CurrentPeriodTimePlayed));
            query.CreateParameter("@MAI_CURRENTPERIODTIMENOTPLAYED_NU", Query.GetSqlValue<long>(matchResult.CurrentPeriodTimeNotPlayed));
            query.CreateParameter("@DELETE_OLD_LINES", 0);

            // Unlike SaveMatchResult, any status value, 20 included, sends a table, built by the
            // row from the match result.
            if (matchResult.Status.HasValue)
            {
                object[][] results = matchResultRow.GetResultsTVP(matchResult);
                DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_ZPIR_POS_IN_RANKING, results);
                query.CreateParameter("@TVP_RESULTS", dt);
            }

            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_MATCH_RESULT);
        }

        /// <summary>
        /// Deletes the result row of one participant. REF_ID is the row's player for player matches
        /// and its team for team matches; other match types send no REF_ID.
        /// </summary>
        public void DeleteMatchResultRow(int matchId, AdminMatchResult matchResult, AdminMatchResultRow matchResultRow, AdminUserListable user)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@TYPE_NU", (int)matchResult.Type);

            switch (matchResult.Type)
            {
                case MatchType.Player:
                    query.CreateParameter("@REF_ID", matchResultRow.Player.NetsportId);
                    break;
                case MatchType.Team:
                    query.CreateParameter("@REF_ID", matchResultRow.Team.NetsportId);
                    break;
            }

            query.ExecuteProcedure(Database.SportsDAPI, PD_ADMIN_MATCH_RESULT_ROW);
        }

        /// <summary>
        /// Loads one participant's result row for a ranked-style match. The sport is found the same
        /// way as in GetMatchResult; the submatch result rows are read with the same REF_ID choice
        /// as DeleteMatchResultRow.
        /// </summary>
        public AdminMatchResultRow GetMatchResultRow(int matchId, ref AdminMatchResult matchResult, AdminMatchResultRow matchResultRow)
        {
            IAdminReference[] matchSportReferences = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, AdminDataType.Event);
            Sport sport = (Sport)AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Event, matchSportReferences[0].NetsportId, AdminDataType.Sport)[0].NetsportId;

            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@TYPE_NU", (int)matchResult.Type);

            switch (matchResult.Type)
            {
                case MatchType.Player:
                    query.CreateParameter("@REF_ID", matchResultRow.Player.NetsportId);
                    break;
                case MatchType.Team:
                    query.CreateParameter("@REF_ID", matchResultRow.Team.NetsportId);
                    break;
            }

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_SUBMATCH_RESULT);

            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];
                // Status and minutes from the first row are written into the matchResult object
                // the caller passed, before the sport switch, so they are updated even when the
                // sport has no branch and null is returned.
                if (row["LST_ID"] != DBNull.Value) matchResult.Status = (int)row["LST_ID"];
                if (row["MAI_STATUSMINUTE_NU"] != DBNull.Value) matchResult.StatusMinute = (int)row["MAI_STATUSMINUTE_NU"];
                if (row["MAI_TOTALMINUTE_NU"] != DBNull.Value) matchResult.TotalMinute = (int)row["MAI_TOTALMINUTE_NU"];
            }

            // create new instance to avoid problems on reference
            AdminMatchResultRow newMatchResultRow;

            // Each branch copies player and team into a new row, sets the separators and any extra
            // result columns, and then parses the first row's result string. The extra columns
            // must be added before parsing, because they decide how many leading pieces the parser
            // assigns to them.
            switch (sport)
            {
                case Sport.Athletics:
                case Sport.Swimming:
                case Sport.Rowing:
                case Sport.Canoeing:
                case Sport.Triathlon:
                case Sport.Gymnastics:
                case Sport.Diving:
                case Sport.SpeedSkating:
                case Sport.Luge:
                case Sport.Bobsleigh:
                case Sport.Skeleton:
                    // Sports with submatches get a row whose submatch list is built from SUM_ID
                    // and SUBSUM_ID before the result string is split, with "/" both between
                    // submatch values and before the totals.
                    newMatchResultRow = new AdminMatchResultRowWithSubmatches();
                    newMatchResultRow.Player = matchResultRow.Player;
                    newMatchResultRow.Team = matchResultRow.Team;
                    (newMatchResultRow as AdminMatchResultRowWithSubmatches).Separator = "/";
                    (newMatchResultRow as AdminMatchResultRowWithSubmatches).SubMatchSeparator = "/";

                    FillSubmatchStructure(rows, newMatchResultRow as AdminMatchResultRowWithSubmatches);
                    FillResultRowWithSubmatches(rows, newMatchResultRow as AdminMatchResultRowWithSubmatches);
                    return newMatchResultRow;
                case Sport.Cycling:
                    newMatchResultRow = new AdminMatchResultRowWithSubmatches();
                    newMatchResultRow.Player = matchResultRow.Player;
                    newMatchResultRow.Team = matchResultRow.Team;
                    // Cycling adds a "Total Shots" column and uses "+" between submatch values,
                    // while the totals at the end stay separated by "/".
                    newMatchResultRow.ExtraColumns.Add(new[] { "Total Shots", null });
                    (newMatchResultRow as AdminMatchResultRowWithSubmatches).Separator = "/";
                    (newMatchResultRow as AdminMatchResultRowWithSubmatches).SubMatchSeparator = "+";

                    FillSubmatchStructure(rows, newMatchResultRow as AdminMatchResultRowWithSubmatches);
                    FillResultRowWithSubmatches(rows, newMatchResultRow as AdminMatchResultRowWithSubmatches);
                    return newMatchResultRow;
                case Sport.AlpineSkiing:
                    newMatchResultRow = new AdminMatchResultRowWithSubmatches();
                    newMatchResultRow.Player = matchResultRow.Player;
                    newMatchResultRow.Team = matchResultRow.Team;
                    newMatchResultRow.ExtraColumns.Add(new[] { "Total Distance", null });
                    (newMatchResultRow as AdminMatchResultRowWithSubmatches).Separator = "/";
                    (newMatchResultRow as AdminMatchResultRowWithSubmatches).SubMatchSeparator = "/";
                    FillSubmatchStructure(rows, newMatchResultRow as AdminMatchResultRowWithSubmatches);
                    // A "Points" slot is added to every submatch after the structure is built and
                    // before parsing, so each submatch receives one more piece of the result
                    // string.
                    foreach (AdminMatchResultRowSubmatch s in (newMatchResultRow as AdminMatchResultRowWithSubmatches).SubMatchResultList)
                    {
                        s.ResultStrings.Add(new[] { "Points", null });
                    }
                    FillResultRowWithSubmatches(rows, newMatchResultRow as AdminMatchResultRowWithSubmatches);
                    return newMatchResultRow;
                case Sport.Motorsports:
                case Sport.Equestrianism:
                case Sport.Sailing:
                case Sport.Formula1:
                case Sport.MotoGP:
                case Sport.Superbikes:
                case Sport.Rally:
                case Sport.Endurance:
                case Sport.IndyCar:
                case Sport.Nascar:
                case Sport.Karting:
                case Sport.Speedway:
                case Sport.Motocross:
                    // Motor, equestrian and sailing sports use a flat row: the first "/" piece
                    // fills "Laps", then the total and the difference follow.
                    newMatchResultRow = new AdminMatchResultRow();
                    newMatchResultRow.Player = matchResultRow.Player;
                    newMatchResultRow.Team = matchResultRow.Team;
                    newMatchResultRow.ExtraColumns.Add(new[] { "Laps", null });
                    FillResultRow(rows, newMatchResultRow);
                    return newMatchResultRow;
                case Sport.Skiing:
                case Sport.NordicCombinedSkiing:
                case Sport.CrossCountrySkiing:
                case Sport.SkiJumping:
                    // Skiing sports have no extra columns, so the first piece of the result string
                    // is the total and the second is the difference.
                    newMatchResultRow = new AdminMatchResultRow();
                    newMatchResultRow.Player = matchResultRow.Player;
                    newMatchResultRow.Team = matchResultRow.Team;
                    FillResultRow(rows, newMatchResultRow);
                    return newMatchResultRow;
                case Sport.Shooting:
                    newMatchResultRow = new AdminMatchResultRow();
                    newMatchResultRow.Player = matchResultRow.Player;
                    newMatchResultRow.Team = matchResultRow.Team;
                    newMatchResultRow.ExtraColumns.Add(new[] { "Record", null });
                    // Shooting adds a "Record" column and merges the middle pieces into the total
                    // string.
                    FillResultRow(rows, newMatchResultRow, true);
                    return newMatchResultRow;
                case Sport.Golf:
                    newMatchResultRow = new AdminMatchResultRowWithSubmatches();
                    newMatchResultRow.Player = matchResultRow.Player;
                    newMatchResultRow.Team = matchResultRow.Team;
                    newMatchResultRow.ExtraColumns.Add(new[] { "To Par", null });
                    (newMatchResultRow as AdminMatchResultRowWithSubmatches).Separator = "/";
                    (newMatchResultRow as AdminMatchResultRowWithSubmatches).SubMatchSeparator = "/";
                    FillSubmatchStructure(rows, newMatchResultRow as AdminMatchResultRowWithSubmatches);
                    FillResultRowWithSubmatches(rows, newMatchResultRow as AdminMatchResultRowWithSubmatches);
                    return newMatchResultRow;
                // Returns null for any sport not listed, after matchResult has already been
                // updated.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a two-level submatch tree from rows that repeat submatch and sub-submatch ids. It
        /// starts a new top entry whenever SUM_ID changes, so the rows must arrive grouped by
        /// SUM_ID and, within it, by SUBSUM_ID; a SUM_ID that appears again later starts a second
        /// entry. Rows whose SUM_ID is null are skipped.
        /// </summary>
        private static void FillSubmatchStructure(DataRowCollection rows, AdminMatchResultRowWithSubmatches rws)
        {
            if (rows != null && rows.Count > 0)
            {
                AdminMatchResultRowSubmatch mainSubMatchResultRow = null;
                AdminMatchResultRowSubmatch subSubMatchResultRow = null;

                foreach (DataRow row in rows)
                {
                    if (row["SUM_ID"] != DBNull.Value)
                    {
                        int sub_match_id = (int)row["SUM_ID"];
                        // A new SUM_ID closes the current entry: its pending sub-submatch is added
                        // to it, the entry is added to the row's list, and a fresh entry takes the
                        // new id, optional external id and name.
                        if (mainSubMatchResultRow == null || mainSubMatchResultRow.NetsportId != sub_match_id)
                        {
                            if (mainSubMatchResultRow != null)
                            {
                                if (subSubMatchResultRow != null)
                                {
                                    mainSubMatchResultRow.SubMatchResultList.Add(subSubMatchResultRow);
                                    subSubMatchResultRow = null;
                                }
                                rws.SubMatchResultList.Add(mainSubMatchResultRow);
                            }

                            mainSubMatchResultRow = new AdminMatchResultRowSubmatch();
                            mainSubMatchResultRow.NetsportId = sub_match_id;
                            if (row["EXTERNAL_SUM_ID"] != DBNull.Value) mainSubMatchResultRow.ExternalId = (int)row["EXTERNAL_SUM_ID"];
                            mainSubMatchResultRow.Name = (string)row["SUM_NAME_CH"];
                        }
                        int? sub_sub_match_id = null;
                        if (row["SUBSUM_ID"] != DBNull.Value)
                        {
                            sub_sub_match_id = (int)row["SUBSUM_ID"];
                        }
                        // A row that repeats the pending sub-submatch id is skipped. For example
                        // rows (1,10), (1,10), (1,11), (2,none) give entry 1 holding
                        // sub-submatches 10 and 11, then entry 2 with none.
                        if (subSubMatchResultRow != null)
                        {
                            if (subSubMatchResultRow.NetsportId == sub_sub_match_id)
                            {
                                continue;
                            }
                            mainSubMatchResultRow.SubMatchResultList.Add(subSubMatchResultRow);
                        }

                        // A row without SUBSUM_ID clears the pending sub-submatch, so a null sub
                        // id never creates a child entry.
                        if (sub_sub_match_id != null)
                        {
                            subSubMatchResultRow = new AdminMatchResultRowSubmatch();
                            subSubMatchResultRow.NetsportId = (int)sub_sub_match_id;
                            if (row["SUBSUM_EXTERNAL_SUM_ID"] != DBNull.Value) subSubMatchResultRow.ExternalId = (int)row["SUBSUM_EXTERNAL_SUM_ID"];
                            subSubMatchResultRow.Name = (string)row["SUBSUM_NAME_CH"];
                        }
                        else
                        {
                            subSubMatchResultRow = null;
                        }
                    }
                }
                // After the loop the last open entry and its pending child are flushed, since the
                // loop only adds an entry when it sees the next SUM_ID.
                if (mainSubMatchResultRow != null)
                {
                    if (subSubMatchResultRow != null)
                    {
                        mainSubMatchResultRow.SubMatchResultList.Add(subSubMatchResultRow);
                    }
                    rws.SubMatchResultList.Add(mainSubMatchResultRow);
                }
            }
        }

        /// <summary>
        /// Splits the first row's result string into submatch values, extra columns, a total and a
        /// difference. Pieces are consumed in order from the front: one per result slot of each
        /// submatch, then the extra columns, then total and difference. Only the position and
        /// result string of the first row are used.
        /// </summary>
        private static void FillResultRowWithSubmatches(DataRowCollection rows, AdminMatchResultRowWithSubmatches rws)
        {
            if (rows != null && rows.Count > 0)
            {
                if (rows[0]["PIR_POSITION_NU"] != DBNull.Value) rws.Position = (int)rows[0]["PIR_POSITION_NU"];
                if (rows[0]["PIR_RESULT_CH"] != DBNull.Value)
                {
                    string result_string = (string)rows[0]["PIR_RESULT_CH"];
                    int index = 0;

                    if (rws.SubMatchResultList != null && rws.SubMatchResultList.Count > 0)
                    {
                        // Splitting keeps empty pieces, so "70//68" yields three pieces and an
                        // empty slot value.
                        string[] result_string_array = result_string.Split(new[] { rws.SubMatchSeparator }, StringSplitOptions.None);

                        for (int i = 0; i < rws.SubMatchResultList.Count; i++)
                        {
                            if (index < result_string_array.Length)
                            {
                                // For every submatch except the last, each slot takes the next
                                // piece and that piece plus one sub-separator are cut from the
                                // front of the working string.
                                if (i != rws.SubMatchResultList.Count - 1)
                                {
                                    for (int j = 0; j < rws.SubMatchResultList[i].ResultStrings.Count; j++)
                                    {
                                        rws.SubMatchResultList[i].ResultStrings[j][1] = result_string_array[index++];
                                        result_string = result_string.Remove(0, rws.SubMatchResultList[i].ResultStrings[j][1].Length + rws.SubMatchSeparator.Length);
                                    }
                                }
                                else
                                {
                                    for (int j = 0; j < rws.SubMatchResultList[i].ResultStrings.Count; j++)
                                    {
                                        if (j != rws.SubMatchResultList[i].ResultStrings.Count - 1)
                                        {
                                            rws.SubMatchResultList[i].ResultStrings[j][1] = result_string_array[index++];
                                            result_string = result_string.Remove(0, rws.SubMatchResultList[i].ResultStrings[j][1].Length + rws.SubMatchSeparator.Length);
                                        }
                                        else
                                        {
                                            // The last slot of the last submatch is read by
                                            // splitting what remains on the main separator,
                                            // because the totals that follow use that separator.
                                            // For Golf with one slot per submatch,
                                            // "70/68/-4/138/2" gives 70 and 68 to the two
                                            // submatches, then "-4/138/2" remains.
                                            result_string_array = result_string.Split(new[] { rws.Separator }, StringSplitOptions.None);
                                            rws.SubMatchResultList[i].ResultStrings[j][1] = result_string_array[0];
                                            result_string = result_string.Remove(0, rws.SubMatchResultList[i].ResultStrings[j][1].Length + rws.Separator.Length);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    {
                        // The remainder is split on the main separator. Continuing the Golf
                        // example, "-4" fills "To Par", "138" becomes TotalString and "2" becomes
                        // DiffString; a missing piece leaves that field unset.
                        string[] result_string_array = result_string.Split(new[] { rws.Separator }, StringSplitOptions.None);
                        index = 0;

                        if (rws.ExtraColumns != null && rws.ExtraColumns.Count > 0)
                        {
                            foreach (var column in rws.ExtraColumns)
                            {
                                if (index >= result_string_array.Length)
                                {
                                    break;
                                }

                                column[1] = result_string_array[index++];
                            }
                        }
                        if (index < result_string_array.Length)
                        {
                            rws.TotalString = result_string_array[index++];
                        }
                        if (index < result_string_array.Length)
                        {
                            rws.DiffString = result_string_array[index];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls the three-argument version without merging the total string.
        /// </summary>
        private static void FillResultRow(DataRowCollection rows, AdminMatchResultRow rws)
        {
            FillResultRow(rows, rws, false);
        }

        /// <summary>
        /// Parses a flat result string split on "/" into extra columns, a total and a difference.
        /// With mergeTotalString, every piece between the total and the last one is appended to the
        /// total with "/". For example, with one extra column, "1/580/12/99/3" gives total
        /// "580/12/99" and difference "3"; without merging it gives total "580" and difference
        /// "12".
        /// </summary>
        private static void FillResultRow(DataRowCollection rows, AdminMatchResultRow rws, bool mergeTotalString)
        {
            if (rows != null && rows.Count > 0)
            {
                if (rows[0]["PIR_POSITION_NU"] != DBNull.Value) rws.Position = (int)rows[0]["PIR_POSITION_NU"];
                if (rows[0]["PIR_RESULT_CH"] != DBNull.Value)
                {
                    string result_string = (string)rows[0]["PIR_RESULT_CH"];
                    int index = 0;

                    string[] result_string_array = result_string.Split(new[] { "/" }, StringSplitOptions.None);
                    index = 0;

                    if (rws.ExtraColumns != null && rws.ExtraColumns.Count > 0)
                    {
                        foreach (var column in rws.ExtraColumns)
                        {
                            if (index >= result_string_array.Length)
                            {
                                break;
                            }

                            column[1] = result_string_array[index++];
                        }
                    }
                    if (index < result_string_array.Length)
                    {
                        rws.TotalString = result_string_array[index++];
                    }
                    if (mergeTotalString)
                    {
                        while (index < result_string_array.Length - 1)
                        {
                            rws.TotalString += "/" + result_string_array[index++];
                        }
                    }
                    if (index < result_string_array.Length)
                    {
                        rws.DiffString = result_string_array[index];
                    }
                }
            }
        }

        #endregion

        #region Manage match action

        /// <summary>
        /// Lists the actions of a match in the given language. The action-type filter is sent only
        /// when ids are given, and the method returns null rather than an empty array when nothing
        /// is found.
        /// </summary>
        public AdminMatchAction[] GetMatchActions(int matchId, AdminLanguage language, int[] actionTypeIds)
        {
            var query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            if (actionTypeIds != null && actionTypeIds.Length > 0)
            {
                // The type ids go into a one-column integer table built by
                // CreateParameterDatatable.
                query.CreateParameter("@LEL_UNITVALUES", Query.CreateParameterDatatable(DataTableHelper.TVP_INT, actionTypeIds, new int[0]));
            }

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_ACTION);
            if (rows != null && rows.Count > 0)
            {
                AdminMatchAction[] matchActions = new AdminMatchAction[rows.Count];
                for (int i = 0; i < matchActions.Length; i++)
                {
                    AdminMatchAction action = BuildMatchActionFromDataRow(rows[i], language);
                    matchActions[i] = action;
                }
                return matchActions;
            }
            return null;
        }

        /// <summary>
        /// Reads one action by its own id or by its external id through the same procedure as
        /// GetMatchActions; an id that is not given is sent as -1.
        /// </summary>
        public AdminMatchAction GetMatchAction(int? netsportActionId, int? externalActionId, AdminLanguage language)
        {
            var query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            query.CreateParameter("@LEL_ID", Query.GetSqlValue((int?)netsportActionId ?? -1));
            query.CreateParameter("@EXT_ID", Query.GetSqlValue((int?)externalActionId ?? -1));

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_ACTION);
            if (rows != null && rows.Count > 0)
            {
                return BuildMatchActionFromDataRow(rows[0], language);
            }
            return null;
        }

        /// <summary>
        /// Maps one action row. LAI_ID, LEL_ID, LEL_UNITVALUE_NU, LST_ID and the match column are
        /// read without null checks and must be present; the other columns are optional.
        /// </summary>
        private static AdminMatchAction BuildMatchActionFromDataRow(DataRow row, AdminLanguage language)
        {
            var action = new AdminMatchAction();
            action.Code = (int)row["LAI_ID"];
            if (row["ELT_LABEL_CH"] != DBNull.Value) action.Name = (string)row["ELT_LABEL_CH"];
            action.NetsportId = (int)row["LEL_ID"];
            if (row["EXT_ID"] != DBNull.Value) action.ExternalId = (int)row["EXT_ID"];
            // The unit value arrives as a decimal and is converted to int, which truncates toward
            // zero.
            action.Value = (int)(decimal)row["LEL_UNITVALUE_NU"];
            if (row["LEL_TIMESORT_NU"] != DBNull.Value) action.TimeSort = (int)row["LEL_TIMESORT_NU"];
            if (row["LEL_ACTIONNR_NU"] != DBNull.Value) action.ActionNumber = (int)row["LEL_ACTIONNR_NU"];
            action.Status = (int)row["LST_ID"];
            action.MatchId = (int)row[QueryHelper.GetTypeString(AdminDataType.Match)];
            // Player, substitute player and team are each loaded as localized entities with a
            // separate call, so a list of actions costs up to three extra lookups per action.
            if (row[QueryHelper.GetTypeString(AdminDataType.Player)] != DBNull.Value) action.Player = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Player, (int)row[QueryHelper.GetTypeString(AdminDataType.Player)], language);
            if (row["SUB_" + QueryHelper.GetTypeString(AdminDataType.Player)] != DBNull.Value) action.SubPlayer = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Player, (int)(row["SUB_" + QueryHelper.GetTypeString(AdminDataType.Player)]), language);
            if (row[QueryHelper.GetTypeString(AdminDataType.Team)] != DBNull.Value) action.Team = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Team, (int)row[QueryHelper.GetTypeString(AdminDataType.Team)], language);
            if (row["LEL_CORRELATE_ID"] != DBNull.Value) action.CorrelateId = (int)row["LEL_CORRELATE_ID"];
            if (row["PITCH_POSITION_X_NU"] != DBNull.Value) action.PitchPositionX = (int)row["PITCH_POSITION_X_NU"];
            if (row["PITCH_POSITION_Y_NU"] != DBNull.Value) action.PitchPositionY = (int)row["PITCH_POSITION_Y_NU"];
            if (row["GOAL_POSITION_Y_NU"] != DBNull.Value) action.GoalPositionY = (int)row["GOAL_POSITION_Y_NU"];
            if (row["GOAL_POSITION_Z_NU"] != DBNull.Value) action.GoalPositionZ = (int)row["GOAL_POSITION_Z_NU"];
            return action;
        }

        /// <summary>
        /// Inserts or updates an action. Optional ids, time sort, action number and correlation
        /// fields are simply left out when unset, while team, status, substitute and positions are
        /// always sent with a fixed value when missing.
        /// </summary>
        public void SaveMatchAction(AdminMatchAction action)
        {
            var query = new Query();
            if (action.NetsportId.HasValue) query.CreateParameter("@LEL_ID", action.NetsportId.Value);
            if (action.ExternalId.HasValue) query.CreateParameter("@EXT_ID", action.ExternalId.Value);
            query.CreateParameter("@LAI_ID", action.Code);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), action.MatchId);
            if (action.Player != null) query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), action.Player.NetsportId);
            // A missing team is sent as -1 through Query.GetSqlValue, while a missing player is
            // not sent at all.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), Query.GetSqlValue((action.Team == null) ? -1 : action.Team.NetsportId));
            query.CreateParameter("@LEL_UNITVALUE_NU", action.Value);
            if (action.TimeSort.HasValue) query.CreateParameter("@LEL_TIMESORT_NU", action.TimeSort);
            if (action.ActionNumber.HasValue) query.CreateParameter("@LEL_ACTIONNR_NU", action.ActionNumber);
            query.CreateParameter("@LST_ID", action.Status ?? 0);
            // The substitute parameter is always present: the substitute's id, or 0 when there is
            // none.
            if (action.SubPlayer != null) query.CreateParameter("@SUB_" + QueryHelper.GetTypeString(AdminDataType.Player), action.SubPlayer.NetsportId);
            else query.CreateParameter("@SUB_" + QueryHelper.GetTypeString(AdminDataType.Player), 0);
            if (action.CorrelateId.HasValue) query.CreateParameter("@LEL_CORRELATE_ID", action.CorrelateId);
            if (action.CorrelateNumber.HasValue) query.CreateParameter("@LEL_CORRELATE_NU", action.CorrelateNumber);
            // Each missing pitch or goal coordinate is sent as -1 through Query.GetSqlValue.
            query.CreateParameter("@PITCH_POSITION_X_NU", Query.GetSqlValue(action.PitchPositionX ?? -1));
            query.CreateParameter("@PITCH_POSITION_Y_NU", Query.GetSqlValue(action.PitchPositionY ?? -1));
            query.CreateParameter("@GOAL_POSITION_Y_NU", Query.GetSqlValue(action.GoalPositionY ?? -1));
            query.CreateParameter("@GOAL_POSITION_Z_NU", Query.GetSqlValue(action.GoalPositionZ ?? -1));
            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_MATCH_ACTION);
        }

        /// <summary>
        /// Removes one position record from an action, chosen by the action id and a position code.
        /// </summary>
        public void DeleteMatchActionPosition(int netsportActionId, int positionCode)
        {
            var query = new Query();
            query.CreateParameter("@LEL_ID", Query.GetSqlValue(netsportActionId));
            query.CreateParameter("@POSITION_CODE_NU", Query.GetSqlValue(positionCode));
            query.ExecuteProcedure(Database.SportsDAPI, PD_ADMIN_MATCH_ACTION_POSITION);
        }

        /// <summary>
        /// Deletes an action by its own id or its external id; an id that is not given is sent as
        /// -1.
        /// </summary>
        public void DeleteMatchAction(int? netsportActionId, int? externalActionId)
        {
            var query = new Query();
            query.CreateParameter("@LEL_ID", Query.GetSqlValue(netsportActionId ?? -1));
            query.CreateParameter("@EXT_ID", Query.GetSqlValue(externalActionId ?? -1));
            query.ExecuteProcedure(Database.SportsDAPI, PD_ADMIN_MATCH_ACTION);
        }

        #endregion

        #region Manage group time gap

        /// <summary>
        /// Saves one group time-gap entry of a match. The match, group and group-person ids sent
        /// here are the same three keys DeleteGroupTimeGap uses to remove it.
        /// </summary>
        public void SaveGroupTimeGap(AdminGroupTimeGap group)
        {
            var query = new Query();
            query.CreateParameter("@MAI_ID", group.MatchId);
            query.CreateParameter("@GTG_ID", group.GroupId);
            query.CreateParameter("@GTG_PEI_ID", group.GroupPersonId);
            // Player, team, group size, deficit, max lead and attack kilometre values go through
            // Query.GetSqlValue, while the sort numbers and description codes are sent as they
            // are.
            query.CreateParameter("@PEI_ID", Query.GetSqlValue(group.PlayerId));
            query.CreateParameter("@TIN_ID", Query.GetSqlValue(group.TeamId));
            query.CreateParameter("@GTG_SORT_NU", group.GroupSort);
            query.CreateParameter("@GTG_DESCRIPTION_CODE", group.GroupDescriptionCode);
            query.CreateParameter("@GTG_SIZE_NU", Query.GetSqlValue(group.GroupSize));
            query.CreateParameter("@GTG_DEFICIT_NU", Query.GetSqlValue(group.Deficit));
            query.CreateParameter("@GTG_MAX_LEAD_NU", Query.GetSqlValue(group.MaxLead));
            query.CreateParameter("@GTG_START_ATTACK_KM_NU", Query.GetSqlValue(group.StartAttackAfterKm));
            query.CreateParameter("@GTG_PEI_SORT_NU", group.GroupPersonSort);
            query.CreateParameter("@GTG_PEI_DESCRIPTION_CODE", group.GroupPersonDescriptionCode);

            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_GROUP_TIME_GAP);
        }

        public void DeleteGroupTimeGap(int matchId, int groupId, int groupPersonId)
        {
            var query = new Query();
            query.CreateParameter("@MAI_ID", matchId);
            query.CreateParameter("@GTG_ID", groupId);
            query.CreateParameter("@GTG_PEI_ID", groupPersonId);

            query.ExecuteProcedure(Database.SportsDAPI, PD_ADMIN_GROUP_TIME_GAP);
        }

        #endregion

        #region Manage submatch

        /// <summary>
        /// Finds the submatch id for an external id; returns null when no row or a null id comes
        /// back.
        /// </summary>
        public int? GetSubMatchNetsportId(int externalId)
        {
            var query = new Query();
            query.CreateParameter("@EXTERNAL_SUM_ID", externalId);

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_SUBMATCH_ID);
            if (rows != null && rows.Count > 0)
            {
                if (rows[0]["SUM_ID"] != DBNull.Value)
                {
                    return (int)rows[0]["SUM_ID"];
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the container match of a submatch by its own id, its external id or both; an id
        /// that is not given is left out of the call. Returns null when nothing is found.
        /// </summary>
        public int? GetContainerMatchNetsportId(int? netsportSubMatchId, int? externalSubMatchId)
        {
            var query = new Query();
            if (netsportSubMatchId.HasValue)
                query.CreateParameter("@SUM_ID", netsportSubMatchId.Value);
            if (externalSubMatchId.HasValue)
                query.CreateParameter("@EXTERNAL_SUM_ID", externalSubMatchId.Value);

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_SUBMATCH_CONTAINER_MATCH_ID);
            if (rows != null && rows.Count > 0)
            {
                if (rows[0]["CONTAINER_MAI_ID"] != DBNull.Value)
                {
                    return (int)rows[0]["CONTAINER_MAI_ID"];
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts or updates a submatch under a container match and optionally under a container
        /// submatch. Every optional reference is sent only when it is set.
        /// </summary>
        public void SaveSubMatch(AdminSubMatch subMatch, AdminUserListable user)
        {
            var query = new Query();
            if (subMatch.NetsportId.HasValue) query.CreateParameter("@SUM_ID", subMatch.NetsportId.Value);
            if (subMatch.ExternalId.HasValue) query.CreateParameter("@EXTERNAL_SUM_ID", subMatch.ExternalId.Value);
            query.CreateParameter("@CONTAINER_MAI_ID", subMatch.ContainerMatchId);
            if (subMatch.ContainerSubMatchId.HasValue) query.CreateParameter("@CONTAINER_SUM_ID", subMatch.ContainerSubMatchId.Value);
            // Event is dereferenced without a null check, so a submatch must always carry an
            // event.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), subMatch.Event.NetsportId);
            if (subMatch.Round != null) query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Round), subMatch.Round.NetsportId);
            if (subMatch.Group != null) query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Group), subMatch.Group.NetsportId);
            if (subMatch.Gender != null) query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Gender), subMatch.Gender.NetsportId);
            if (subMatch.Discipline != null) query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Discipline), subMatch.Discipline.NetsportId);
            if (subMatch.Venue != null) query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Venue), subMatch.Venue.NetsportId);
            query.CreateParameter("@SUM_ORDER_NU", subMatch.Order);
            if (subMatch.Date.HasValue) query.CreateParameter("@SUM_DATE_DT", subMatch.Date.Value, DbType.DateTime);
            query.CreateParameter("@SUM_NAME_CH", subMatch.Name);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_SUBMATCH);
        }

        public void DeleteSubMatch(int? netsportSubMatchId, int? externalSubMatchId, AdminUserListable user)
        {
            var query = new Query();
            query.CreateParameter("@SUM_ID", Query.GetSqlValue(netsportSubMatchId ?? -1));
            query.CreateParameter("@EXTERNAL_SUM_ID", Query.GetSqlValue(externalSubMatchId ?? -1));
            query.CreateParameter("@USL_ID", user.NetsportId);

            query.ExecuteProcedure(Database.SportsDAPI, PD_ADMIN_SUBMATCH);
        }

        #endregion

        #region LiveBox

        /// <summary>
        /// Reads the livebox data of one match; returns null when the procedure gives no row.
        /// </summary>
        public AdminMatchLivebox GetLiveboxMatch(AdminLanguage language, int matchId)
        {
            var query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_LIVEBOX);

            AdminMatchLivebox match = null;
            if (rows != null && rows.Count > 0)
            {
                match = BuildAdminMatchLiveboxFromDataRow(language, rows[0]);
            }
            return match;
        }

        /// <summary>
        /// Reads the livebox matches for a language, filtered by date only when one is given.
        /// Returns null rather than an empty array when there are none.
        /// </summary>
        public AdminMatchLivebox[] GetLiveboxMatches(AdminLanguage language, DateTime? date)
        {
            var query = new Query();
            query.CreateParameter("@LAN_ID", (int)language);
            if (date != null) query.CreateParameter("@DATE", Query.GetSqlValue(date.Value));

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_LIVEBOX);

            AdminMatchLivebox[] matches = null;
            if (rows != null && rows.Count > 0)
            {
                matches = new AdminMatchLivebox[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    matches[i] = BuildAdminMatchLiveboxFromDataRow(language, rows[i]);
                }
            }
            return matches;
        }

        /// <summary>
        /// Updates the livebox settings of several matches in one call; a null or empty array sends
        /// nothing.
        /// </summary>
        public void SaveLiveboxMatches(AdminMatchLivebox[] matches, AdminUserListable user)
        {
            if (matches != null && matches.Length > 0)
            {
                var query = new Query();
                object[][] tvp_int = new object[matches.Length][];
                for (int i = 0; i < matches.Length; i++)
                {
                    // Each table row holds match id, language, livebox order, livebox type and
                    // picture id in that order, matching TVP_INT_INT_INT_INT_INT; a match without
                    // a picture puts null in the last column.
                    tvp_int[i] = new object[] { matches[i].NetsportId, (int)matches[i].Language, matches[i].LiveboxOrder, matches[i].LiveboxType, matches[i].Picture != null ? matches[i].Picture.NetsportId : (int?)null };
                }
                query.CreateParameter("@TVP_LIVEBOX", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_INT_INT, tvp_int));

                query.ExecuteProcedure(Database.SportsDAPI, PU_ADMIN_MATCH_LIVEBOX);
            }
        }

        #endregion

        #region Match period management

        /// <summary>
        /// Removes the period time record of a match for one status.
        /// </summary>
        public void DeleteMatchPeriodTime(int matchId, int statusId)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@LST_ID", statusId);

            query.ExecuteProcedure(Database.SportsDAPI, PD_ADMIN_MATCH_PERIOD_TIME);
        }

        /// <summary>
        /// Adds a period time record for a match and status; start, end and both current-period
        /// durations go through Query.GetSqlValue and may be null.
        /// </summary>
        public void InsertMatchPeriodTime(int matchId, int statusId, DateTime? startTime, DateTime? endTime, long? currentPeriodTimeNotPlayed, long? currentPeriodTimePlayed)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@LST_ID", statusId);
            query.CreateParameter("@MPT_STARTTIME_DT", Query.GetSqlValue(startTime));
            query.CreateParameter("@MPT_ENDTIME_DT", Query.GetSqlValue(endTime));
            query.CreateParameter("@MAI_CURRENTPERIODTIMEPLAYED_NU", Query.GetSqlValue(currentPeriodTimePlayed));
            query.CreateParameter("@MAI_CURRENTPERIODTIMENOTPLAYED_NU", Query.GetSqlValue(currentPeriodTimeNotPlayed));

            query.ExecuteProcedure(Database.SportsDAPI, PI_ADMIN_MATCH_PERIOD_TIME);
        }

        #endregion

        #region autolinks

        /// <summary>
        /// Turns the participant references into one-column rows of their ids and passes them on; a
        /// null participants list throws when its Count is read.
        /// </summary>
        public List<AdminAutolinksEntity> GetLinkedMatches(int eventId, AdminDataType type, List<AdminEntityReference> participants, AdminLanguage language)
        {
            List<object[]> tvp_int = new List<object[]>(participants.Count);
            for (int i = 0; i < participants.Count; i++)
            {
                tvp_int.Add(new object[] { participants[i].NetsportId });
            }
            return GetLinkedMatches(eventId, type, tvp_int, language);
        }

        /// <summary>
        /// Finds matches of an event that involve the given participants, for autolink suggestions.
        /// Any type other than Team is sent as Player.
        /// </summary>
        private List<AdminAutolinksEntity> GetLinkedMatches(int eventId, AdminDataType type, List<object[]> participants, AdminLanguage language)
        {
            var query = new Query();
            query.CreateParameter("@SPE_ID", eventId);
            query.CreateParameter("@LAN_ID", (int)language);

            if (type == AdminDataType.Team)
            {
                query.CreateParameter("@TYP_ID", Query.GetSqlValue((int)AdminDataType.Team));
            }
            else
            {
                query.CreateParameter("@TYP_ID", Query.GetSqlValue((int)AdminDataType.Player));
            }

            // The participant ids are sent as a one-column integer table in the order the caller
            // gave them.
            DataTable participantsTable = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, participants.ToArray());
            query.CreateParameter("@PARTICIPANTS", participantsTable);

            DataRowCollection rows = query.GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_PARTICIPANTS);
            List<AdminAutolinksEntity> result = new List<AdminAutolinksEntity>();
            if (rows != null && rows.Count > 0)
            {
                foreach (DataRow row in rows)
                {
                    // Every entity is created with position 1, so the returned list carries no
                    // ranking between matches.
                    int position = 1;
                    AdminAutolinksEntity ent = new AdminAutolinksEntity(AdminDataType.Match, language, position);
                    ent.NetsportId = (int)row["MAI_ID"];
                    if (row["MAI_DATE_DT"] != DBNull.Value)
                    {
                        // In a custom .NET format "/" and ":" are the current culture's date and
                        // time separators, so the context text depends on the culture the code
                        // runs under.
                        string date = string.Format("{0:dd/MM/yyyy HH:mm}", (DateTime)row["MAI_DATE_DT"]);
                        ent.Context = date;
                    }
                    if (row["MAI_NAME_CH"] != DBNull.Value)
                    {
                        ent.LocalizedName = (string)row["MAI_NAME_CH"];
                    }

                    result.Add(ent);
                }
            }
            // Returns an empty list, never null, when no match is found.
            return result;
        }

        #endregion  

        #region Teamsheets

        /// <summary>
        /// Runs the lineup cleanup procedure for one match; only the match id is sent.
        /// </summary>
        public void CleanupDranelioLineup(int matchId)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.ExecuteProcedure(Database.SportsDAPI, PU_ADMIN_MATCH_CLEAN_LINEUP);
        }

        #endregion

        /// <summary>
        /// Maps one livebox row. Name, id, date, sport, event, livebox type and the last-modified
        /// columns are cast without null checks and must be present; livebox order, coverage and
        /// picture are optional.
        /// </summary>
        private static AdminMatchLivebox BuildAdminMatchLiveboxFromDataRow(AdminLanguage language, DataRow row)
        {
            // The modification record loads the user who last changed the row, so every row read
            // costs one user lookup plus sport and event lookups.
            var modificationInfo = new AdminUserDate(AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)row["LAST_MODIFIED_USL_ID"]), (DateTime)row["LAST_MODIFIED_DATE"]);
            var match = new AdminMatchLivebox(language, modificationInfo);
            match.OriginalNetsportName = (string)row["ORIG_NET_NAME"];
            match.LocalizedName = (string)row["MAI_NAME_CH"];
            match.NetsportId = (int)row["NETSPORT_ID"];
            match.Date = (DateTime)row["MAI_DATE_DT"];
            match.Sport = AdminFactoryHelper.AdminSportF.Get((int)row[QueryHelper.GetTypeString(AdminDataType.Sport)], language);
            match.Event = AdminFactoryHelper.AdminEventF.Get((int)row[QueryHelper.GetTypeString(AdminDataType.Event)], language);
            match.LiveboxType = (LiveboxType)row["MAI_LIVEBOXTYPE_NU"];
            if (row["MAI_LIVEORDER_NU"] != DBNull.Value) match.LiveboxOrder = (int)row["MAI_LIVEORDER_NU"];
            if (row["MAI_ISGCOVERAGE_NU"] != DBNull.Value) match.IsgCoverage = (int)row["MAI_ISGCOVERAGE_NU"];

            if (row[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
            {
                var pictureId = (int)row[QueryHelper.GetTypeString(AdminDataType.Picture)];
                if (pictureId > 0)
                {
                    match.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(pictureId);
                }
            }

            return match;
        }

        /// <summary>
        /// Adds the team and player link tables to a query. Only links allowed by
        /// AdminMatchEntity.EntityAuthorizedAssociations and of the matching type are used, and
        /// each of the four tables is added only when its list is not empty.
        /// </summary>
        private static void PrepareAssocQuery(Query query, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations)
        {
            object[][] tempTVP;

            List<MatchTeamAssociationInfo> removedTeams = new List<MatchTeamAssociationInfo>(AssociationHelper.GetAssociations<MatchTeamAssociationInfo>(removedAssociations, AdminMatchEntity.EntityAuthorizedAssociations, AdminDataType.Team));
            List<MatchTeamAssociationInfo> addedTeams = new List<MatchTeamAssociationInfo>(AssociationHelper.GetAssociations<MatchTeamAssociationInfo>(addedAssociations, AdminMatchEntity.EntityAuthorizedAssociations, AdminDataType.Team));

            List<MatchPlayerAssociationInfo> removedPlayers;
            List<MatchPlayerAssociationInfo> addedPlayers;
            if (removedTeams != null && removedTeams.Count > 0)
            {
                tempTVP = new object[removedTeams.Count][];
                for (int i = 0; i < removedTeams.Count; i++)
                {
                    // Removed teams and removed players are sent as one-column tables holding only
                    // the entity id.
                    tempTVP[i] = new object[] { removedTeams[i].Entity.NetsportId };
                }
                DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, tempTVP);
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED_TEAM", dt);
            }

            if (addedTeams != null && addedTeams.Count > 0)
            {
                tempTVP = new object[addedTeams.Count][];
                for (int i = 0; i < addedTeams.Count; i++)
                {
                    // Added teams send id, sequence and tactics, in the order of TVP_INT_INT_CHAR.
                    tempTVP[i] = new object[] { addedTeams[i].Entity.NetsportId, addedTeams[i].Sequence, addedTeams[i].Tactics };
                }
                DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_CHAR, tempTVP);
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED_TEAM", dt);
            }

            removedPlayers = new List<MatchPlayerAssociationInfo>(AssociationHelper.GetAssociations<MatchPlayerAssociationInfo>(removedAssociations, AdminMatchEntity.EntityAuthorizedAssociations, AdminDataType.Player));
            addedPlayers = new List<MatchPlayerAssociationInfo>(AssociationHelper.GetAssociations<MatchPlayerAssociationInfo>(addedAssociations, AdminMatchEntity.EntityAuthorizedAssociations, AdminDataType.Player));
            if (removedPlayers != null && removedPlayers.Count > 0)
            {
                tempTVP = new object[removedPlayers.Count][];
                for (int i = 0; i < removedPlayers.Count; i++)
                {
                    tempTVP[i] = new object[] { removedPlayers[i].Entity.NetsportId };
                }
                DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, tempTVP);
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED_PLAYER", dt);
            }

            if (addedPlayers != null && addedPlayers.Count > 0)
            {
                tempTVP = new object[addedPlayers.Count][];
                for (int i = 0; i < addedPlayers.Count; i++)
                {
                    // Added players send, in this order, captain flag, player id, team id or -1,
                    // detailed position, start sequence, default position or -1, position in
                    // tactics or -1, and shirt number, matching the bit-first layout of
                    // TVP_BIT_INT_INT_INT_INT_INT_INT_CHAR.
                    tempTVP[i] = new object[] {
                        addedPlayers[i].IsCaptain,
                        addedPlayers[i].Entity.NetsportId,
                        Query.GetSqlValue((addedPlayers[i].Team == null)? -1 : addedPlayers[i].Team.NetsportId),
                        addedPlayers[i].DetailedPosition,
                        addedPlayers[i].StartSequence,
                        Query.GetSqlValue(addedPlayers[i].DefaultPosition ?? -1),
                        Query.GetSqlValue(addedPlayers[i].PositionInTactics ?? -1),
                        Query.GetSqlValue(addedPlayers[i].ShirtNumber)
                    };
                }
                DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_BIT_INT_INT_INT_INT_INT_INT_CHAR, tempTVP);
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED_PLAYER", dt);
            }
        }

        /// <summary>
        /// Returns the ids of matches the procedure reports as having no event, as a new list that
        /// is empty when no rows come back.
        /// </summary>
        public List<int> FindMatchIdsWithoutEvent()
        {
            DataRowCollection rows = new Query().GetRowsFromSP(Database.SportsDAPI, PS_ADMIN_MATCH_WITHOUT_EVENT);
            if (rows.Count > 0)
            {
                List<int> result = new List<int>(rows.Count);
                foreach (DataRow row in rows)
                {
                    result.Add((int)row["MAI_ID"]);
                }
                return result;
            }
            return new List<int>();
        }

        /// <summary>
        /// Builds the list of names to save per language. A complete LocalizedNames dictionary is
        /// turned into translated entries directly; otherwise the base class builds the list.
        /// </summary>
        protected override List<BaseAdminEntityFactory.AdminLocalizedName> GetLocalizedNameList(AdminMatchEntity entity, bool isUpdate)
        {
            var allLanguages = (AdminLanguage[])Enum.GetValues(typeof(AdminLanguage));

            // A full set means one name for every language except NotSet and All. With fewer names, the
            // base list is used instead.
            if (entity.LocalizedNames != null && entity.LocalizedNames.Count == (allLanguages.Length - 2))
            {
                var result = new List<BaseAdminEntityFactory.AdminLocalizedName>();

                // The loop walks the enum in declaration order, so the entries follow that order
                // rather than the dictionary's, and it skips NotSet and any language without a
                // key. For example, if the enum had seven values, a full set would be five names.
                foreach (var lan in allLanguages)
                {
                    if (lan != AdminLanguage.NotSet && entity.LocalizedNames.ContainsKey(lan))
                    {
                        result.Add(new BaseAdminEntityFactory.AdminLocalizedName{ IsTranslated = true, Language = lan, Name = entity.LocalizedNames[lan] });
                    }
                }
                return result;
            }
            else
            {
                return base.GetLocalizedNameList(entity, isUpdate);
            }
        }
    }
}
