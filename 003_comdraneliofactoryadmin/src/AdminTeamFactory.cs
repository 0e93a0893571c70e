/*
 * Loads, saves and deletes teams in the admin database through stored procedures, each call built
 * on a fresh Query whose parameter names come from QueryHelper.GetTypeString. The base class
 * drives the lifecycle and calls the overrides here. SaveAdminObject writes the team row, its
 * unique associations and a translation table in one procedure call, then stores additional links
 * once the id is known, while SaveAdminObjectAssociations sends only player links and
 * FillAdminObject reads one row back into the entity. URL fragments are made unique per sport and
 * language by probing the database and appending a numeric suffix. Team honours, a sitemap lookup,
 * add-info settings and player-team association details are each served by their own procedure
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Supplies the team-specific procedure names, column mappings and hooks that the add-info
    /// factory base calls; it declares no fields besides constants, so each method works only from
    /// its arguments and the database.
    /// </summary>
    public class AdminTeamFactory : BaseAdminEntityAddInfoFactory<AdminTeamEntity>
    {
        #region private const string

        /// <summary>
        /// Names passed to the Query calls: PS_ names are read with GetRowsFromSP, PI_ names write
        /// and PD_ names delete; PI_ADMIN_TEAM serves both creation and edit.
        /// </summary>
        private const string PS_ADMIN_TEAM = "V6PS_ADMIN_TEAM";
        private const string PD_ADMIN_TEAM = "V6PD_ADMIN_TEAM";
        private const string PI_ADMIN_TEAM = "V6PI_ADMIN_TEAM";
        private const string PS_ADMIN_TEAM_URL = "V6PS_ADMIN_TEAM_URL";
        private const string PD_ADMIN_TEAM_HONOUR = "V6PD_ADMIN_TEAM_HONOUR";
        private const string PI_ADMIN_TEAM_HONOUR = "V6PI_ADMIN_TEAM_HONOUR";
        private const string PS_ADMIN_TEAM_ADD_INFO = "V6PS_ADMIN_TEAM_ADD_INFO";
        private const string PU_ADMIN_TEAM_ADD_INFO = "V6PU_ADMIN_TEAM_ADD_INFO";
        private const string PS_ADMIN_TEAM_SHORT_FOR_SITEMAP = "V6PS_ADMIN_TEAM_SHORT_FOR_SITEMAP";
        private const string PS_ADMIN_PLAYER_TEAM_ASSOC = "V6PS_ADMIN_PLAYER_TEAM_ASSOC";

        #endregion private const string

        #region private const int

        /// <summary>
        /// Limits given to StringUtil.TrimCompleteWordsToLength for each text column before it is
        /// sent; the code column allows 6 characters, the others 50.
        /// </summary>
        private const int DB_LENGTH_TIN_NAME_CH = 50;
        private const int DB_LENGTH_TIN_SHORTNAME_CH = 50;
        private const int DB_LENGTH_TIN_CODE_CH = 6;
        private const int DB_LENGTH_TIN_URLNAME_CH = 50;
        private const int DB_LENGTH_TIN_SEONAME_CH = 50;

        /// <summary>
        /// Returned unchanged by AddInfoDomainId.
        /// </summary>
        private const int TEAM_ADD_INFO_DOMAIN = 36;

        #endregion private const int

        /// <summary>
        /// Writes a new or edited team in one call to PI_ADMIN_TEAM and returns the same entity
        /// with NetsportId taken from the procedure's output parameter. Scalar fields, player
        /// links, sport and country (mandatory), venue and nationality (optional), the picture id
        /// and the translation table all go on one Query before execution, and isUpdate decides
        /// which URL fragments are regenerated.
        /// </summary>
        protected override AdminTeamEntity SaveAdminObject(AdminTeamEntity adminObject,
            ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations,
            bool isUpdate, AdminUserListable user)
        {
            // LocalizedName always comes from the translated name; InternalName reuses it when no
            // language is set and otherwise takes the original-language name, both cut to
            // DB_LENGTH_ENTITY_NAME.
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);
            if (adminObject.Language == AdminLanguage.NotSet)
            {
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);
            }

            var q = new Query();
            // The entity id goes in as input and comes back through the OUTPUT_ parameter read
            // after execution, which is how a newly created team learns its id; the acting user's
            // id is also sent.
            q.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            q.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            // Associations
            AdminPlayerFactory.PrepareAssocQuery(q, addedAssociations, removedAssociations, AdminDataType.Player);
            // The sport id returned here scopes URL fragment uniqueness below, so this call has to
            // run before the fragments are generated; country is handled the same way, while venue
            // and nationality may be absent.
            int sportId = QueryHelper.ManageMandatoryUniqueAssocQuery(q, AdminDataType.Sport, adminObject, addedAssociations, removedAssociations, isUpdate);
            QueryHelper.ManageMandatoryUniqueAssocQuery(q, AdminDataType.Country, adminObject, addedAssociations, removedAssociations, isUpdate);
            QueryHelper.ManageOptionalUniqueAssocQuery(q, AdminDataType.Venue, adminObject, addedAssociations, removedAssociations);
            QueryHelper.ManageOptionalUniqueAssocQuery(q, AdminDataType.Nationality, adminObject, addedAssociations, removedAssociations);
            // Without a picture, -1 is passed through Query.GetSqlValue; FillAdminObject loads a
            // picture only for ids above 0, so the two stay consistent.
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Picture), Query.GetSqlValue(adminObject.Picture == null ? -1 : adminObject.Picture.NetsportId));
            q.CreateParameter("@TIN_CREATION_NU", adminObject.CreationYear);
            q.CreateParameter("@TIN_AUTOLINK_BL", adminObject.IsAutoLink);
            q.CreateParameter("@TIN_TYPE_NU", (int)adminObject.Type);

            // Translations
            if (String.IsNullOrEmpty(adminObject.TranslatedSeoName))
            {
                adminObject.TranslatedSeoName = null;
            }

            // The empty translated SEO name was turned into null above so this ?? falls back to
            // the translated team name; the original SEO name falls back only when it is null.
            // Example: TranslatedSeoName "" with TranslatedNetsportName "Lyon" gives
            // translatedName "Lyon".
            var translatedName = adminObject.TranslatedSeoName ?? adminObject.TranslatedNetsportName;
            var originalName = adminObject.OriginalSeoName ?? adminObject.OriginalNetsportName;
            // On creation both fragments are built: the original one with AdminLanguage.NotSet,
            // and the translated one with the trimmed original fragment as a second input to
            // AdminKeywordHelper.BuildUrlFragment; each is made unique within the sport and its
            // own language.
            if (!isUpdate)
            {
                // For team creation, we always create a url for original & translated languages.
                var originalUrlFragment = StringUtil.TrimCompleteWordsToLength(originalName, DB_LENGTH_TIN_URLNAME_CH);
                var translatedUrlFragment = StringUtil.TrimCompleteWordsToLength(translatedName, DB_LENGTH_TIN_URLNAME_CH);

                adminObject.OriginalUrlFragment = this.GenerateUniqueTeamUrlFragment(adminObject.NetsportId, originalUrlFragment, originalUrlFragment, sportId, AdminLanguage.NotSet);
                adminObject.TranslatedUrlFragment = this.GenerateUniqueTeamUrlFragment(adminObject.NetsportId, translatedUrlFragment, originalUrlFragment, sportId, adminObject.Language);
            }
            else if (!adminObject.WasTranslated)
            {
                // For an edit, we only create a new url if the object wasn't translated before
                var originalUrlFragment = StringUtil.TrimCompleteWordsToLength(originalName, DB_LENGTH_TIN_URLNAME_CH);
                var translatedUrlFragment = StringUtil.TrimCompleteWordsToLength(translatedName, DB_LENGTH_TIN_URLNAME_CH);
                // On an edit the original fragment is computed only as an input for the translated
                // one; OriginalUrlFragment keeps whatever value the entity already holds.
                adminObject.TranslatedUrlFragment = this.GenerateUniqueTeamUrlFragment(adminObject.NetsportId, translatedUrlFragment, originalUrlFragment, sportId, adminObject.Language);
            }
            else
            {
                // otherwise, we don't modify the url for this language
                adminObject.TranslatedUrlFragment = null;
            }

            #region others
            // Both arrays list importance, name, short name, code, URL fragment and SEO name in
            // the same order and are handed to CreateTranslationsDataTable as the original and
            // translated values for TVP_INT_INT_CHAR_CHAR_CHAR_CHAR_CHAR, so adding or reordering
            // a column means changing both arrays together with that table type. SEO names are cut
            // with the URL name length.
            var originalValues = new object[]
                {
                    adminObject.OriginalImportance,
                    StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_TIN_NAME_CH),
                    StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportShortName, DB_LENGTH_TIN_SHORTNAME_CH),
                    StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportCode, DB_LENGTH_TIN_CODE_CH),
                    Query.GetSqlValue(adminObject.OriginalUrlFragment),
                    StringUtil.TrimCompleteWordsToLength(adminObject.OriginalSeoName, DB_LENGTH_TIN_URLNAME_CH) 
                };
            var translatedValues = new object[]
                {
                    adminObject.TranslatedImportance,
                    StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_TIN_NAME_CH), 
                    StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportShortName, DB_LENGTH_TIN_SHORTNAME_CH),
                    StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportCode, DB_LENGTH_TIN_CODE_CH),
                    Query.GetSqlValue(adminObject.TranslatedUrlFragment),
                    StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedSeoName, DB_LENGTH_TIN_URLNAME_CH)
                };



            // isUpdate, the entity's language and its data type go in with the value arrays; the
            // resulting table is sent as @TVP_LOCALIZED_NAMES.
            var translations = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType,
                originalValues, translatedValues, DataTableHelper.TVP_INT_INT_CHAR_CHAR_CHAR_CHAR_CHAR);
            q.CreateParameter("@TVP_LOCALIZED_NAMES", translations);
            #endregion

            // The same procedure handles creation and edit; every parameter above has to be on the
            // query before this call.
            q.ExecuteProcedure(Database.Admin, PI_ADMIN_TEAM);

            // Replaces NetsportId with the id the procedure reports, so a newly created team gets
            // its database id here.
            adminObject.NetsportId = (int)q.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(AdminDataType.Team)].Value;

            // Additional links are saved only after the procedure so they use the id set above; a
            // null list skips this step.
            if (adminObject.AdditionalLinks != null)
            {
                AdminFactoryHelper.AdminAdditionalLinkF.SaveAdminAdditionalLinks(adminObject, adminObject.Language, adminObject.AdditionalLinks);
            }

            return adminObject;
        }

        /// <summary>
        /// Saves player links apart from the team row: both lists are replaced through ref by
        /// copies holding only Player associations, sent to V6PI_ADMIN_PLAYER_ASSOC, then passed to
        /// AssociationHelper.FilterAssociations, so the caller ends up with the filtered lists.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language,
            ref List<IBaseAdminAssociationInfo> addedAssociations,
            ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {

            var q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), netsportId);

            // Associations of any other type are dropped here, before the query is prepared.
            var allowedTypes = new[] { AdminDataType.Player };
            addedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(addedAssociations, allowedTypes));
            removedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(removedAssociations, allowedTypes));

            AdminPlayerFactory.PrepareAssocQuery(q, addedAssociations, removedAssociations, AdminDataType.Player);
            q.ExecuteProcedure(Database.Admin, "V6PI_ADMIN_PLAYER_ASSOC");

            AssociationHelper.FilterAssociations(ref addedAssociations, ref removedAssociations);
        }

        /// <summary>
        /// Deletes the team through PD_ADMIN_TEAM, sending the acting user's id with the team id.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            var q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), netsportId);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);
            q.ExecuteProcedure(Database.Admin, PD_ADMIN_TEAM);
        }

        /// <summary>
        /// Loads the team row for the entity's language; only the first row is read, and an empty
        /// result leaves the entity unchanged. ORIGINAL_ columns fill the Original properties and
        /// unprefixed ones the Translated properties; nullable columns are copied only when not
        /// DBNull, so earlier values stay for those.
        /// </summary>
        protected override void FillAdminObject(AdminTeamEntity adminObject)
        {
            var q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), adminObject.NetsportId);
            q.CreateParameter("@LAN_ID", (int)adminObject.Language);

            var res = q.GetRowsFromSP(Database.Admin, PS_ADMIN_TEAM);
            if (res != null && res.Count > 0)
            {
                DataRow drCur = res[0];

                if (drCur["TIN_CREATION_NU"] != DBNull.Value)
                {
                    adminObject.CreationYear = (int)drCur["TIN_CREATION_NU"];
                }
                // The autolink flag and team type are cast directly, so a DBNull in either column
                // makes the cast throw.
                adminObject.IsAutoLink = (bool)drCur["TIN_AUTOLINK_BL"];
                adminObject.Type = (TeamType)drCur["TIN_TYPE_NU"];

                if (drCur[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value)
                {
                    int picId = (int)drCur[QueryHelper.GetTypeString(AdminDataType.Picture)];
                    // Only positive ids load a picture, matching the -1 that SaveAdminObject sends
                    // when there is none.
                    if (picId > 0)
                    {
                        adminObject.Picture = AdminFactoryHelper.AdminEntityF
                            .GetAdminEntityThumbnailable<AdminPictureThumbnail>(picId);
                    }
                }

                if (drCur["ORIGINAL_TIN_NAME_CH"] != DBNull.Value)
                {
                    adminObject.OriginalNetsportName = (string)drCur["ORIGINAL_TIN_NAME_CH"];
                }
                if (drCur["ORIGINAL_TIN_SHORTNAME_CH"] != DBNull.Value)
                {
                    adminObject.OriginalNetsportShortName = (string)drCur["ORIGINAL_TIN_SHORTNAME_CH"];
                }
                if (drCur["ORIGINAL_TIN_SEONAME_CH"] != DBNull.Value)
                {
                    adminObject.OriginalSeoName = (string)drCur["ORIGINAL_TIN_SEONAME_CH"];
                }

                if (drCur["TIN_NAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportName = (string)drCur["TIN_NAME_CH"];
                }
                if (drCur["TIN_SHORTNAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportShortName = (string)drCur["TIN_SHORTNAME_CH"];
                }
                if (drCur["ORIGINAL_TIN_CODE_CH"] != DBNull.Value)
                {
                    adminObject.OriginalNetsportCode = (string)drCur["ORIGINAL_TIN_CODE_CH"];
                }
                if (drCur["TIN_CODE_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportCode = (string)drCur["TIN_CODE_CH"];
                }

                if (drCur["TIN_URLNAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedUrlFragment = (string)drCur["TIN_URLNAME_CH"];
                }
                if (drCur["TIN_SEONAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedSeoName = (string)drCur["TIN_SEONAME_CH"];
                }
                if (drCur["TIN_IMPORTANCE_NU"] != DBNull.Value)
                {
                    adminObject.TranslatedImportance = (Importance)drCur["TIN_IMPORTANCE_NU"];
                }


                if (drCur["ORIGINAL_TIN_URLNAME_CH"] != DBNull.Value)
                {
                    adminObject.OriginalUrlFragment = (string)drCur["ORIGINAL_TIN_URLNAME_CH"];
                }
                if (drCur["ORIGINAL_TIN_IMPORTANCE_NU"] != DBNull.Value)
                {
                    adminObject.OriginalImportance = (Importance)drCur["ORIGINAL_TIN_IMPORTANCE_NU"];
                }

                // Additional links for the same language are fetched whenever a row was found.
                adminObject.AdditionalLinks = AdminFactoryHelper.AdminAdditionalLinkF.GetAdminAdditionalLinks(adminObject, adminObject.Language, null);
            }
        }

        public override AdminDataType DataType
        {
            get { return AdminDataType.Team; }
        }

        /// <summary>
        /// Also used by GetTeamForSiteMap to build a bare team.
        /// </summary>
        protected override AdminTeamEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminTeamEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        #region Url

        /// <summary>
        /// Returns a fragment no other team holds for this sport and language, trying the base
        /// fragment first and then base-1, base-2 and so on, each suffix added to the base rather
        /// than to the previous try; a fragment already held by teamId counts as free. Example:
        /// "lyon" held by team 12, saving team 7, "lyon-1" unused: the first lookup returns 12, the
        /// second -1, so "lyon-1" is returned.
        /// </summary>
        private string GenerateUniqueTeamUrlFragment(int teamId, string name, string originalName, int sportId, AdminLanguage language)
        {
            var teamFragment = AdminKeywordHelper.BuildUrlFragment(name, originalName, language);
            var newTeamFragment = teamFragment;

            // Check if url fragment is already used
            int stage = 1;
            int teamIdWithFragment = GetEntityByUrlFragment(newTeamFragment, sportId, language);
            // The loop stops as soon as the lookup returns -1 or the caller's own team id.
            while (teamIdWithFragment != teamId && teamIdWithFragment != -1)
            {
                newTeamFragment = teamFragment + "-" + stage;
                stage++;
                teamIdWithFragment = GetEntityByUrlFragment(newTeamFragment, sportId, language);
            }

            return newTeamFragment;
        }

        /// <summary>
        /// Finds which team owns a fragment within a sport and language, returning the team id from
        /// the first row or -1 when none does; GenerateUniqueTeamUrlFragment treats -1 as free.
        /// </summary>
        internal int GetEntityByUrlFragment(string teamFragment, int sportId, AdminLanguage language)
        {
            var q = new Query();
            q.CreateParameter("@TIN_URLNAME_CH", teamFragment);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            q.CreateParameter("@LAN_ID", (int)language);
            var res = q.GetRowsFromSP(Database.Admin, PS_ADMIN_TEAM_URL);
            if (res != null && res.Count > 0)
            {
                return (int)res[0][QueryHelper.GetTypeString(AdminDataType.Team)];
            }
            return -1;
        }

        /// <summary>
        /// Runs the same procedure keyed by team id instead of fragment; returns null when there is
        /// no row or the column is DBNull.
        /// </summary>
        internal string GetEntityUrlFragment(int teamId, AdminLanguage language)
        {
            var q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), teamId);
            q.CreateParameter("@LAN_ID", (int)language);
            var res = q.GetRowsFromSP(Database.Admin, PS_ADMIN_TEAM_URL);
            if (res != null && res.Count > 0 && res[0]["TIN_URLNAME_CH"] != DBNull.Value)
            {
                return (string)res[0]["TIN_URLNAME_CH"];
            }
            return null;
        }

        /// <summary>
        /// Any language other than French, Italian and Spanish, NotSet included, gets "teams".
        /// </summary>
        public string GetTeamUrlPrefix(AdminLanguage language)
        {
            switch (language)
            {
                case AdminLanguage.French:
                    return "equipes";
                case AdminLanguage.Italian:
                    return "squadre";
                case AdminLanguage.Spanish:
                    return "equipos";
                default:
                    return "teams";
            }
        }

        #endregion

        #region TeamHonour

        /// <summary>
        /// The honour is identified by team, recurring event and season only; competition,
        /// discipline and gender play no part in this delete.
        /// </summary>
        public void DeleteTeamHonour(int teamId, int recurringEventId, int seasonId)
        {
            var q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), teamId);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.RecurringEvent), recurringEventId);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Season), seasonId);
            q.ExecuteProcedure(Database.Admin, PD_ADMIN_TEAM_HONOUR);
        }

        public void InsertTeamHonour(int teamId, int sportId, int recurringEventId, int competitionId, int seasonId, 
            int disciplineId, int genderId, string rank, int rankSort)
        {
            var q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), teamId);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.RecurringEvent), recurringEventId);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Competition), competitionId);
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Season), seasonId);
            // Discipline, gender and rank go through Query.GetSqlValue, while the other ids and
            // rankSort are sent as given.
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Discipline), Query.GetSqlValue(disciplineId));
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Gender), Query.GetSqlValue(genderId));
            q.CreateParameter("@RANK_CH", Query.GetSqlValue(rank));
            q.CreateParameter("@RANK_NU", rankSort);
            q.ExecuteProcedure(Database.Admin, PI_ADMIN_TEAM_HONOUR);
        }

        #endregion

        #region various getters

        /// <summary>
        /// Builds a minimal team with NotSet language, an empty user contact, Dranelio provider and
        /// not translated, filling only id, timestamp and a sport association; returns null when no
        /// row comes back.
        /// </summary>
        public AdminTeamEntity GetTeamForSiteMap(int netsportId)
        {
            var q = new Query();
            q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), netsportId);

            var res = q.GetRowsFromSP(Database.Admin, PS_ADMIN_TEAM_SHORT_FOR_SITEMAP);
            if (res != null && res.Count > 0)
            {
                AdminTeamEntity entity = GetInstance(AdminLanguage.NotSet, new AdminUserDate(new AdminUserContactable()), AdminDataProvider.Dranelio, false);

                entity.NetsportId = (int)res[0]["TIN_ID"];
                entity.ModificationInfo.Date = (DateTime)res[0]["TIN_TIMESTAMP_DT"];

                // The sport link carries only the sport id, in an AdminEntityLocalized with no
                // language.
                entity.Associations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Sport, AdminLanguage.NotSet) { NetsportId = (int)res[0]["SPO_ID"] }, AdminDataProvider.Dranelio));

                return entity;
            }

            return null;
        }

        #endregion

        #region AddInfo

        public override int AddInfoDomainId
        {
            get
            {
                return TEAM_ADD_INFO_DOMAIN;
            }
        }

        public override string PS_ADMIN_ENTITY_ADD_INFO
        {
            get
            {
                return PS_ADMIN_TEAM_ADD_INFO;
            }
        }

        public override string PU_ADMIN_ENTITY_ADD_INFO
        {
            get
            {
                return PU_ADMIN_TEAM_ADD_INFO;
            }
        }

        /// <summary>
        /// Returns true only when the sport is Sport.Coursereine and addInfoId is 3; every other
        /// pair gives false. Casting the int to the enum does not check its range, so an unknown id
        /// simply matches nothing.
        /// </summary>
        protected override bool IsAddInfoDisabledIfNotDranelioEntity(int addInfoId, int sportId)
        {
            Sport e_sport = (Sport)sportId;

            if (e_sport == Sport.Coursereine)
            {
                if (addInfoId == 3)
                    return true;
                return false;
            }

            return false;
        }

        #endregion AddInfo

        #region eager loading and complex associations

        /// <summary>
        /// For Player links, loads each stint of the player with this team and returns a
        /// PlayerTeamAssociationInfo with one details entry per row; any other link type goes to
        /// the base implementation.
        /// </summary>
        protected override IBaseAdminAssociationInfo BuildComplexAdminAssociationInfo(int entityNetsportId, AdminEntityLocalized linkedEntity, AdminDataProvider dataProvider)
        {
            var linkedEntityType = linkedEntity.DataType;
            if (linkedEntityType == AdminDataType.Player)
            {
                // Other direction of association between player and team
                var q = new Query();
                q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), entityNetsportId);
                q.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), linkedEntity.NetsportId);
                var res = q.GetRowsFromSP(Database.Admin, PS_ADMIN_PLAYER_TEAM_ASSOC);

                var assoc = new PlayerTeamAssociationInfo(linkedEntity, dataProvider);
                if (res != null && res.Count > 0)
                {
                    foreach (DataRow dr in res)
                    {
                        var assocDetails = new PlayerTeamAssociationDetails();
                        // Entry and exit dates are cast directly, so both columns need values in
                        // every row.
                        assocDetails.EntryDate = (DateTime)dr["TPT_IN_DT"];
                        assocDetails.ExitDate = (DateTime)dr["TPT_OUT_DT"];
                        // The active flag is a byte where any non-zero value means current; one
                        // active row marks the whole association current, and with no rows the
                        // details list stays empty.
                        assocDetails.IsCurrentTeam = ((byte)dr["TPT_ACTIF_BL"] != 0);
                        if (assocDetails.IsCurrentTeam) assoc.IsCurrentTeam = true;
                        // Position is optional and keeps its default when the column is DBNull.
                        if (dr["PRO_ID"] != DBNull.Value) assocDetails.Position = (int)dr["PRO_ID"];
                        assoc.Details.Add(assocDetails);
                    }
                }
                return assoc;
            }
            
            return base.BuildComplexAdminAssociationInfo(entityNetsportId, linkedEntity, dataProvider);
        }

        #endregion

    }
}
