/*
 * Stores and loads standings, which are ranked result tables for players or teams, through stored
 * procedures in the Dranelio database. The class plugs save, fill and delete hooks into the
 * generic base factory. SaveAdminObject packs a standing into one Query: scalar parameters,
 * association parameters, a table of localized names and a table of result rows. Each result row
 * carries an XML fragment whose shape depends on the standing template. FillAdminObject reads the
 * same data back and rebuilds typed result rows from that XML. GenerateGoalScorerStanding ranks an
 * event's players by points, saves the standing through the base Save and, when the standing is
 * new, saves it again under several languages with a translated name each time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Associations are written only inside SaveAdminObject's single procedure call, because the
    /// separate association hook is not supported.
    /// </summary>
    public class AdminStandingFactory : BaseAdminEntityFactory<AdminStandingEntity>
    {
        #region constants

        /// <summary>
        /// Procedure names. The PS name is read by FillAdminObject, the PD name by
        /// DeleteAdminObject, PI by SaveAdminObject, the result-delete by DeleteStandingResult, and
        /// the player query by GenerateGoalScorerStanding.
        /// </summary>
        private const string PS_ADMIN_STANDING = "V6PS_ADMIN_STANDING";
        private const string PD_ADMIN_STANDING = "V6PD_ADMIN_STANDING";
        private const string PI_ADMIN_STANDING = "V6PI_ADMIN_STANDING";
        private const string PD_ADMIN_STANDING_RESULT = "V6PD_ADMIN_STANDING_RESULT";
        private const string PS_ADMIN_STANDING_PLAYER = "V6PS_ADMIN_STANDING_PLAYER";

        /// <summary>
        /// Limit used to trim the original and translated labels placed in the localized-names
        /// table. The entity names are trimmed to the base DB_LENGTH_ENTITY_NAME instead.
        /// </summary>
        private const int DB_LENGTH_STH_LABEL_CH = 255;

        #endregion

        /// <summary>
        /// The same insert procedure serves both new and existing standings, and isUpdate is passed
        /// on to the association and translation helpers. The object is returned with NetsportId
        /// overwritten by the procedure's output parameter.
        /// </summary>
        protected override AdminStandingEntity SaveAdminObject(AdminStandingEntity adminObject, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, bool isUpdate, AdminUserListable user)
        {
            // The translated name is cut at whole words so that it fits the entity name column.
            adminObject.LocalizedName=StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_ENTITY_NAME);

            // Only English standings use the translated text as InternalName. For any other
            // language InternalName comes from the original name, so it stays in the source text.
            if (adminObject.Language == AdminLanguage.English)
                adminObject.InternalName = adminObject.LocalizedName;
            else
                adminObject.InternalName = StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_ENTITY_NAME);

            Query q = new Query();
            // Parameter names come from the data type string, so the input and output parameters
            // share a root name. The output value is read back after the procedure runs.
            q.CreateParameter("@" + adminObject.DataType.GetTypeString(), Query.GetSqlValue(adminObject.NetsportId));
            q.CreateOutputParameter("@OUTPUT_" + adminObject.DataType.GetTypeString(), DbType.Int32);
            q.CreateParameter("@" + AdminDataType.User.GetTypeString(), user.NetsportId);
            q.CreateParameter("@TYPE_NU", (int)adminObject.Type);
            q.CreateParameter("@STT_ID", (int)adminObject.Template);
            // A missing category is sent as -1 rather than as a null.
            q.CreateParameter("@STC_ID", Query.GetSqlValue(!adminObject.Category.HasValue ? -1 : adminObject.Category.Value));

            // Competition and Season go through the mandatory helper, which also receives
            // isUpdate. The remaining eight association types are optional and get no update flag.
            q.ManageMandatoryUniqueAssocQuery(AdminDataType.Competition, adminObject, addedAssociations, removedAssociations, isUpdate);
            q.ManageMandatoryUniqueAssocQuery(AdminDataType.Season, adminObject, addedAssociations, removedAssociations, isUpdate);
            q.ManageOptionalUniqueAssocQuery(AdminDataType.Event, adminObject, addedAssociations, removedAssociations);
            q.ManageOptionalUniqueAssocQuery(AdminDataType.Match, adminObject, addedAssociations, removedAssociations);
            q.ManageOptionalUniqueAssocQuery(AdminDataType.Sport, adminObject, addedAssociations, removedAssociations);
            q.ManageOptionalUniqueAssocQuery(AdminDataType.Bracket, adminObject, addedAssociations, removedAssociations);
            q.ManageOptionalUniqueAssocQuery(AdminDataType.Path, adminObject, addedAssociations, removedAssociations);
            q.ManageOptionalUniqueAssocQuery(AdminDataType.Round, adminObject, addedAssociations, removedAssociations);
            q.ManageOptionalUniqueAssocQuery(AdminDataType.Phase, adminObject, addedAssociations, removedAssociations);
            q.ManageOptionalUniqueAssocQuery(AdminDataType.StandingType, adminObject, addedAssociations, removedAssociations);

            // Each array holds one value: the original label and the translated label, each
            // trimmed to whole words within 255 characters.
            object[] rs = { StringUtil.TrimCompleteWordsToLength(adminObject.OriginalNetsportName, DB_LENGTH_STH_LABEL_CH) };
            object[] rs2 = { StringUtil.TrimCompleteWordsToLength(adminObject.TranslatedNetsportName, DB_LENGTH_STH_LABEL_CH) };

            // The names table is built from the language, the data type and both labels, and is
            // sent as a table-valued parameter.
            DataTable dt = AdminDataTableHelper.CreateTranslationsDataTable(isUpdate, adminObject.Language, adminObject.DataType, rs, rs2, DataTableHelper.TVP_INT_CHAR);
            q.CreateParameter("@TVP_LOCALIZED_NAMES", dt);

            // With zero rows, no @TVP_RESULTS parameter is added at all, and the procedure is
            // called with only the header data.
            if (adminObject.Rows.Count > 0)
            {
                List<object[]> objects = new List<object[]>(adminObject.Rows.Count);

                for (int i = 0; i < adminObject.Rows.Count; i++)
                {
                    AdminStandingResultRow row = adminObject.Rows[i];

                    // reference holds the row's main entity: the player for player standings, the
                    // team for team standings. A row missing that entity is skipped by continue
                    // and is not sent. For any other Type, reference stays -1 and the row is kept.
                    int reference = -1;
                    switch (adminObject.Type)
                    {
                        case MatchType.Player:
                            if (row.Player == null)
                                continue;
                            reference = row.Player.NetsportId;
                            break;
                        case MatchType.Team:
                            if (row.Team == null)
                                continue;
                            reference = row.Team.NetsportId;
                            break;
                    }

                    // Names are always looked up in English, whatever the standing's Language.
                    // They feed the XML and the external reference string below.
                    IAdminLocalized aTeam = null;
                    if (row.Team != null)
                    {
                        aTeam = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Team, row.Team.NetsportId, AdminLanguage.English, true);
                    }
                    IAdminLocalized aPlayer = null;
                    if (row.Player != null)
                    {
                        aPlayer = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Player, row.Player.NetsportId, AdminLanguage.English, true);
                    }

                    // The declaration is omitted so that each row is stored as a bare standing
                    // element fragment.
                    StringBuilder rowXml = new StringBuilder();
                    XmlWriterSettings setting = new XmlWriterSettings();
                    setting.OmitXmlDeclaration = true;
                    XmlWriter xmlWriter = XmlWriter.Create(rowXml, setting);
                    xmlWriter.WriteStartElement("standing");
                    // standingid and firstname are always written empty. teamcode repeats the
                    // team's English localized name rather than a separate code.
                    xmlWriter.WriteElementString("standingid", string.Empty);
                    xmlWriter.WriteElementString("type_nu", ((int)adminObject.Type).ToString());
                    xmlWriter.WriteElementString("position", row.Position.ToString());
                    xmlWriter.WriteElementString("teamid", (row.Team == null ? "-1" : row.Team.NetsportId.ToString()));
                    xmlWriter.WriteElementString("teamname", (aTeam == null ? string.Empty : aTeam.LocalizedName));
                    xmlWriter.WriteElementString("teamcode", (aTeam == null ? string.Empty : aTeam.LocalizedName));
                    xmlWriter.WriteElementString("firstname", string.Empty);
                    xmlWriter.WriteElementString("points", row.Points.ToString());
                    // The template picks the extra elements. Rows must be instances of the
                    // subclass that matches Template, because the `as` cast yields null for any
                    // other row type and reading its fields would then throw.
                    switch (adminObject.Template)
                    {
                        case StandingTemplate.Points:
                            xmlWriter.WriteElementString("lastname", (aPlayer == null ? string.Empty : aPlayer.LocalizedName));
                            xmlWriter.WriteElementString("code", string.Empty);

                            break;
                        case StandingTemplate.Championship:
                            AdminStandingChampionshipResultRow champResult = row as AdminStandingChampionshipResultRow;
                            xmlWriter.WriteElementString("lastname", string.Empty);
                            xmlWriter.WriteElementString("matchcount", champResult.MatchCount.ToString());
                            xmlWriter.WriteElementString("matchwin", champResult.MatchWin.ToString());
                            xmlWriter.WriteElementString("matchdraw", champResult.MatchDraw.ToString());
                            xmlWriter.WriteElementString("matchlose", champResult.MatchLose.ToString());
                            xmlWriter.WriteElementString("goalfor", champResult.GoalFor.ToString());
                            xmlWriter.WriteElementString("goalagainst", champResult.GoalAgainst.ToString());
                            xmlWriter.WriteElementString("goaldiff", champResult.GoalDifference.ToString());

                            break;
                        case StandingTemplate.Time:
                            AdminStandingTimeResultRow timeResult = row as AdminStandingTimeResultRow;
                            xmlWriter.WriteElementString("lastname", (aPlayer == null ? string.Empty : aPlayer.LocalizedName));
                            xmlWriter.WriteElementString("time", timeResult.Time);
                            xmlWriter.WriteElementString("timediff", timeResult.TimeDiff);

                            break;
                        case StandingTemplate.Medals:
                            AdminStandingMedalTableResultRow medalResult = row as AdminStandingMedalTableResultRow;
                            xmlWriter.WriteElementString("lastname", string.Empty);
                            xmlWriter.WriteElementString("totalmedal", medalResult.TotalMedal.ToString());
                            xmlWriter.WriteElementString("goldmedal", medalResult.GoldMedal.ToString());
                            xmlWriter.WriteElementString("silvermedal", medalResult.SilverMedal.ToString());
                            xmlWriter.WriteElementString("bronzemedal", medalResult.BronzeMedal.ToString());

                            break;
                        // An unknown template aborts the whole save before the procedure is
                        // executed.
                        default:
                            throw new NotSupportedException();
                    }
                    xmlWriter.WriteElementString("nationality", string.Empty);
                    xmlWriter.WriteElementString("evolution", row.Evolution.ToString());
                    xmlWriter.WriteEndElement();
                    // Flushing pushes the writer's buffered output into rowXml before
                    // rowXml.ToString() is read for the table row.
                    xmlWriter.Flush();
                    // For player standings the string becomes "player//team", or "player//" when
                    // the row has no team. For team standings it becomes "team//". Player rows
                    // always reach this point with a player, because of the earlier skip.
                    string externalStrRef = string.Empty;
                    //teamName - teamCode  OR  lastname - firstname
                    switch (adminObject.Type)
                    {
                        case MatchType.Player:
                            if (aPlayer != null)
                                externalStrRef = aPlayer.LocalizedName + "//";

                            if (aTeam != null)
                                externalStrRef += aTeam.LocalizedName;
                            break;
                        case MatchType.Team:
                            if (aTeam != null)
                                externalStrRef = aTeam.LocalizedName + "//";
                            break;
                    }

                    // The values must follow the TVP column order: six ints (PositionSort,
                    // reference, Evolution, player id, team id, external id), two floats (Points,
                    // then the team id again) and two strings. Missing ids become -1.
                    // FillAdminObject likewise reads a player row's team from STR_ANNEXE_NU as a
                    // double before casting it to int.
                    objects.Add(new object[] {
                        row.PositionSort,
                        Query.GetSqlValue(reference),
                        row.Evolution,
                        Query.GetSqlValue(row.Player==null?-1:row.Player.NetsportId),
                        Query.GetSqlValue(row.Team==null?-1:row.Team.NetsportId),
                        Query.GetSqlValue(!row.ExternalId.HasValue?-1:row.ExternalId.Value),
                        row.Points,
                        Query.GetSqlValue(row.Team==null?-1:row.Team.NetsportId),
                        externalStrRef,
                        rowXml.ToString()
                    });
                }

                DataTable dt2 = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_INT_INT_INT_FLOAT_FLOAT_CHAR_CHAR, objects.ToArray());

                q.CreateParameter("@TVP_RESULTS", dt2);
            }

            // One procedure call writes the header, names, associations and result rows together.
            q.ExecuteProcedure(Database.Dranelio, PI_ADMIN_STANDING);

            // The output parameter is cast straight to int, so the procedure must set it. That
            // value becomes the standing's id for the caller.
            adminObject.NetsportId = (int)q.OutputParams["@OUTPUT_" + adminObject.DataType.GetTypeString()].Value;

            return adminObject;
        }

        /// <summary>
        /// Always throws, so associations cannot be saved apart from the standing itself.
        /// </summary>
        protected override void SaveAdminObjectAssociations(int netsportId, AdminLanguage language, ref List<IBaseAdminAssociationInfo> addedAssociations, ref List<IBaseAdminAssociationInfo> removedAssociations, AdminUserListable user)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Deletes a whole standing by its id through a single procedure call.
        /// </summary>
        protected override void DeleteAdminObject(int netsportId, AdminUserListable user)
        {
            Query q = new Query();
            q.CreateParameter("@" + AdminDataType.Standing.GetTypeString(), netsportId);
            q.ExecuteProcedure(Database.Dranelio, PD_ADMIN_STANDING);
        }

        /// <summary>
        /// The procedure returns one row per result, with the header columns repeated on each row.
        /// Only the first row is read for the header. When nothing is returned, the object is left
        /// as it was.
        /// </summary>
        protected override void FillAdminObject(AdminStandingEntity adminObject)
        {
            Query q = new Query();
            q.CreateParameter("@" + AdminDataType.Standing.GetTypeString(), adminObject.NetsportId);
            q.CreateParameter("@LAN_ID", Query.GetSqlValue((int)adminObject.Language));

            DataRowCollection rows = q.GetRowsFromSP(Database.Dranelio, PS_ADMIN_STANDING);

            if (rows != null && rows.Count > 0)
            {
                DataRow row = rows[0];

                // A null category leaves Category unchanged. A null translated label likewise
                // keeps the current TranslatedNetsportName.
                if (row["STC_ID"] != DBNull.Value)
                    adminObject.Category = (int)row["STC_ID"];

                adminObject.Type = (MatchType)row["TYPE_NU"];
                adminObject.OriginalNetsportName = (string)row["ORIGINAL_STH_LABEL_CH"];

                if (row["STH_LABEL_CH"] != DBNull.Value)
                    adminObject.TranslatedNetsportName = (string)row["STH_LABEL_CH"];

                adminObject.Template = (StandingTemplate)row["STT_ID"];

                // A null STR_POS on the first row means the standing has no results, and no rows
                // are added. Results are appended to adminObject.Rows without clearing it first.
                if (row["STR_POS"] != DBNull.Value)
                {
                    foreach (DataRow rowResult in rows)
                    {
                        AdminStandingResultRow result = null;
                        // The template decides which row subclass is created, which matches the
                        // casts SaveAdminObject makes for each template.
                        switch (adminObject.Template)
                        {
                            case StandingTemplate.Points:
                                result = new AdminStandingPointsResultRow();
                                break;
                            case StandingTemplate.Championship:
                                result = new AdminStandingChampionshipResultRow();
                                break;
                            case StandingTemplate.Time:
                                result = new AdminStandingTimeResultRow();
                                break;
                            case StandingTemplate.Medals:
                                result = new AdminStandingMedalTableResultRow();
                                break;
                            default:
                                throw new NotSupportedException();
                        }
                        // Unlike SaveAdminObject, lookups here use the standing's own Language.
                        // Rows whose main entity is null or cannot be found are skipped by
                        // continue.
                        switch (adminObject.Type)
                        {
                            case MatchType.Player:
                                if (rowResult["STR_REF_ID"] != DBNull.Value)
                                    result.Player = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Player, (int)rowResult["STR_REF_ID"], adminObject.Language);

                                if (result.Player == null)
                                    continue;

                                // The team of a player row is stored as a floating-point value, so
                                // it is unboxed as a double and then truncated to int.
                                if (rowResult["STR_ANNEXE_NU"] != DBNull.Value)
                                    result.Team = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Team, (int)(double)rowResult["STR_ANNEXE_NU"], adminObject.Language);

                                break;
                            case MatchType.Team:
                                if (rowResult["STR_REF_ID"] != DBNull.Value)
                                    result.Team = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Team, (int)rowResult["STR_REF_ID"], adminObject.Language);

                                if (result.Team == null)
                                    continue;

                                break;
                        }

                        // STR_POS is cast without a null check, so every result row must have it.
                        // Points and ExternalId stay at their defaults when null. The
                        // template-specific values come from the row's FillFromXml parsing the
                        // stored fragment.
                        result.PositionSort = (int)rowResult["STR_POS"];
                        if (rowResult["STR_POINTS_NU"] != DBNull.Value)
                            result.Points = (double)rowResult["STR_POINTS_NU"];
                        if (rowResult["EXT_ID"] != DBNull.Value)
                            result.ExternalId = (int)rowResult["EXT_ID"];

                        result.FillFromXml((string)rowResult["STR_XML"]);

                        adminObject.Rows.Add(result);
                    }
                }
            }
        }

        /// <summary>
        /// Removes results by their external id, as opposed to by standing id.
        /// </summary>
        public void DeleteStandingResult(int externalId)
        {
            Query q = new Query();
            q.CreateParameter("@EXT_ID", Query.GetSqlValue(externalId));
            q.ExecuteProcedure(Database.Dranelio, PD_ADMIN_STANDING_RESULT);
        }

        /// <summary>
        /// Standing is used by the base factory and by the parameter names built in the save,
        /// delete and fill hooks.
        /// </summary>
        public override AdminDataType DataType
        {
            get { return AdminDataType.Standing; }
        }

        /// <summary>
        /// Lets the base factory create empty entities, passing every argument through to the
        /// constructor.
        /// </summary>
        protected override AdminStandingEntity GetInstance(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
        {
            return new AdminStandingEntity(language, modificationInfo, dataProvider, wasTranslated);
        }

        /// <summary>
        /// Builds or refreshes the goal scorer standing of an event from the rows the player
        /// procedure returns for it. When no rows come back, nothing happens.
        /// </summary>
        public void GenerateGoalScorerStanding(int eventId, AdminUserContactable user)
        {
            Query q = new Query();
            q.CreateParameter("@" + AdminDataType.Event.GetTypeString(), eventId);

            DataRowCollection dataRows = q.GetRowsFromSP(Database.Dranelio, PS_ADMIN_STANDING_PLAYER);

            if (dataRows != null && dataRows.Count > 0)
            {
                bool exist=false;
                AdminStandingEntity standing;
                List<IBaseAdminAssociationInfo> lstIBaAdAsInf = new List<IBaseAdminAssociationInfo>();
                // When the first row names a standing, that standing is loaded in English and
                // reused, and the association list stays empty. Otherwise a new Points/Player
                // standing is created and linked to the event.
                if (dataRows[0][AdminDataType.Standing.GetTypeString()] != DBNull.Value)
                {
                    standing = Get((int)dataRows[0][AdminDataType.Standing.GetTypeString()], AdminLanguage.English);
                    exist=true;
                }
                else
                {
                    standing = new AdminStandingEntity(AdminLanguage.English, new AdminUserDate(user), AdminDataProvider.Rugbyxml);
                    standing.OriginalNetsportName = "Goal scorers";
                    standing.TranslatedNetsportName = "Goal scorers";
                    standing.Template = StandingTemplate.Points;
                    standing.Type = MatchType.Player;
                    standing.Category = null;

                    // Each of these lookups takes the first association, so the event must already
                    // have at least one competition, season, round and phase.
                    int competitionNetsportId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Event, eventId, AdminDataType.Competition)[0].NetsportId;
                    int seasonNetsportId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Event, eventId, AdminDataType.Season)[0].NetsportId;
                    int roundNetsportId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Event, eventId, AdminDataType.Round)[0].NetsportId;
                    int phaseNetsportId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Event, eventId, AdminDataType.Phase)[0].NetsportId;

                    lstIBaAdAsInf.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Event, AdminLanguage.English) { NetsportId = eventId }, AdminDataProvider.Rugbyxml));
                    lstIBaAdAsInf.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Competition, AdminLanguage.English) { NetsportId = competitionNetsportId }, AdminDataProvider.Rugbyxml));
                    lstIBaAdAsInf.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Season, AdminLanguage.English) { NetsportId = seasonNetsportId }, AdminDataProvider.Rugbyxml));
                    lstIBaAdAsInf.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Round, AdminLanguage.English) { NetsportId = roundNetsportId }, AdminDataProvider.Rugbyxml));
                    lstIBaAdAsInf.Add(new BaseAdminAssociationInfo(new AdminEntityLocalized(AdminDataType.Phase, AdminLanguage.English) { NetsportId = phaseNetsportId }, AdminDataProvider.Rugbyxml));
                }
                #region update points / position
                // Existing rows are discarded, so each call rebuilds the standing entirely from
                // the query.
                standing.Rows.Clear();

                // Ties share a position, and the next distinct score skips ahead. For points 5, 5,
                // 3, positionSort runs 1, 2, 3 and position runs 1, 1, 3. Because lastPoints
                // starts at 0, leading rows with 0 points keep position 0. Ties are only detected
                // between adjacent rows, so the order of dataRows decides the ranking.
                int position = 0;
                int positionSort = 0;
                int lastPoints=0;
                foreach (DataRow dataRow in dataRows)
                {
                    positionSort++;
                    // STR_POINTS_NU is unboxed as int here, while FillAdminObject reads the same
                    // column name as double from the other procedure.
                    if(lastPoints!=(int)dataRow["STR_POINTS_NU"])
                    {
                        lastPoints=(int)dataRow["STR_POINTS_NU"];
                        position=positionSort;
                    }
                    AdminStandingPointsResultRow standPointRow = new AdminStandingPointsResultRow();

                    standPointRow.Evolution = 0;
                    // Only the ids are set. SaveAdminObject later fetches the English names of
                    // these entities for the XML and the external string.
                    standPointRow.Player = new AdminEntityLocalized(AdminDataType.Player, AdminLanguage.English) { NetsportId = (int)dataRow[AdminDataType.Player.GetTypeString()] };
                    standPointRow.Team = new AdminEntityLocalized(AdminDataType.Team, AdminLanguage.English) { NetsportId = (int)dataRow[AdminDataType.Team.GetTypeString()] };
                    standPointRow.Points = lastPoints;
                    standPointRow.Position = position;
                    standPointRow.PositionSort = positionSort;

                    standing.Rows.Add(standPointRow);
                }
                #endregion
                // The associations are passed for a new standing and an empty list for an existing
                // one. No removed associations are sent.
                standing=Save(standing, lstIBaAdAsInf, null,user ,false, false);
                // A new standing is saved once more per extra language, each time reusing the
                // object returned by the previous Save. Since none of these languages is English,
                // InternalName stays the English original name.
                if (!exist)
                {
                    standing.Language = AdminLanguage.German;
                    standing.TranslatedNetsportName = "Torjäger";
                    standing = Save(standing, null, null, user, false, false);
                    standing.Language = AdminLanguage.French;
                    standing.TranslatedNetsportName = "Buteurs";
                    standing = Save(standing, null, null, user, false, false);
                    standing.Language = AdminLanguage.Italian;
                    standing.TranslatedNetsportName = "Marcatori";
                    standing = Save(standing, null, null, user, false, false);
                    standing.Language = AdminLanguage.Spanish;
                    standing.TranslatedNetsportName = "Goleadores";
                    standing = Save(standing, null, null, user, false, false);
                    standing.Language = AdminLanguage.Swedish;
                    standing.TranslatedNetsportName = "Skytteliga";
                    standing = Save(standing, null, null, user, false, false);
                    standing.Language = AdminLanguage.Polish;
                    standing.TranslatedNetsportName = "Strzelcy";
                    standing = Save(standing, null, null, user, false, false);
                    standing.Language = AdminLanguage.Russian;
                    standing.TranslatedNetsportName = "Бомбардиры";
                    standing = Save(standing, null, null, user, false, false);
                    standing.Language = AdminLanguage.Mandarin;
                    standing.TranslatedNetsportName = "射手榜";
                    standing = Save(standing, null, null, user, false, false);
                    standing.Language = AdminLanguage.Arabic;
                    standing.TranslatedNetsportName = "الهدافون";
                    standing = Save(standing, null, null, user, false, false);
                    standing.Language = AdminLanguage.Turkish;
                    standing.TranslatedNetsportName = "Golcüler";
                    standing = Save(standing, null, null, user, false, false);
                }
            }
        }
    }
}
