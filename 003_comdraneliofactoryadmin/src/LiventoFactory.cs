/*
 * Records acceptance of instant replays and quick clips in the Livento database through stored
 * procedures, then looks them up again. Each accept method sends a status code and media URLs and
 * paths and runs the update procedure. It then re-reads the record with the matching lookup, so
 * the caller gets the looked-up id, or -1 when the record is not found. A separate lookup returns
 * the video attached to an action id.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.logging;

namespace com.dranelio.factory.admin
{
    /// <summary>
    /// Replay and short clip acceptance against the DranelioVideo database.
    /// </summary>
    public static class LiventoFactory
    {
        #region Constants & Members

        private static string PS_LIVENTO_INSTANT_REPLAY_BY_ID = "V6PS_LIVENTO_INSTANT_REPLAY_BY_ID";
        private static string PU_ACCEPT_LIVENTO_INSTANT_REPLAY = "V6PU_ACCEPT_LIVENTO_INSTANT_REPLAY";
        private static string PS_EQUINOXE_VIDEO_BY_ACT_ID = "V6PS_EQUINOXE_VIDEO_BY_ACT_ID";

        private static string PU_ACCEPT_LIVENTO_QUICKY_VIDZ = "V6PU_ACCEPT_LIVENTO_QUICKY_VIDZ";
        private static string PS_LIVENTO_QUICKY_VIDZ_BY_ID  = "V6PS_LIVENTO_QUICKY_VIDZ_BY_ID";

        #endregion

        /// <summary>
        /// Returns the ACT_ID column of the first row, not the replay id passed in; -1 means no row
        /// came back.
        /// </summary>
        public static int IsInstantReplayExist(int id)
        {
            Log.Info("LiventoFactory.IsInstantReplayExist({0})", id);
            var query = new Query();
            query.CreateParameter("@InstantReplayId", id);
            var rows = query.GetRowsFromSP(Database.Livento, PS_LIVENTO_INSTANT_REPLAY_BY_ID);
            if (rows != null && rows.Count > 0)
                return (int) rows[0]["ACT_ID"];

            Log.Warn("LiventoFactory.IsInstantReplayExist({0}) - IR does not exist", id);
            return -1;
        }

        static public int AcceptInstantReplay(int instantReplayId, string newStatus, string urlImage, string urlStream, string videoFilePath, string imageFilePath)
        {
            var query = new Query();
            query.CreateParameter("@InstantReplayId", instantReplayId);
            // Status strings are compared exactly: "OK" maps to 1, "NOK" to 2, and any other
            // value, including "ok" or null, to 0.
            int newStatus2 = 0;
            if (newStatus == "OK")
            {
                newStatus2 = 1;
            }
            if (newStatus == "NOK")
            {
                newStatus2 = 2;
            }
            query.CreateParameter("@NewStatus", newStatus2);
            // Unlike AcceptQuickyVidz, null URLs here are passed through as they are.
            query.CreateParameter("@UrlImage", urlImage);
            query.CreateParameter("@UrlStream", urlStream);
            query.CreateParameter("@VideoFilePath", videoFilePath);
            query.CreateParameter("@ImageFilePath", imageFilePath);

            query.ExecuteProcedure(Database.Livento, PU_ACCEPT_LIVENTO_INSTANT_REPLAY);
            // The return value comes from a fresh lookup after the update, so -1 means the replay
            // could not be read back.
            return IsInstantReplayExist(instantReplayId);
        }

        public static int AcceptQuickyVidz(int quickyVidzId, string newStatus, string videoFilePath, string imageFilePath, string urlStream=null, string urlImage=null)
        {
            var query = new Query();
            query.CreateParameter("@quickyVidzId", quickyVidzId);
            int newStatusInt = 0;
            if (newStatus == "OK")
            {
                newStatusInt = 1;
            }
            if (newStatus == "NOK")
            {
                newStatusInt = 2;
            }

            query.CreateParameter("@NewStatus", newStatusInt);

            // Missing URLs are sent as empty strings rather than null; the default arguments make
            // both optional for callers.
            if (urlImage == null) urlImage = string.Empty;
            if (urlStream == null) urlStream = string.Empty;

            query.CreateParameter("@UrlImage", urlImage);
            query.CreateParameter("@UrlStream", urlStream);
            query.CreateParameter("@VideoFilePath", videoFilePath);
            query.CreateParameter("@ImageFilePath", imageFilePath);

            query.ExecuteProcedure(Database.Livento, PU_ACCEPT_LIVENTO_QUICKY_VIDZ);
            return IsQuickyVidzExist(quickyVidzId);
        }

        /// <summary>
        /// Returns QVZ_id from the first row, or -1 when the procedure returns no rows.
        /// </summary>
        public static int IsQuickyVidzExist(int id)
        {
            Log.Info("LiventoFactory.IsQuickyVidzExist({0})", id);
            var query = new Query();
            query.CreateParameter("@QuickyVidzId", id);
            var rows = query.GetRowsFromSP(Database.Livento, PS_LIVENTO_QUICKY_VIDZ_BY_ID);
            if (rows != null && rows.Count > 0)
                return (int) rows[0]["QVZ_id"];

            Log.Warn("LiventoFactory.IsQuickyVidzExist({0}) - QVZ does not exist", id);
            return -1;
        }

        /// <summary>
        /// Builds a LiventoVideo from the first row only, and returns null when no row matches the
        /// action id.
        /// </summary>
        public static LiventoVideo GetEquinoxeVideo(int actionId)
        {
            Log.Info("LiventoFactory.GetEquinoxeVideo({0})", actionId);
            var query = new Query();
            query.CreateParameter("@ACT_ID", actionId);
            var rows = query.GetRowsFromSP(Database.Livento, PS_EQUINOXE_VIDEO_BY_ACT_ID);
            if (rows != null && rows.Count > 0)
                return new LiventoVideo(rows[0]);

            return null;
        }
    }
}
