/*
 * Maps tweet elements of a live comment to and from the database for the generic element factory
 * base, along with the tweet's media list, which lives in its own table keyed by comment id.
 * Saving writes medias through a separate procedure with a table-valued parameter while the
 * tweet's own parameters are being built. Loading reads the tweet row, then queries its medias and
 * sorts them by order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using System.Linq;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin
{
    public class AdminLiveCommentTweetFactory : AdminLiveCommentElementFactoryT<AdminLiveCommentTweet>
    {
        #region Implementation of AdminLiveCommentElementFactoryT<AdminLiveCommentTweet>

        /// <summary>
        /// Separate read and write procedures for tweet medias, both run against
        /// Database.MediaAdmin.
        /// </summary>
        private const string PS_ADMIN_LIVE_COMMENT_TWEET_MEDIA = "V6PS_ADMIN_LIVE_COMMENT_TWEET_MEDIA";
        private const string PI_ADMIN_LIVE_COMMENT_TWEET_MEDIA = "V6PI_ADMIN_LIVE_COMMENT_TWEET_MEDIA";

        protected override string GetProcedure
        {
            get { return "V6PS_ADMIN_LIVE_COMMENT_TWEET"; }
        }

        protected override string SaveProcedure
        {
            get { return "V6PI_ADMIN_LIVE_COMMENT_TWEET"; }
        }

        protected override void BuildLiveCommentElementParameters(Query query, AdminLiveCommentTweet tweet, int commentId)
        {
            query.CreateParameter("@TWEET_CREATED_DT", tweet.Date);
            query.CreateParameter("@TWEET_TEXT_CH", tweet.Text);
            query.CreateParameter("@TWEET_URL_CH", tweet.Url);
            query.CreateParameter("@TWEET_USER_CH", tweet.User);
            query.CreateParameter("@TWEET_USER_NAME_CH", tweet.UserName);
            query.CreateParameter("@TWEET_VERIFIED_BL", tweet.Verified);
            query.CreateParameter("@TWEET_IMG_PROFILE_URL_CH", tweet.ImageProfileUrl);
            query.CreateParameter("@TWEET_USER_RETWEET_CH", tweet.UserRetweet);
            query.CreateParameter("@TWEET_HTML_TEXT_CH", tweet.HtmlText);

            // Medias are saved as a side effect here, in their own procedure call keyed by
            // commentId; a null or empty list skips that call entirely.
            if (tweet.Medias != null && tweet.Medias.Count > 0)
            {
                SaveTweetMedias(tweet, commentId);
            }
        }

        /// <summary>
        /// Date, text, URL and user are cast without a DBNull check, so nulls there throw. The
        /// other columns are optional, and a null verified flag becomes false.
        /// </summary>
        protected override AdminLiveCommentTweet BuildLiveCommentElementFromDataRow(DataRow row, AdminLanguage language, int commentId)
        {
            var tweet = new AdminLiveCommentTweet
                            {
                                Date = (DateTime)row["TWEET_CREATED_DT"],
                                Text = (string)row["TWEET_TEXT_CH"],
                                Url = (string)row["TWEET_URL_CH"],
                                User = (string)row["TWEET_USER_CH"]
                            };

            if (row["TWEET_USER_NAME_CH"] != DBNull.Value)
                tweet.UserName = (string)row["TWEET_USER_NAME_CH"];

            if (row["TWEET_VERIFIED_BL"] != DBNull.Value)
                tweet.Verified = (bool)row["TWEET_VERIFIED_BL"];
            else
                tweet.Verified = false;

            if (row["TWEET_IMG_PROFILE_URL_CH"] != DBNull.Value)
                tweet.ImageProfileUrl = (string)row["TWEET_IMG_PROFILE_URL_CH"];

            if (row["TWEET_USER_RETWEET_CH"] != DBNull.Value)
                tweet.UserRetweet = (string)row["TWEET_USER_RETWEET_CH"];

            if (row["TWEET_HTML_TEXT_CH"] != DBNull.Value)
                tweet.HtmlText = (string)row["TWEET_HTML_TEXT_CH"];

            // Medias are always loaded, so after a read Medias is never null; at worst it is an
            // empty list.
            tweet.Medias = GetTweetMedias(commentId);

            return tweet;
        }

        /// <summary>
        /// Only reached with a non-empty Medias list; commentId ties the inserted rows to the live
        /// comment.
        /// </summary>
        private void SaveTweetMedias(AdminLiveCommentTweet tweet, int commentId)
        {
            //Parameters
            var query = new Query();
            query.CreateParameter("@LCO_ID", commentId);

            //TVP
            var datas = new object[tweet.Medias.Count][];
            // Each media becomes a row of Order, TypeMedia, Url, in that order, which must match
            // the column layout of the TVP_INT_INT_CHAR table type.
            for (int i = 0; i < tweet.Medias.Count; i++)
            {
                datas[i] = new object[]
                {
                    tweet.Medias[i].Order,
                    tweet.Medias[i].TypeMedia,
                    tweet.Medias[i].Url
                };
            }
            var datatable = Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT_CHAR, datas);
            query.CreateParameter("@TVP_MEDIAS", datatable);

            //PROC
            query.ExecuteProcedure(Database.MediaAdmin, PI_ADMIN_LIVE_COMMENT_TWEET_MEDIA);
        }

        private List<AdminLiveCommentTweetMedia> GetTweetMedias(int tweetId)
        {
            var query = new Query();

            query.CreateParameter("@LCO_ID", tweetId);

            var result = query.GetRowsFromSP(Database.MediaAdmin, PS_ADMIN_LIVE_COMMENT_TWEET_MEDIA);

            var medias = new List<AdminLiveCommentTweetMedia>();
            if (result != null && result.Count > 0)
            {
                foreach (DataRow row in result)
                {
                    var media = new AdminLiveCommentTweetMedia
                                    {
                                        Order = (int) row["TWEET_MEDIA_ORDER_NU"],
                                        TypeMedia = (TwitterMediaType) row["TWEET_MEDIA_TYPE_NU"],
                                        Url = row["TWEET_MEDIA_URL_CH"].ToString()
                                    };
                    medias.Add(media);
                }
            }
            // Sorted ascending by Order whatever order the procedure returns. List.Sort is not
            // stable, so medias sharing an Order may come back in any relative order.
            medias.Sort((s1, s2) => s1.Order.CompareTo(s2.Order));
            return medias;
        }
        #endregion
    }
}
