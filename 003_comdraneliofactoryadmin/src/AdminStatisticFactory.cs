/*
 * Adds and removes statistic types, their per-language names, match statistics and event
 * statistics in the V6 database. Each public method builds a new Query, adds named parameters, and
 * runs one stored procedure. No state is shared between calls apart from the procedure-name
 * fields. Parameter names for sport, match, team, player, event and round are built by
 * QueryHelper.GetTypeString and prefixed with "@", so every method names those parameters the same
 * way. InsertMatchStats sends a whole list of match rows in one table-valued parameter, where
 * InsertMatchStat sends a single row.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.factory.admin.utils;
using System.Collections.Generic;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// The class is stateless and every method returns void, so the only result of a call is the
    /// database change. There is no try/catch, so any exception raised by Query or the procedure
    /// reaches the caller.
    /// </summary>
    public class AdminStatisticFactory
    {
        /// <summary>
        /// Stored procedure names. Insert methods use the PI_ names and delete methods use the PD_
        /// names, each paired by entity: match stat, match stat list, event stat, stat type and
        /// stat type translation.
        /// </summary>
        private const string PI_ADMIN_MATCH_STAT = "V6PI_ADMIN_MATCH_STAT";
        private const string PI_ADMIN_MATCH_STATS = "V6PI_ADMIN_MATCH_STATS";
        private const string PD_ADMIN_MATCH_STAT = "V6PD_ADMIN_MATCH_STAT";
        private const string PI_ADMIN_EVENT_STAT = "V6PI_ADMIN_EVENT_STAT";
        private const string PD_ADMIN_EVENT_STAT = "V6PD_ADMIN_EVENT_STAT";
        /// <summary>
        /// Unlike the constants above, these four are static fields that can be reassigned and are
        /// shared by all instances. Nothing in this class reassigns them, so they act the same as
        /// the constants.
        /// </summary>
        private static string PI_ADMIN_STAT_TYPE = "V6PI_ADMIN_STAT_TYPE";
        private static string PD_ADMIN_STAT_TYPE = "V6PD_ADMIN_STAT_TYPE";
        private static string PI_ADMIN_STAT_TYPE_TRANSLATION = "V6PI_ADMIN_STAT_TYPE_TRANSLATION";
        private static string PD_ADMIN_STAT_TYPE_TRANSLATION = "V6PD_ADMIN_STAT_TYPE_TRANSLATION";

        // STATTYPE

        /// <summary>
        /// deletes statistic
        /// </summary>
        /// <param name="statisticTypeId">statisticTypeId</param>
        public void DeleteAdminStatistic(int statisticTypeId)
        {
            Query query = new Query();
            // The statistic type is removed by its id alone, with no sport or language parameter.
            query.CreateParameter("@STT_ID", statisticTypeId);
            query.ExecuteProcedure(Database.V6, PD_ADMIN_STAT_TYPE);
        }

        /// <summary>
        /// deletes statistic translation
        /// </summary>
        /// <param name="statisticTypeId">statisticTypeId</param>
        /// <param name="language">language</param>
        public void DeleteAdminStatisticTranslation(int statisticTypeId, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@STT_ID", statisticTypeId);
            // The enum is cast to int, so the procedure receives the enum's numeric value and
            // never its name.
            query.CreateParameter("@LAN_ID", (int)language);
            query.ExecuteProcedure(Database.V6, PD_ADMIN_STAT_TYPE_TRANSLATION);
        }

        /// <summary>
        /// inserts statistic
        /// </summary>
        /// <param name="statisticTypeId">statisticTypeId</param>
        /// <param name="sportId">sportId</param>
        /// <param name="isPlayerStat">type of statistic (player stat is used for player details</param>
        public void InsertAdminStatistic(int statisticTypeId, int sportId, bool isPlayerStat)
        {
            Query query = new Query();
            query.CreateParameter("@STT_ID", statisticTypeId);
            // The parameter name is "@" followed by whatever GetTypeString returns for Sport. The
            // same call appears in the match and event methods, so all of them bind the sport id
            // under one name.
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@STT_ISPERSON_BL", isPlayerStat);
            query.ExecuteProcedure(Database.V6, PI_ADMIN_STAT_TYPE);
        }

        /// <summary>
        /// inserts statistic translation
        /// </summary>
        /// <param name="statisticTypeId">statisticTypeId</param>
        /// <param name="statisticTypeName">statisticTypeName</param>
        /// <param name="language">language</param>
        public void InsertAdminStatisticTranslation(int statisticTypeId, string statisticTypeName, AdminLanguage language)
        {
            Query query = new Query();
            query.CreateParameter("@STT_ID", statisticTypeId);
            // The name is bound without checks; how a null or empty name is stored depends on
            // Query and the procedure.
            query.CreateParameter("@STT_NAME_CH", statisticTypeName);
            query.CreateParameter("@LAN_ID", (int)language);
            query.ExecuteProcedure(Database.V6, PI_ADMIN_STAT_TYPE_TRANSLATION);
        }

        // MATCHSTAT
        /// <summary>
        /// deletes match statistic
        /// </summary>
        /// <param name="sportId">sportId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="teamId">teamId</param>
        /// <param name="playerId">playerId</param>
        /// <param name="statusId">statusId</param>
        /// <param name="statTypeId">statTypeId</param>
        /// <param name="externalActionId">externalActionId</param>
        /// <param name="period">period</param>
        public void DeleteMatchStat(int sportId, int matchId, int teamId, int playerId, int statusId, int statTypeId, int externalActionId, int period)
        {
            // The row to delete is identified by all eight values, including the external action
            // id and the period. Two stats that differ only in period are therefore deleted
            // separately.
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), teamId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), playerId);
            query.CreateParameter("@LST_ID", statusId);
            query.CreateParameter("@STT_ID", statTypeId);
            query.CreateParameter("@LEL_EXT_ID", externalActionId);
            query.CreateParameter("@MST_PERIOD_NU", period);
            query.ExecuteProcedure(Database.V6, PD_ADMIN_MATCH_STAT);
        }

        /// <summary>
        /// Single-row insert with the same key parameters as DeleteMatchStat. It also binds the
        /// points as text (MST_POINTS_CH) and as a number (MST_POINTS_NU).
        /// </summary>
        public void InsertMatchStat(int sportId, int matchId, int teamId, int playerId, int statusId, int statTypeId, string points, int pointsSort, int externalActionId, int period)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), teamId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), playerId);
            query.CreateParameter("@LST_ID", statusId);
            query.CreateParameter("@STT_ID", statTypeId);
            query.CreateParameter("@MST_POINTS_CH", points);
            query.CreateParameter("@MST_POINTS_NU", pointsSort);
            query.CreateParameter("@LEL_EXT_ID", externalActionId);
            query.CreateParameter("@MST_PERIOD_NU", period);
            query.ExecuteProcedure(Database.V6, PI_ADMIN_MATCH_STAT);
        }

        /// <summary>
        /// inserts a list of match statistics
        /// </summary>
        /// <param name="sportId">sportId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="teamId">teamId</param>
        /// <param name="playerId">playerId</param>
        /// <param name="statusId">statusId</param>
        /// <param name="statistics">statistics</param>
        public void InsertMatchStats(int sportId, int matchId, int teamId, int playerId, int statusId, List<AdminMatchStatistic> statistics)
        {
            // Each statistic becomes an object[] in the order StatTypeId, PointsNu, Period,
            // PointsCh, which must match the column order of the TVP_INT_INT_INT_CHAR table type.
            // For example, StatTypeId 5, PointsNu 12, Period 2 and PointsCh "12" become the row
            // {5, 12, 2, "12"}.
            System.Collections.Generic.List<object[]> stats = new System.Collections.Generic.List<object[]>();
            // A null list is treated like an empty one. The procedure still runs, but with a table
            // that has no rows.
            if (statistics != null)
                foreach (AdminMatchStatistic i in statistics)
                    stats.Add(new object[] { i.StatTypeId, i.PointsNu, i.Period, i.PointsCh });

            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Match), matchId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), teamId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), playerId);
            query.CreateParameter("@LST_ID", statusId);
            // The rows are packed into a table-valued parameter. Sport, match, team, player and
            // status are bound once and apply to every row in it.
            query.CreateParameter("@STATS_TVP", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_INT_CHAR, stats.ToArray()));
            // One procedure call covers the whole list, in contrast to calling InsertMatchStat
            // once per row.
            query.ExecuteProcedure(Database.V6, PI_ADMIN_MATCH_STATS);
        }

        // EVENTSTAT

        /// <summary>
        /// deletes event statistic
        /// </summary>
        /// <param name="sportId">sportId</param>
        /// <param name="eventId">eventId</param>
        /// <param name="teamId">teamId</param>
        /// <param name="playerId">playerId</param>
        /// <param name="roundId">roundId</param>
        /// <param name="statTypeId">statTypeId</param>
        public void DeleteEventStat(int sportId, int eventId, int teamId, int playerId, int roundId, int statTypeId)
        {
            // Event stats are keyed by sport, event, team, player, round and stat type. Unlike
            // match stats, there is no period or external action id.
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), eventId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), teamId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), playerId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Round), roundId);
            query.CreateParameter("@STT_ID", statTypeId);
            query.ExecuteProcedure(Database.V6, PD_ADMIN_EVENT_STAT);
        }

        /// <summary>
        /// inserts event statistic
        /// </summary>
        /// <param name="sportId">sportId</param>
        /// <param name="eventId">eventId</param>
        /// <param name="teamId">teamId</param>
        /// <param name="playerId">playerId</param>
        /// <param name="roundId">roundId</param>
        /// <param name="statTypeId">statTypeId</param>
        /// <param name="points">points</param>
        /// <param name="pointsSort">pointsSort</param>
        /// <param name="matchesPlayed">matchesPlayed</param>
        /// <param name="matchesStarted">matchesStarted</param>
        /// <param name="minutesPlayed">minutesPlayed</param>
        public void InsertEventStat(int sportId, int eventId, int teamId, int playerId, int roundId, int statTypeId, string points, int pointsSort, int matchesPlayed, int matchesStarted, int minutesPlayed)
        {
            Query query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), sportId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Event), eventId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Team), teamId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Player), playerId);
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Round), roundId);
            query.CreateParameter("@STT_ID", statTypeId);
            // The points are bound both as text (EST_POINTS_CH) and as a number (EST_POINTS_NU),
            // the same pattern as the match stat insert.
            query.CreateParameter("@EST_POINTS_CH", points);
            query.CreateParameter("@EST_POINTS_NU", pointsSort);
            // Only these three counts pass through Query.GetSqlValue before binding; the other
            // integers are bound directly. Any conversion GetSqlValue applies therefore affects
            // only the matches-played, matches-started and minutes-played columns.
            query.CreateParameter("@EST_MATCHES_PLAYED_NU", Query.GetSqlValue(matchesPlayed));
            query.CreateParameter("@EST_MATCHES_STARTED_NU", Query.GetSqlValue(matchesStarted));
            query.CreateParameter("@EST_MINUTES_PLAYED_NU", Query.GetSqlValue(minutesPlayed));
            // All eleven values go to the insert procedure in a single call.
            query.ExecuteProcedure(Database.V6, PI_ADMIN_EVENT_STAT);
        }
    }
}
