/*
 * Writes and reads push-notification records for match scores and stories through stored
 * procedures. SaveNotificationMatchScore loads the match, takes its event and that event's ranking
 * category, and uses that id to choose a per-sport rule: a time window around the match date,
 * sometimes a status filter, and a score format. When the rule passes it inserts one score record.
 * SaveNotificationStory inserts a story record with partner codes and associations as table-valued
 * parameters. The Get methods read records back, optionally from a start date, and the Reset
 * methods run an update procedure for one match or one story.
 */
using com.dranelio.data;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.utils;
using com.dranelio.enums;
using System;
using System.Linq;
using System.Data;
using System.Data.SqlTypes;
using System.Collections.Generic;

namespace com.dranelio.factory.admin
{
    public class AdminNotificationFactory
    {
        private const string PI_ADMIN_NOTIFICATION_MATCH_SCORE = "V6PI_ADMIN_NOTIFICATION_MATCH_SCORE";
        private const string PS_ADMIN_NOTIFICATION_MATCH_SCORE = "V6PSU_ADMIN_NOTIFICATION_MATCH_SCORE";
        private const string PU_ADMIN_NOTIFICATION_MATCH_SCORE_RESET = "V6PU_ADMIN_NOTIFICATION_MATCH_SCORE_RESET";
        private const string PI_ADMIN_NOTIFICATION_STORY = "V6PI_ADMIN_NOTIFICATION_STORY";
        private const string PS_ADMIN_NOTIFICATION_STORY = "V6PSU_ADMIN_NOTIFICATION_STORY";
        private const string PU_ADMIN_NOTIFICATION_STORY_RESET = "V6PU_ADMIN_NOTIFICATION_STORY_RESET";
        /// <summary>
        /// Maximum hour before the official fixture date / time
        /// </summary>
        private const int MAX_HOURS_BEFORE_START = 2;
        /// <summary>
        /// Number of hours to expect the end of the 90' official fixture duration
        /// </summary>
        private const int MAX_HOURS_AFTER_START = 6;
        /// <summary>
        /// Number of days before and after 12:00am for matches with no official date/time, for ex. : tennis
        /// </summary>
        private const int MAX_DAYS_AFTER_START = 2;

        #region Match Score Notification
        /// <summary>
        /// Nothing is written when the result has no status, the match is not found, the id matches
        /// no case below, or the sport's window or status rule rejects the result. Every accepted
        /// branch fills the same Query, which runs once at the end.
        /// </summary>
        public void SaveNotificationMatchScore(int matchId, AdminMatchResult matchResult)
        {
            if (matchResult.Status != null)
            {
                #region check if is necessary to insert new notification

                AdminMatchEntity match = AdminFactoryHelper.AdminMatchF.Get(matchId, AdminLanguage.NotSet);
                if (match != null)
                {
                    AdminDataType eventType = AdminDataType.Event;
                    // Takes the first Event association of the match, so the match must have at
                    // least one.
                    int eventId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(AdminDataType.Match, matchId, AdminDataType.Event)[0].NetsportId;

                    // get sportId
                    AdminDataType rankingCategoryType = AdminDataType.RankingCategory;
                    // The first RankingCategory association of that event supplies the id compared
                    // against the Sport values below.
                    int sportId = AdminFactoryHelper.AdminEntityF.GetAdminEntityAssociations(eventType, eventId, rankingCategoryType)[0].NetsportId;
                    // Local time is compared with match.Date, so match.Date is treated as local
                    // time.
                    DateTime now = DateTime.Now;
                    Query query = null;
                    switch (sportId)
                    {
                        case (int)Sport.Football:

                            // Open window from two hours before to six hours after match.Date. For
                            // a 20:00 match, calls between 18:00 and 02:00 the next day are
                            // accepted; the bounds themselves are not.
                            if (now > match.Date.AddHours(-MAX_HOURS_BEFORE_START) && now < match.Date.AddHours(MAX_HOURS_AFTER_START))
                            {
                                // Football results are read as the score-and-penalty type, whose
                                // penalty strings fill the detail parameters.
                                AdminScoreAndPenaltyMatchResult res = matchResult as AdminScoreAndPenaltyMatchResult;

                                query = new Query();
                                query.CreateParameter("@MAI_ID", matchId);
                                query.CreateParameter("@SPO_ID", sportId);
                                query.CreateParameter("@MAI_TYPE_NU", (int)res.Type);

                                // Home is TeamPlayer1 and away is TeamPlayer2 in every branch.
                                query.CreateParameter("@HOME_REF_ID", res.TeamPlayer1.NetsportId);
                                query.CreateParameter("@HOME_SCORE_NU", res.Score1);
                                query.CreateParameter("@HOME_SCORE_DETAILS_CH", res.Penalty1);

                                query.CreateParameter("@AWAY_REF_ID", res.TeamPlayer2.NetsportId);
                                query.CreateParameter("@AWAY_SCORE_NU", res.Score2);
                                query.CreateParameter("@AWAY_SCORE_DETAILS_CH", res.Penalty2);

                                query.CreateParameter("@MAI_LST_ID", res.Status.Value);
                            }
                            break;
                        case (int)Sport.Basketball:
                        case (int)Sport.Baseball:
                        case (int)Sport.FieldHockey:
                        case (int)Sport.IceHockey:
                        case (int)Sport.Rugby:
                        case (int)Sport.Futsal:

                            if (now > match.Date.AddHours(-MAX_HOURS_BEFORE_START) && now < match.Date.AddHours(MAX_HOURS_AFTER_START))
                            {
                                // Basketball, field hockey and ice hockey notify only on the
                                // started, finished, postponed, suspended, abandoned or cancelled
                                // statuses. Baseball, rugby and futsal notify on any status inside
                                // the window.
                                if (sportId == (int)Sport.Basketball || sportId == (int)Sport.FieldHockey || sportId == (int)Sport.IceHockey)
                                {
                                    if (matchResult.Status.Value == (int)MatchStatus.Started || matchResult.Status.Value == (int)MatchStatus.Finished || matchResult.Status.Value == (int)MatchStatus.Postponed || matchResult.Status.Value == (int)MatchStatus.Suspended || matchResult.Status.Value == (int)MatchStatus.Abandoned || matchResult.Status.Value == (int)MatchStatus.Cancelled)
                                    {
                                        AdminScoreMatchResult res = matchResult as AdminScoreMatchResult;

                                        query = new Query();
                                        query.CreateParameter("@MAI_ID", matchId);
                                        query.CreateParameter("@SPO_ID", sportId);
                                        query.CreateParameter("@MAI_TYPE_NU", (int)res.Type);

                                        query.CreateParameter("@HOME_REF_ID", res.TeamPlayer1.NetsportId);
                                        query.CreateParameter("@HOME_SCORE_NU", res.Score1);

                                        query.CreateParameter("@AWAY_REF_ID", res.TeamPlayer2.NetsportId);
                                        query.CreateParameter("@AWAY_SCORE_NU", res.Score2);

                                        query.CreateParameter("@MAI_LST_ID", res.Status.Value);
                                    }
                                }
                                else
                                {
                                    // Same parameters as the filtered branch; these sports send no
                                    // detail strings.
                                    AdminScoreMatchResult res = matchResult as AdminScoreMatchResult;

                                    query = new Query();
                                    query.CreateParameter("@MAI_ID", matchId);
                                    query.CreateParameter("@SPO_ID", sportId);
                                    query.CreateParameter("@MAI_TYPE_NU", (int)res.Type);

                                    query.CreateParameter("@HOME_REF_ID", res.TeamPlayer1.NetsportId);
                                    query.CreateParameter("@HOME_SCORE_NU", res.Score1);

                                    query.CreateParameter("@AWAY_REF_ID", res.TeamPlayer2.NetsportId);
                                    query.CreateParameter("@AWAY_SCORE_NU", res.Score2);

                                    query.CreateParameter("@MAI_LST_ID", res.Status.Value);
                                }
                            }
                            break;
                        case (int)Sport.Tennis:

                            // Only an upper bound applies: any call before match.Date plus two
                            // days passes, including calls before the match.
                            if (now < match.Date.AddDays(MAX_DAYS_AFTER_START))
                            {
                                AdminSetMatchResult res = matchResult as AdminSetMatchResult;
                                // Nothing is written until both sides have a score for period 1.
                                // The scores sent are those first-period values, not a count of
                                // sets.
                                if (res.TeamPlayer1PeriodScore.ContainsKey(1) && res.TeamPlayer2PeriodScore.ContainsKey(1))
                                {

                                    query = new Query();
                                    query.CreateParameter("@MAI_ID", matchId);
                                    query.CreateParameter("@SPO_ID", sportId);
                                    query.CreateParameter("@MAI_TYPE_NU", (int)res.Type);

                                    query.CreateParameter("@HOME_REF_ID", res.TeamPlayer1.NetsportId);
                                    query.CreateParameter("@HOME_SCORE_NU", res.TeamPlayer1PeriodScore[1]);

                                    query.CreateParameter("@AWAY_REF_ID", res.TeamPlayer2.NetsportId);
                                    query.CreateParameter("@AWAY_SCORE_NU", res.TeamPlayer2PeriodScore[1]);

                                    query.CreateParameter("@MAI_LST_ID", res.Status.Value);
                                }
                            }
                            break;
                        case (int)Sport.Volleyball:

                            // Same two-day upper bound as tennis, with no lower bound.
                            if (now < match.Date.AddDays(MAX_DAYS_AFTER_START))
                            {
                                AdminSetAndTieBreakMatchResult res = matchResult as AdminSetAndTieBreakMatchResult;
                                if (res.TeamPlayer1PeriodScore.Count > 0 && res.TeamPlayer2PeriodScore.Count > 0)
                                {
                                    bool isPushMatch = false;
                                    // The last set considered is the lower of the two sides'
                                    // highest period keys, so a set scored by only one side is
                                    // ignored. Example: keys 1–3 for home and 1–2 for away give
                                    // maxSet 2.
                                    int maxSet = Math.Min(res.TeamPlayer1PeriodScore.Keys.Max(), res.TeamPlayer2PeriodScore.Keys.Max());
                                    // Postponed or suspended results are sent whatever the last
                                    // set's score. Otherwise the last set has to look finished
                                    // under the checks below.
                                    if (res.Status == (int)MatchStatus.Postponed || res.Status == (int)MatchStatus.Suspended)
                                    {
                                        isPushMatch = true;
                                    }
                                    else if (res.TeamPlayer1PeriodScore.ContainsKey(maxSet) && res.TeamPlayer2PeriodScore.ContainsKey(maxSet))
                                    {
                                        // is the last period finished
                                        int lastSetScore1 = res.TeamPlayer1PeriodScore[maxSet];
                                        int lastSetScore2 = res.TeamPlayer2PeriodScore[maxSet];

                                        // A set counts as ended when the leader has at least 25
                                        // points and leads by 2 (25-23, 27-25), or, in the
                                        // deciding fifth set, at least 15 points with the 2-point
                                        // lead (15-13).
                                        if (Math.Max(lastSetScore1, lastSetScore2) >= 25 && Math.Abs(lastSetScore1 - lastSetScore2) >= 2)
                                        {
                                            isPushMatch = true;
                                        }
                                        else if (maxSet == 5 && Math.Max(lastSetScore1, lastSetScore2) >= 15 && Math.Abs(lastSetScore1 - lastSetScore2) >= 2)
                                        {
                                            isPushMatch = true;
                                        }
                                        // the match has been abandonned
                                        else if (maxSet == 1 && lastSetScore1 == 0 && lastSetScore2 == 0)
                                        {
                                            // Example: only set 1 recorded at 0-0 gives maxSet 1
                                            // and sends 0-0 with details "0." and "0.".
                                            isPushMatch = true;
                                        }
                                    }

                                    if (isPushMatch)
                                    {
                                        // Set counts and detail strings are built from each set
                                        // 1..maxSet that both sides have. Example: 25-20, 22-25,
                                        // 25-18 give 2 sets to 1, with details "25.22.25." and
                                        // "20.25.18.".
                                        int playerOneSet = 0;
                                        int playerTwoSet = 0;
                                        string playerOneScores = string.Empty;
                                        string playerTwoScores = string.Empty;

                                        for (int set = 1; set <= maxSet; set++)
                                        {
                                            if (res.TeamPlayer1PeriodScore.ContainsKey(set) && res.TeamPlayer2PeriodScore.ContainsKey(set))
                                            {
                                                int score1 = res.TeamPlayer1PeriodScore[set];
                                                int score2 = res.TeamPlayer2PeriodScore[set];

                                                // For a suspended match the last set is unfinished,
                                                // so its points appear in the details but it wins no
                                                // set for either side. A tied set counts for neither
                                                // side in any case.
                                                if (res.Status != (int)MatchStatus.Suspended || set != maxSet)
                                                {
                                                    playerOneSet += score1 > score2 ? 1 : 0;
                                                    playerTwoSet += score2 > score1 ? 1 : 0;
                                                }

                                                // Each set's points are appended as decimal text,
                                                // and a dot closes every set.
                                                playerOneScores += score1;
                                                playerTwoScores += score2;

                                                // A tie-break is added in brackets only when both
                                                // sides have a nonzero value for that set. For
                                                // example, a set at 7-6 with a 7-5 tie-break becomes
                                                // "7(7)." and "6(5).".
                                                if (res.TeamPlayer1TieBreakScore.ContainsKey(set) && res.TeamPlayer2TieBreakScore.ContainsKey(set) &&
                                                    res.TeamPlayer1TieBreakScore[set] != 0 && res.TeamPlayer2TieBreakScore[set] != 0)
                                                {
                                                    playerOneScores += "(" + res.TeamPlayer1TieBreakScore[set] + ")";
                                                    playerTwoScores += "(" + res.TeamPlayer2TieBreakScore[set] + ")";
                                                }
                                                playerOneScores += ".";
                                                playerTwoScores += ".";
                                            }
                                        }

                                        // On suspension, an abandoning side of 1 or 2 gets "A"
                                        // after its details; any other value adds nothing.
                                        if (res.Status == (int)MatchStatus.Suspended)
                                        {
                                            if (res.TeamPlayerAbandonned != null)
                                            {
                                                switch (res.TeamPlayerAbandonned.Value)
                                                {
                                                    case 1:
                                                        playerOneScores += "A";
                                                        break;
                                                    case 2:
                                                        playerTwoScores += "A";
                                                        break;
                                                }
                                            }
                                        }

                                        query = new Query();
                                        query.CreateParameter("@MAI_ID", matchId);
                                        query.CreateParameter("@SPO_ID", sportId);
                                        query.CreateParameter("@MAI_TYPE_NU", (int)res.Type);

                                        query.CreateParameter("@HOME_REF_ID", res.TeamPlayer1.NetsportId);
                                        // Volleyball sends the number of sets won as the score and
                                        // the per-set string as the details.
                                        query.CreateParameter("@HOME_SCORE_NU", playerOneSet);
                                        query.CreateParameter("@HOME_SCORE_DETAILS_CH", playerOneScores);

                                        query.CreateParameter("@AWAY_REF_ID", res.TeamPlayer2.NetsportId);
                                        query.CreateParameter("@AWAY_SCORE_NU", playerTwoSet);
                                        query.CreateParameter("@AWAY_SCORE_DETAILS_CH", playerTwoScores);

                                        query.CreateParameter("@MAI_LST_ID", res.Status.Value);
                                    }
                                }
                            }
                            break;
                    }

                    // query stays null when no branch accepted the result, so no procedure runs.
                    if (query != null)
                    {
                        query.ExecuteProcedure(Database.Read, PI_ADMIN_NOTIFICATION_MATCH_SCORE);
                    }
                }
                #endregion
            }
        }

        public AdminNotificationMatchScore[] GetNotificationMatchScores()
        {
            // DateTime.MaxValue serves as the marker for no start date.
            return GetNotificationMatchScoresSince(DateTime.MaxValue);
        }

        public AdminNotificationMatchScore[] GetNotificationMatchScoresSince(DateTime startDate)
        {
            Query query = new Query();
            // The start date parameter is sent only for a real date; any filtering on it is done
            // by the procedure.
            if (startDate != DateTime.MaxValue)
            {
                query.CreateParameter("@START_DATE_DT", startDate);
            }

            DataRowCollection rows = query.GetRowsFromSP(Database.Read, PS_ADMIN_NOTIFICATION_MATCH_SCORE);
            // Stays null, not an empty array, when the procedure returns no rows, so callers must
            // check for null.
            AdminNotificationMatchScore[] arrScores = null;
            if (rows != null && rows.Count > 0)
            {
                arrScores = new AdminNotificationMatchScore[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    arrScores[i] = BuildAdminNotificationMatchScoreFromDataRow(rows[i]);
                }
            }
            return arrScores;
        }

        public void ResetNotificationMatchScores(int matchId)
        {
            Query query = new Query();
            // The parameter name is "@" followed by the string QueryHelper gives for the Match
            // type.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);

            query.ExecuteProcedure(Database.Read, PU_ADMIN_NOTIFICATION_MATCH_SCORE_RESET);
        }
        #endregion

        #region Story Notification
        public void SaveNotificationStory(AdminStoryEntity story, List<IAdminReference> associations, List<AdminPartner> mobilePartners, int sportId, int topicId)
        {
            // With no mobile partners nothing is written, not even the story record.
            if (mobilePartners.Count > 0)
            {
                Query query = new Query();

                query.CreateParameter("@STO_ID", story.NetsportId);
                query.CreateParameter("@LAN_ID", (int)story.Language);
                query.CreateParameter("@SPO_ID", sportId);
                query.CreateParameter("@RUB_ID", topicId);
                query.CreateParameter("@STO_NOTIFICATION_LEVEL_NU", (int)story.MobileAlertType);
                // A story counts as video only when its associated entity exists and has the Video
                // type. The flag is sent as byte 0 or 1.
                bool isVideo = ((story.AssociatedEntity != null) && (story.AssociatedEntity.DataType == AdminDataType.Video));
                query.CreateParameter("@STO_ISVIDEO_BL", Convert.ToByte(isVideo));
                query.CreateParameter("@STO_TITLE_CH", story.LongTitle);
                query.CreateParameter("@STO_DATE_DT", story.Date);
                query.CreateParameter("@STO_LASTUPDATE_DT", story.LastEditorialUpdate);

                // Each partner adds one single-column row holding its code.
                object[][] values = new object[mobilePartners.Count][];
                for (int i = 0; i < mobilePartners.Count; i++)
                {
                    values[i] = new object[] { mobilePartners[i].Code };
                }
                DataTable arrPartners = Query.CreateParameterDatatable(DataTableHelper.TVP_CHAR, values);
                query.CreateParameter("@TVP_PARTNERS", arrPartners);

                // The association table is added only when there is at least one association, so
                // with none the parameter is absent rather than empty.
                if (associations.Count > 0)
                {
                    object[][] values2 = new object[associations.Count][];
                    int iAssoc = 0;
                    foreach (IAdminReference a in associations)
                    {
                        // Each row holds the association's data type as an integer, then its id,
                        // in the two-int table type's column order.
                        values2[iAssoc] = new object[] { (int)a.DataType, a.NetsportId };
                        iAssoc++;
                    }
                    DataTable arrAssociations = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT, values2);
                    query.CreateParameter("@TVP_ASSOCIATIONS", arrAssociations);
                }
                query.ExecuteProcedure(Database.Read, PI_ADMIN_NOTIFICATION_STORY);
            }
        }

        public void ResetNotificationStories(int storyId)
        {
            Query query = new Query();
            // Same naming rule as the match reset, using the Story type string.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Story), storyId);

            query.ExecuteProcedure(Database.Read, PU_ADMIN_NOTIFICATION_STORY_RESET);
        }
        #endregion

        #region Private Methods
        private static AdminNotificationMatchScore BuildAdminNotificationMatchScoreFromDataRow(DataRow row)
        {
            AdminNotificationMatchScore score = new AdminNotificationMatchScore();

            // All columns except the two detail strings are read without DBNull checks, so they
            // must be present.
            score.Id = (int)row["NMS_ID"];
            score.MatchId = (int)row["MAI_ID"];
            score.SportId = (int)row["SPO_ID"];
            score.MatchType = (int)row["MAI_TYPE_NU"];
            score.HomeRefId = (int)row["HOME_REF_ID"];
            score.HomeScore = (int)row["HOME_SCORE_NU"];
            if (row["HOME_SCORE_DETAILS_CH"] != DBNull.Value)
            {
                score.HomeScoreDetails = (string)row["HOME_SCORE_DETAILS_CH"];
            }
            score.AwayRefId = (int)row["AWAY_REF_ID"];
            score.AwayScore = (int)row["AWAY_SCORE_NU"];
            if (row["AWAY_SCORE_DETAILS_CH"] != DBNull.Value)
            {
                score.AwayScoreDetails = (string)row["AWAY_SCORE_DETAILS_CH"];
            }
            score.MatchStatus = (int)row["MAI_LST_ID"];
            score.CreationDate = (DateTime)row["NMS_CREATED_DT"];

            return score;
        }

        public AdminNotificationStory[] GetNotificationStories()
        {
            // MaxValue again means no start date, as for match scores.
            return GetNotificationStoriesSince(DateTime.MaxValue);
        }

        public AdminNotificationStory[] GetNotificationStoriesSince(DateTime startDate)
        {
            AdminNotificationStory[] stories = null;
            Query query = new Query();
            if (startDate != DateTime.MaxValue)
            {
                query.CreateParameter("@START_DATE_DT", startDate);
            }
            DataSet ds = query.GetDataSetFromSP(Database.Read, PS_ADMIN_NOTIFICATION_STORY);
            // The result set holds three tables: stories, then partners, then associations. When
            // the first table has rows the other two must exist. With no story rows the method
            // returns null.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataRowCollection dtStoryRows = ds.Tables[0].Rows;
                DataRowCollection dtPartnerRows = ds.Tables[1].Rows;
                DataRowCollection dtAssocRows = ds.Tables[2].Rows;
                stories = new AdminNotificationStory[dtStoryRows.Count];
                for (int i = 0; i < dtStoryRows.Count; i++)
                {
                    stories[i] = BuildAdminNotificationStoryFromDataRow(dtStoryRows[i], dtPartnerRows, dtAssocRows);
                }
            }
            return stories;
        }

        /// <summary>
        /// Partners and associations are linked to a story by STO_ID. Both tables are scanned in
        /// full once per story, so the cost grows with the number of stories times the number of
        /// rows.
        /// </summary>
        private static AdminNotificationStory BuildAdminNotificationStoryFromDataRow(DataRow storyRow, DataRowCollection partnerRows, DataRowCollection assocRows)
        {
            AdminNotificationStory story = new AdminNotificationStory();

            story.StoryId = (int)storyRow["STO_ID"];
            story.Language = (AdminLanguage)storyRow["LAN_ID"];
            story.SportId = (int)storyRow["SPO_ID"];
            story.TopicId = (int)storyRow["RUB_ID"];
            if (storyRow["STO_NOTIFICATION_LEVEL_NU"] != DBNull.Value)
            {
                // The level column is unboxed as a byte before the enum cast, so it must come back
                // as a byte; DBNull leaves the property's default.
                story.MobileAlertType = (MobileAlertType)(byte)storyRow["STO_NOTIFICATION_LEVEL_NU"];
            }
            // Read back as a bool, so the column must arrive as a bit value even though the save
            // path sends a byte.
            story.IsVideo = (bool)storyRow["STO_ISVIDEO_BL"];
            story.SportName = (string)storyRow["SPTR_NAME_CH"];
            if (storyRow["SPE_NAME_CH"] != DBNull.Value)
            {
                story.EventName = (string)storyRow["SPE_NAME_CH"];
            }
            story.Title = (string)storyRow["STO_TITLE_CH"];
            story.Date = (DateTime)storyRow["STO_DATE_DT"];
            story.LastUpdate = (DateTime)storyRow["STO_LASTUPDATE_DT"];
            // NotificationDate comes from the notification record's creation column, not from the
            // story.
            story.NotificationDate = (DateTime)storyRow["NST_CREATED_DT"];

            // partners relation
            foreach (DataRow dtPartnerRow in partnerRows)
            {
                if ((int)dtPartnerRow["STO_ID"] == story.StoryId)
                {
                    // Partner codes are lowercased before the lookup in
                    // AdminPublicationFactory.AdminPartners, so the lookup always uses a lowercase
                    // key.
                    story.Partners.Add(AdminPublicationFactory.AdminPartners[((string)dtPartnerRow["PAR_CODE_CH"]).ToLower()]);
                }
            }

            // associations relation
            foreach (DataRow dtAssocRow in assocRows)
            {
                if ((int)dtAssocRow["STO_ID"] == story.StoryId)
                {
                    // Each association row becomes a type and id pair, the same pair
                    // SaveNotificationStory sends.
                    story.Associations.Add(new AssociationForNotification((AdminDataType)dtAssocRow["TYPE_NU"], (int)dtAssocRow["REF_ID"]));
                }
            }
            return story;
        }
        #endregion
    }
}
