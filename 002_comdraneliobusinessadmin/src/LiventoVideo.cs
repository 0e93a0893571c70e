/*
 * Represents one video action loaded from a database row and builds its display titles. The
 * DataRow constructor copies each column into a property when it is not DBNull, and derives the
 * language from the first site in a comma-separated list. Generatecomment picks a comment template
 * by SportId, parses CommentJson with it, and writes the same result to LongTitle and ShortTeaser.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;

namespace com.dranelio.business.admin
{
    public class LiventoVideo
    {
        public DateTime ValidityEndDate { get; set; }
        public DateTime StartTimeCode { get; set; }
        public DateTime EndTimeCode { get; set; }
        public bool NotifyJournalist { get; set; }
        public string VideoDescription { get; set; }
        public string GeoBlocking { get; set; }
        public int ActionId { get; set; }
        public int SportId { get; set; }
        public int ChannelId { get; set; }
        public string Sites { get; set; }
        public int ActionType { get; set; }
        public string LongTitle { get; set; }
        public int dynamicComment { get; set; }
        public string ShortTeaser { get; set; }
        public AdminLanguage Language { get; set; }
        public string UrlStream { get; set; }
        public string VideoFilePath { get; set; }
        public string UrlImage { get; set; }
        public string ImageFilePath { get; set; }

        /// <summary>
        /// Seconds between the two time codes: a start of 10:00:00 and an end of 10:01:30 give 90.
        /// The result is negative if the end precedes the start, and 0 when both are unset.
        /// </summary>
        public double Duration {
            get { return (EndTimeCode - StartTimeCode).TotalSeconds; }
        }

        public int MatchId { get; set; }
        public string CommentJson { get; set; }
        public int UserId { get; set; }

        /// <summary>
        /// Every column is read by name, so the row's table must contain all of them or the indexer
        /// throws. The casts unbox directly, so each column's type must match exactly or an
        /// InvalidCastException follows. DBNull columns leave the property at its default: 0, null,
        /// false or DateTime.MinValue.
        /// </summary>
        public LiventoVideo(DataRow row)
        {



            if (row["ACT_ID"] != DBNull.Value) { this.ActionId = (int)row["ACT_ID"]; }
            if (row["ACT_START_TC"] != DBNull.Value) { this.StartTimeCode = (DateTime)row["ACT_START_TC"]; }
            if (row["ACT_END_TC"] != DBNull.Value) { this.EndTimeCode = (DateTime)row["ACT_END_TC"]; }
            if (row["EQX_USL_ID"] != DBNull.Value) { this.UserId = (int)row["EQX_USL_ID"]; }

            if (row["EQX_VALIDITY_END_DATE"] != DBNull.Value) { this.ValidityEndDate = (DateTime)row["EQX_VALIDITY_END_DATE"]; }
            if (row["EQX_NOTIFY_JOURNALIST"] != DBNull.Value) { this.NotifyJournalist = (bool)row["EQX_NOTIFY_JOURNALIST"]; }
            if (row["ACT_INTERNAL_COMMENT"] != DBNull.Value) { this.VideoDescription = (string)row["ACT_INTERNAL_COMMENT"]; }
            if (row["EQX_GEOBLOCKING"] != DBNull.Value) { this.GeoBlocking = (string)row["EQX_GEOBLOCKING"]; }

            if (row["EQX_SITES"] != DBNull.Value)
            { 
                this.Sites = (string)row["EQX_SITES"];
                if (!string.IsNullOrEmpty(this.Sites))
                {
                    // The first comma-separated entry is taken as the language number; for
                    // example, "2,7" yields (AdminLanguage)2. Convert.ToInt32 throws
                    // FormatException if that entry is not numeric.
                    this.Language = (AdminLanguage)Convert.ToInt32(this.Sites.Split(',')[0]);
                }
            }
            if (row["ACT_CHANNEL_ID"] != DBNull.Value) { this.ChannelId = (int)row["ACT_CHANNEL_ID"]; }
            if (row["ACT_TYPE_ACTION"] != DBNull.Value) { this.ActionType = (int)row["ACT_TYPE_ACTION"]; }
            if (row["ACT_COMMENT"] != DBNull.Value) { this.dynamicComment = (int)row["ACT_COMMENT"]; }
            if (row["INR_URL_STREAM"] != DBNull.Value) { this.UrlStream = (string)row["INR_URL_STREAM"]; }
            if (row["INR_VIDEO_FILE_PATH"] != DBNull.Value) { this.VideoFilePath = (string)row["INR_VIDEO_FILE_PATH"]; }
            if (row["INR_IMAGE_FILE_PATH"] != DBNull.Value) { this.ImageFilePath = (string)row["INR_IMAGE_FILE_PATH"]; }
            
            if (row["ACT_SPORTID"] != DBNull.Value) { this.SportId = (int)row["ACT_SPORTID"]; }
            if (row["ACT_MATCH_ID"] != DBNull.Value) { this.MatchId = (int)row["ACT_MATCH_ID"]; }
            if (row["ACT_COMMENTJSON"] != DBNull.Value) { this.CommentJson = (string)row["ACT_COMMENTJSON"]; }
        }

        /// <summary>
        /// Placeholders in labelComment are filled from CommentJson, and labelActionType leads
        /// every title. Football example: label "Goal", Team1 "A", Team2 "B" and labelComment "by
        /// %player%" with Player "P" give "Goal : A - B by P ".
        /// </summary>
        public void Generatecomment(string labelActionType, string labelComment)
        {
            //Football
            if (this.SportId == (int)LiventoSportEnum.FootBall)
            {
                var teamcomment = new LiventoActionTemplateTeam(this.CommentJson, (int)this.Language);
                this.LongTitle = string.Format("{0} : {1} - {2} {3}", labelActionType, teamcomment.Team1, teamcomment.Team2, teamcomment.Generatecomment(labelComment));
                this.ShortTeaser = this.LongTitle;
            }

            //Tennis
            else if (this.SportId == (int)LiventoSportEnum.Tennis)
            {
                // The language is passed, but that constructor does not read it.
                var tenniscomment = new LiventoActionTemplateTennis(this.CommentJson, (int)this.Language);
                this.LongTitle = string.Format("{0} : {1} - {2} {3}", labelActionType, tenniscomment.Player1, tenniscomment.Player2, tenniscomment.Generatecomment(labelComment));
                this.ShortTeaser = this.LongTitle;
            }

            // Cycling 
            else if (this.SportId == (int)LiventoSportEnum.Cycling)
            {
                var cyclingComment = new LiventoActionTemplateCycling(this.CommentJson);
                this.LongTitle = string.Format("{0} : {1} - {2}", labelActionType, cyclingComment.Race, cyclingComment.Generatecomment(labelComment));
                this.ShortTeaser = this.LongTitle;
            }

            //MotorSports
            else if (this.SportId == (int)LiventoSportEnum.MotorSports)
            {
                var motorSportsComment = new LiventoActionTemplateMotorSports(this.CommentJson);
                this.LongTitle = string.Format("{0} : {1} - {2}", labelActionType, motorSportsComment.Race, motorSportsComment.Generatecomment(labelComment));
                this.ShortTeaser = this.LongTitle;
            }

            //WEC
            else if (this.SportId == (int)LiventoSportEnum.WEC)
            {
                // WEC parses CommentJson with the motor-sports template, so its title has the same
                // race-plus-comment shape as the branch above.
                var motorSportsComment = new LiventoActionTemplateMotorSports(this.CommentJson);
                this.LongTitle = string.Format("{0} : {1} - {2}", labelActionType, motorSportsComment.Race, motorSportsComment.Generatecomment(labelComment));
                this.ShortTeaser = this.LongTitle;
            }

            // WinterSports
            else if (this.SportId == (int)LiventoSportEnum.AlpineSkiing || this.SportId == (int)LiventoSportEnum.SkiJumping || this.SportId == (int)LiventoSportEnum.NordicCombined || this.SportId == (int)LiventoSportEnum.CrossCountrySkiing || this.SportId == (int)LiventoSportEnum.Biathlon)
            {
                var winteSportsComment = new LiventoActionTemplateWinterSports(this.CommentJson);
                // Winter-sports titles show only the label and the player; labelComment is not
                // used in this branch.
                this.LongTitle = string.Format("{0} : {1}", labelActionType, winteSportsComment.Player);
                this.ShortTeaser = this.LongTitle;
            }

            // Other sports
            else
            {
                // Sports without a template get the bare label, and CommentJson is never parsed,
                // so it may be null here.
                this.LongTitle = labelActionType;
                this.ShortTeaser = this.LongTitle;
            }

        }
    }
}
