/*
 * Saves, loads and deletes player entities for an admin back end by filling Query parameters and
 * running named stored procedures on Database.Dranelio. SaveAdminObject builds display names,
 * association parameters and a table of original and translated values, runs one insert procedure
 * and reads the id back from an output parameter. FillAdminObject reads the first returned row
 * into an entity that already carries its id and language. Team links are the multiple association
 * handled here: PrepareAssocQuery turns added and removed links into table-valued parameters for
 * both the full save and the association-only save, and BuildComplexAdminAssociationInfo reloads
 * their per-stint details. Other public members insert and delete honours, load a reduced player
 * for a sitemap, and give the add-info base class its domain id and procedure names.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;
using System;
using System.Collections.Generic;
using System.Data;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Overrides the hooks of BaseAdminEntityAddInfoFactory for AdminPlayerEntity. It keeps no
    /// instance state, so every method builds its own Query and the factory can be reused between
    /// calls.
    /// </summary>
    public class AdminPlayerFactory : BaseAdminEntityAddInfoFactory<AdminPlayerEntity>
    {
        #region Private Constants

        /// <summary>
        /// Stored procedure names passed to ExecuteProcedure or GetRowsFromSP.
        /// PI_ADMIN_PLAYER_ASSOC is internal rather than private, so other classes in the assembly
        /// can run the player association procedure too.
        /// </summary>
        private const string PS_ADMIN_PLAYER = "V6PS_ADMIN_PLAYER";
        private const string PD_ADMIN_PLAYER = "V6PD_ADMIN_PLAYER";
        private const string PI_ADMIN_PLAYER = "V6PI_ADMIN_PLAYER";
        private const string PS_ADMIN_PLAYER_TEAM_ASSOC = "V6PS_ADMIN_PLAYER_TEAM_ASSOC";
        internal const string PI_ADMIN_PLAYER_ASSOC = "V6PI_ADMIN_PLAYER_ASSOC";

        private const string PD_ADMIN_PLAYER_HONOUR = "V6PD_ADMIN_PLAYER_HONOUR";
        private const string PI_ADMIN_PLAYER_HONOUR = "V6PI_ADMIN_PLAYER_HONOUR";

        private const string PS_ADMIN_PLAYER_ADD_INFO = "V6PS_ADMIN_PLAYER_ADD_INFO";
        private const string PU_ADMIN_PLAYER_ADD_INFO = "V6PU_ADMIN_PLAYER_ADD_INFO";

        private const string PS_ADMIN_PLAYER_SHORT_FOR_SITEMAP = "V6PS_ADMIN_PLAYER_SHORT_FOR_SITEMAP";

        /// <summary>
        /// Column length caps used in SaveAdminObject. First and last names are cut at a word
        /// boundary through StringUtil, while codes are cut with a plain Substring.
        /// </summary>
        private const int DB_LENGTH_PEI_FIRSTNAME_CH = 50;
        private const int DB_LENGTH_PEI_NAME_CH = 50;
        private const int DB_LENGTH_PEI_CODE_CH = 10;

        /// <summary>
        /// Value returned by AddInfoDomainId for this factory.
        /// </summary>
        private const int PLAYER_ADD_INFO_DOMAIN = 35;

        #endregion
        #region Protected Methods

        /// <summary>
        /// Entity names are set before any parameter is created because LocalizedName and
        /// InternalName are written onto adminObject itself. The adminObject passed in is changed
        /// in place and also returned, so the caller sees the trimmed codes, the computed names and
        /// the id set by the procedure.
        /// </summary>
        protected override AdminPlayerEntity SaveAdminObject(AdminPlayerEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // StringUtil : trim to the nearest word of a limit
            string originalPlayerName = GetPlayerName(adminObject.OriginalNetsportFirstName, adminObject.OriginalNetsportLastName, AdminLanguage.English);
            // The original name always uses English order, but the translated name follows the
            // entity's language. For example, first name "Ken" and last name "Sato" give "Ken
            // Sato" in English and "Sato Ken" in Japanese.
            string translatedPlayerName = GetPlayerName(adminObject.TranslatedNetsportFirstName, adminObject.TranslatedNetsportLastName, adminObject.Language);
            adminObject.LocalizedName = StringUtil.TrimCompleteWordsToLength(translatedPlayerName, DB_LENGTH_ENTITY_NAME);
            // When editing in English, the internal name reuses the localized name. In any other
            // language it is built from the original names, so the internal name keeps the
            // English-order original rather than the translation.
            if (adminObject.Language == AdminLanguage.English)
            {
                adminObject.InternalName = adminObject.LocalizedName;
            }
            else
            {
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(originalPlayerName, DB_LENGTH_ENTITY_NAME);
            }


            Query query = new Query();

            #region Parameters

            // The entity id goes in as an input, and the procedure writes the resulting id to the
            // matching OUTPUT_ parameter, which is read back after ExecuteProcedure.
            query.CreateParameter("@" + QueryHelper.GetTypeString(adminObject.DataType), Query.GetSqlValue(adminObject.NetsportId));
            query.CreateOutputParameter("@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType), DbType.Int32);

            // The acting user's id is sent with every save alongside the entity data.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            // Mandatory unique associations
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Sport, adminObject, addedAssociations, removedAssociations, isUpdate);
            // Sport and country go through the mandatory helper and depend on isUpdate.
            // Nationality is optional, and team links may be many, so those use different helpers.
            QueryHelper.ManageMandatoryUniqueAssocQuery(query, AdminDataType.Country, adminObject, addedAssociations, removedAssociations, isUpdate);
            // Optionnal unique associations
            QueryHelper.ManageOptionalUniqueAssocQuery(query, AdminDataType.Nationality, adminObject, addedAssociations, removedAssociations);
            // Multiple associations
            PrepareAssocQuery(query, addedAssociations, removedAssociations, AdminDataType.Team);

            // -1 is sent when there is no picture. FillAdminObject loads a picture only for ids
            // greater than zero, so the two sides agree.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Picture), Query.GetSqlValue(adminObject.Picture == null ? -1 : adminObject.Picture.NetsportId));
            query.CreateParameter("@PEI_BIRTHDATE_DT", adminObject.BirthDate, DbType.DateTime);
            query.CreateParameter("@PEI_DEATHDATE_DT", adminObject.DeathDate, DbType.DateTime);
            query.CreateParameter("@PEI_AUTOLINK_BL", adminObject.IsAutoLink);
            // Any sex other than Male is written as "F".
            query.CreateParameter("@PEI_SEXE_CH", adminObject.Sex == PlayerSex.Male ? "M" : "F");
            query.CreateParameter("@PRO_ID", adminObject.Position);
            // Null weight or height is written as -1 and passed through Query.GetSqlValue, just
            // like the missing picture.
            query.CreateParameter("@PEI_WEIGHT_NU", Query.GetSqlValue(adminObject.Weight.HasValue ? adminObject.Weight.Value : -1));
            query.CreateParameter("@PEI_HEIGHT_NU", Query.GetSqlValue(adminObject.Height.HasValue ? adminObject.Height.Value : -1));
            // Codes longer than 10 characters are cut hard on the entity itself. For example, a
            // 14-character code keeps only its first 10 characters, and that shortened value stays
            // on the returned object.
            if (adminObject.OriginalNetsportCode != null && adminObject.OriginalNetsportCode.Length > DB_LENGTH_PEI_CODE_CH)
            {
                adminObject.OriginalNetsportCode = adminObject.OriginalNetsportCode.Substring(0, DB_LENGTH_PEI_CODE_CH);
            }
            if (adminObject.TranslatedNetsportCode != null && adminObject.TranslatedNetsportCode.Length > DB_LENGTH_PEI_CODE_CH)
            {
                adminObject.TranslatedNetsportCode = adminObject.TranslatedNetsportCode.Substring(0, DB_LENGTH_PEI_CODE_CH);
            }

            // Both arrays must keep the same order (importance, first name, last name, code),
            // because they are turned into rows of one translations table shaped by
            // DataTableHelper.TVP_INT_INT_CHAR_CHAR_CHAR.
            var originalDatas = new object[] { adminObject.OriginalImportance, StringUtil.TrimCompleteWordsToLength (adminObject.OriginalNetsportFirstName, DB_LENGTH_PEI_FIRSTNAME_CH), 
            StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportLastName, DB_LENGTH_PEI_NAME_CH), adminObject.OriginalNetsportCode };
            var translatedDatas = new object[] { adminObject.TranslatedImportance, StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportFirstName, DB_LENGTH_PEI_FIRSTNAME_CH), 
            StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportLastName, DB_LENGTH_PEI_NAME_CH), adminObject.TranslatedNetsportCode };

            DataTable tvpParam;
            // The helper gets isUpdate and the entity language as well as both value sets, so the
            // rows it builds depend on whether this is an update and which language is being
            // edited.
            tvpParam = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, originalDatas, translatedDatas, DataTableHelper.TVP_INT_INT_CHAR_CHAR_CHAR);

            query.CreateParameter("@TVP_LOCALIZED_NAMES", tvpParam);
            #endregion

            // This is the only database call of the save. Every parameter above must already be on
            // the query, since nothing is sent afterwards.
            query.ExecuteProcedure(Database.Dranelio, PI_ADMIN_PLAYER);

            //NetsportId
            adminObject.NetsportId = (int)query.OutputParams["@OUTPUT_" + QueryHelper.GetTypeString(adminObject.DataType)].Value;

            // AdditionalLinks
            if (adminObject.AdditionalLinks != null)
            {
                // Additional links are saved only after NetsportId has been read from the output
                // parameter, so the entity passed to the link factory already carries its id. A
                // null AdditionalLinks collection skips this step.
                AdminFactoryHelper.AdminAdditionalLinkF.SaveAdminAdditionalLinks(adminObject, adminObject.Language, adminObject.AdditionalLinks);
            }
            return adminObject;
        }

        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            // Saves only team links, without touching the player's other fields.
            Query query = new Query();

            #region Parameters

            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), netsportId);

            // Both ref lists are replaced by new lists that keep only Team associations, so the
            // caller loses any other association types it passed in.
            AdminDataType[] filterAss = { AdminDataType.Team };
            addedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(addedAssociations, filterAss));
            removedAssociations = new List<IBaseAdminAssociationInfo>(AssociationHelper.ExtractAssociations(removedAssociations, filterAss));

            // Multiple associations
            PrepareAssocQuery(query, addedAssociations, removedAssociations, AdminDataType.Team);

            #endregion

            // The procedure gets the player id and, for each non-empty list, one team table
            // parameter. With both lists empty it runs with the player id alone.
            query.ExecuteProcedure(Database.Dranelio, PI_ADMIN_PLAYER_ASSOC);
            // Both lists are passed on by reference after the procedure has run, so whatever
            // FilterAssociations leaves in them is what the caller sees.
            AssociationHelper.FilterAssociations(ref addedAssociations, ref removedAssociations);
        }

        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query query = new Query();

            #region Parameters

            // Deletion is keyed only by the player id, and the acting user's id is sent along with
            // it.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), netsportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.User), user.NetsportId);

            #endregion

            query.ExecuteProcedure(Database.Dranelio, PD_ADMIN_PLAYER);
        }

        protected override void FillAdminObject(AdminPlayerEntity adminObject)
        {
            // The entity's NetsportId and Language must already be set, because they are the only
            // inputs of the select procedure.
            Query query = new Query();

            #region Parameters

            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), adminObject.NetsportId);
            query.CreateParameter("@LAN_ID", (int)adminObject.Language);

            #endregion

            DataRowCollection rows = query.GetRowsFromSP(Database.Dranelio, PS_ADMIN_PLAYER);

            // Only the first row is read. When there are no rows, the entity is left exactly as it
            // was.
            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];

                // Birth date
                if (row["PEI_BIRTHDATE_DT"] != DBNull.Value)
                {
                    // Nullable columns are guarded against DBNull. Autolink and sex are cast
                    // directly, so a database null in either column would throw
                    // InvalidCastException.
                    adminObject.BirthDate = (DateTime)row["PEI_BIRTHDATE_DT"];
                }
                // Death date
                if (row["PEI_DEATHDATE_DT"] != DBNull.Value)
                {
                    adminObject.DeathDate = (DateTime)row["PEI_DEATHDATE_DT"];
                }
                // Autolink
                adminObject.IsAutoLink = (bool)row["PEI_AUTOLINK_BL"];

                // Sex
                switch ((string)row["PEI_SEXE_CH"])
                {
                    case "M":
                        // Any sex code other than "M" or "F" leaves Sex unchanged.
                        adminObject.Sex = PlayerSex.Male;
                        break;
                    case "F":
                        adminObject.Sex = PlayerSex.Female;
                        break;
                }

                // Position
                if (row["PRO_ID"] != DBNull.Value)
                {
                    adminObject.Position = (int)row["PRO_ID"];
                }

                // Weight
                if (row["PEI_WEIGHT_NU"] != DBNull.Value)
                {
                    adminObject.Weight = (int)row["PEI_WEIGHT_NU"];
                }

                // Height
                if (row["PEI_HEIGHT_NU"] != DBNull.Value)
                {
                    adminObject.Height = (int)row["PEI_HEIGHT_NU"];
                }

                // Picture
                if (row[QueryHelper.GetTypeString(AdminDataType.Picture)] != DBNull.Value && (int)row[QueryHelper.GetTypeString(AdminDataType.Picture)] > 0)
                {
                    // Only a positive picture id loads a thumbnail, so the -1 written when there
                    // is no picture comes back as no picture.
                    adminObject.Picture = AdminFactoryHelper.AdminEntityF.GetAdminEntityThumbnailable<AdminPictureThumbnail>(((int)row[QueryHelper.GetTypeString(AdminDataType.Picture)]));
                }

                // First Name
                if (row["ORIGINAL_PEI_FIRSTNAME_CH"] != DBNull.Value)
                {
                    // Columns prefixed ORIGINAL_ fill the Original* properties, and the unprefixed
                    // columns fill the Translated* ones. This mirrors the two arrays sent on save.
                    adminObject.OriginalNetsportFirstName = (string)row["ORIGINAL_PEI_FIRSTNAME_CH"];
                }
                // Last Name
                if (row["ORIGINAL_PEI_NAME_CH"] != DBNull.Value)
                {
                    adminObject.OriginalNetsportLastName = (string)row["ORIGINAL_PEI_NAME_CH"];
                }
                // Code
                if (row["ORIGINAL_PEI_CODE_CH"] != DBNull.Value)
                {
                    adminObject.OriginalNetsportCode = (string)row["ORIGINAL_PEI_CODE_CH"];
                }

                // First name
                if (row["PEI_FIRSTNAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportFirstName = (string)row["PEI_FIRSTNAME_CH"];
                }
                // Last name
                if (row["PEI_NAME_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportLastName = (string)row["PEI_NAME_CH"];
                }
                // Code
                if (row["PEI_CODE_CH"] != DBNull.Value)
                {
                    adminObject.TranslatedNetsportCode = (string)row["PEI_CODE_CH"];
                }

                // Importance
                if (row["PEI_IMPORTANCE_NU"] != DBNull.Value)
                {
                    // The stored number is cast straight to the Importance enum, so a number that
                    // matches no member still becomes that numeric value.
                    adminObject.TranslatedImportance = (Importance)row["PEI_IMPORTANCE_NU"];
                }
                //Original Importance
                if (row["ORIGINAL_PEI_IMPORTANCE_NU"] != DBNull.Value)
                {
                    adminObject.OriginalImportance = (Importance)row["ORIGINAL_PEI_IMPORTANCE_NU"];
                }

                // AdditionalLinks
                adminObject.AdditionalLinks = AdminFactoryHelper.AdminAdditionalLinkF.GetAdminAdditionalLinks(adminObject, adminObject.Language, null);
            }
        }

        /// <summary>
        /// Gets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        public override AdminDataType DataType
        {
            get
            {
                // This fixed type is what the factory reports as its data type.
                return AdminDataType.Player;
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="modificationInfo">The modification info.</param>
        /// <param name="dataProvider">The data provider.</param>
        /// <param name="wasTranslated">if set to <c>true</c> [was translated].</param>
        /// <returns></returns>
        protected override AdminPlayerEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminPlayerEntity(language, modificationInfo, dataProvider, wasTranslated);
        }
        /// <summary>
        /// Builds an association
        /// </summary>
        /// <param name="entityNetsportId"></param>
        /// <param name="linkedEntity"></param>
        /// <param name="dataProvider"></param>
        /// <returns></returns>
        protected override IBaseAdminAssociationInfo BuildComplexAdminAssociationInfo(int entityNetsportId, AdminEntityLocalized linkedEntity, AdminDataProvider dataProvider)
        {
            // Team links are built with their stint details, and every other linked type falls
            // back to the base implementation.
            AdminDataType associationType = linkedEntity.DataType;
            if (associationType == AdminDataType.Team)
            {
                Query query = new Query();
                query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), entityNetsportId);
                query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), linkedEntity.NetsportId);

                DataRowCollection rows = query.GetRowsFromSP(Database.Dranelio, PS_ADMIN_PLAYER_TEAM_ASSOC);
                PlayerTeamAssociationInfo playerTeamAssoc = new PlayerTeamAssociationInfo(linkedEntity, dataProvider);
                if (rows != null && rows.Count > 0)
                {
                    foreach (DataRow row in rows)
                    {
                        var details = new PlayerTeamAssociationDetails();
                        // Entry and exit dates are cast directly, so a null date in any row would
                        // throw. The active flag is read as a byte, and any nonzero value means
                        // current.
                        details.EntryDate = (DateTime)row["TPT_IN_DT"];
                        details.ExitDate = (DateTime)row["TPT_OUT_DT"];
                        details.IsCurrentTeam = ((byte)row["TPT_ACTIF_BL"] == 0 ? false : true);
                        // The association counts as current when at least one of its stints is
                        // current. For example, stints flagged 0, 1, 0 give IsCurrentTeam true.
                        if (details.IsCurrentTeam) playerTeamAssoc.IsCurrentTeam = true;
                        if (row["PRO_ID"] != DBNull.Value)
                        {
                            details.Position = (int)row["PRO_ID"];
                        }
                        playerTeamAssoc.Details.Add(details);
                    }
                }
                // When the procedure returns no rows, the association is still returned but with
                // an empty Details list. PrepareAssocQuery rejects such an association if it is
                // later saved as added.
                return playerTeamAssoc;
            }
            return base.BuildComplexAdminAssociationInfo(entityNetsportId, linkedEntity, dataProvider);
        }

        #endregion

        public void DeletePlayerHonour(int playerId, int recurringEventId, int seasonId, int? disciplineId, int? genderId, int classId)
        {
            Query query = new Query();

            #region Parameters
            // An honour is identified by player, recurring event, season, discipline, gender and
            // class. Discipline and gender are nullable and are passed as given.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), playerId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.RecurringEvent), recurringEventId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Season), seasonId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Discipline), disciplineId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Gender), genderId);
            query.CreateParameter("@CLS_ID", classId);
            #endregion

            query.ExecuteProcedure(Database.Dranelio, PD_ADMIN_PLAYER_HONOUR);
        }

        public void InsertPlayerHonour(int playerId, int sportId, int recurringEventId, int competitionId, int seasonId, int? disciplineId, int? genderId, int classId, string rank, int rankSort, int? teamId, int? position)
        {
            Query query = new Query();

            #region Parameters
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), playerId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.RecurringEvent), recurringEventId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Competition), competitionId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Season), seasonId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Discipline), disciplineId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Gender), genderId);
            query.CreateParameter("@CLS_ID", classId);
            // rank is the text sent through GetSqlValue, and rankSort is the number stored next to
            // it.
            query.CreateParameter("@RANK_CH", Query.GetSqlValue(rank));
            query.CreateParameter("@RANK_NU", rankSort);
            // A null team is sent as -1, while a null position is passed as the nullable value
            // itself.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), Query.GetSqlValue(teamId.HasValue ? teamId.Value : -1));
            query.CreateParameter("@PRO_ID", position);
            #endregion

            query.ExecuteProcedure(Database.Dranelio, PI_ADMIN_PLAYER_HONOUR);
        }
        /// <summary>
        /// Gets the short player for site map (no picture, names, ...)
        /// </summary>
        /// <param name="netsportId"></param>
        public AdminPlayerEntity GetPlayerForSiteMap(int netsportId)
        {
            // Only the sitemap procedure's first row is used. When there are no rows, null is
            // returned instead of an entity.
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), netsportId);
            DataRowCollection rows = query.GetRowsFromSP(Database.Dranelio, PS_ADMIN_PLAYER_SHORT_FOR_SITEMAP);
            if (rows != null && rows.Count > 0)
            {
                // The entity is built with language NotSet, an empty contact and provider None.
                // Only its id, modification date and a single Sport association holding just an id
                // are filled in.
                AdminPlayerEntity player = GetInstance(AdminLanguage.NotSet, new AdminUserDate(new AdminUserContactable()), AdminDataProvider.None, false);
                player.NetsportId = (int)rows[0]["PEI_ID"];
                player.ModificationInfo.Date = (DateTime)rows[0]["PEI_TIMESTAMP_DT"];
                player.Associations.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Sport, AdminLanguage.NotSet) { NetsportId = ((int)rows[0]["SPO_ID"]) }, AdminDataProvider.None));
                return player;
            }
            return null;
        }

        /// <summary>
        /// Ids the of add info domain associated with this factory
        /// </summary>
        /// <remarks>
        /// This value can be found in the database
        /// </remarks>
        public override int AddInfoDomainId
        {
            // Value taken from PLAYER_ADD_INFO_DOMAIN.
            get { return PLAYER_ADD_INFO_DOMAIN; }
        }

        /// <summary>
        /// name of the SP used to select an entity's add info
        /// </summary>
        public override string PS_ADMIN_ENTITY_ADD_INFO
        {
            get { return PS_ADMIN_PLAYER_ADD_INFO; }
        }

        /// <summary>
        /// name of the SP used to update an entity's add infos
        /// </summary>
        public override string PU_ADMIN_ENTITY_ADD_INFO
        {
            get { return PU_ADMIN_PLAYER_ADD_INFO; }
        }
        /// <summary>
        /// Determines if an add info should be hidden based on its Sport ID and its add info ID
        /// </summary>
        /// <param name="addInfoId"></param>
        /// <param name="sportId"></param>
        /// <returns></returns>
        protected override bool IsAddInfoDisabledIfNotDranelioEntity(int addInfoId, int sportId)
        {
            // Only the pairing of sport FUNBOARD with add info id 2 returns true. Every other
            // sport and id returns false.
            Sport sport = (Sport)sportId;
            switch (sport)
            {
                case Sport.FUNBOARD:
                    if (addInfoId == 2)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        #region Private methods

        private string GetPlayerName(string firstName, string lastName, AdminLanguage language)
        {
            string playerName;
            // Japanese puts the last name before the first name, and every other language uses
            // first name then last name.
            if (language == AdminLanguage.Japanese || language == AdminLanguage.Japanese)
            {
                playerName = lastName + " " + firstName;
            }
            else
            {
                playerName = firstName + " " + lastName;
            }
            // Trim drops the separating space when one part is empty or null, since C#
            // concatenates null as an empty string. For example, a null first name with "Smith"
            // gives " Smith", which becomes "Smith", and two nulls give an empty string.
            return playerName.Trim();
        }

        /// <summary>
        /// Creates the query part for huge association saves
        /// </summary>
        /// <param name="query"></param>
        /// <param name="addedAssociations"></param>
        /// <param name="removedAssociations"></param>
        /// <param name="type"></param>
        internal static void PrepareAssocQuery(Query query, List<IBaseAdminAssociationInfo> addedAssociations, List<IBaseAdminAssociationInfo> removedAssociations, AdminDataType type)
        {
            // Type Team reads links from the player side using the player's authorized
            // associations. Type Player reads them from the team side using the team entity's
            // list. Any other type leaves both lists empty, so no parameter is added.
            List<PlayerTeamAssociationInfo> removedTeamAssociations = new List<PlayerTeamAssociationInfo>();
            List<PlayerTeamAssociationInfo> addedTeamAssociations = new List<PlayerTeamAssociationInfo>();
            if (type == AdminDataType.Team)
            {
                removedTeamAssociations = new List<PlayerTeamAssociationInfo>(AssociationHelper.GetAssociations<PlayerTeamAssociationInfo>(removedAssociations, AdminPlayerEntity.EntityAuthorizedAssociations, type));
                addedTeamAssociations = new List<PlayerTeamAssociationInfo>(AssociationHelper.GetAssociations<PlayerTeamAssociationInfo>(addedAssociations, AdminPlayerEntity.EntityAuthorizedAssociations, type));
            }
            if (type == AdminDataType.Player)
            {
                removedTeamAssociations = new List<PlayerTeamAssociationInfo>(AssociationHelper.GetAssociations<PlayerTeamAssociationInfo>(removedAssociations, AdminTeamEntity.EntityAuthorizedAssociations, type));
                addedTeamAssociations = new List<PlayerTeamAssociationInfo>(AssociationHelper.GetAssociations<PlayerTeamAssociationInfo>(addedAssociations, AdminTeamEntity.EntityAuthorizedAssociations, type));
            }

            #region Removed associations

            // Removed links become a single-column int table of the linked entity ids. It is added
            // only when the list is not empty.
            if (removedTeamAssociations != null && removedTeamAssociations.Count > 0)
            {
                List<object[]> assoc = new List<object[]>(removedTeamAssociations.Count);
                for (int i = 0; i < removedTeamAssociations.Count; i++)
                {
                    assoc.Add(new object[] { removedTeamAssociations[i].Entity.NetsportId });
                }
                DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, assoc.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_REMOVED_TEAM", dt);
            }
            #endregion

            #region Added associations

            if (addedTeamAssociations != null && addedTeamAssociations.Count > 0)
            {
                List<object[]> assoc = new List<object[]>(addedTeamAssociations.Count);
                for (int i = 0; i < addedTeamAssociations.Count; i++)
                {
                    PlayerTeamAssociationInfo playerteamAssoc = addedTeamAssociations[i];
                    // An added link with no stint details throws a plain Exception, which stops
                    // the save before any procedure runs.
                    if (playerteamAssoc.Details.Count == 0)
                        throw new Exception();
                    foreach (var details in playerteamAssoc.Details)
                    {
                        // Each stint becomes its own row, so a team with three stints gives three
                        // rows. The column order (id, current flag as 1 or 0, position, entry
                        // date, exit date) must match TVP_INT_INT_INT_DATETIME_DATETIME.
                        assoc.Add(new object[] { playerteamAssoc.Entity.NetsportId, 
                            details.IsCurrentTeam ? 1 : 0,
                            details.Position,
                            details.EntryDate, 
                            details.ExitDate });
                    }


                }
                DataTable dt = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_DATETIME_DATETIME, assoc.ToArray());
                query.CreateParameter("@TVP_ASSOCIATIONS_ADDED_TEAM", dt);
            }
            #endregion
        }

        #endregion
    }
}
