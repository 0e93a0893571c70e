/*
 * Maps embedded-media elements of a live comment to and from the database. It supplies the read
 * and write procedure names and the column mapping that the generic element factory base uses.
 */
using System;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.data;

namespace com.dranelio.factory.admin
{
    public class AdminLiveCommentEmbedFactory : AdminLiveCommentElementFactoryT<AdminLiveCommentEmbed>
    {
        #region Implementation of AdminLiveCommentElementFactoryT<AdminLiveCommentEmbed>

        protected override string GetProcedure
        {
            get { return "V6PS_ADMIN_LIVE_COMMENT_EMBED"; }
        }

        protected override string SaveProcedure
        {
            get { return "V6PI_ADMIN_LIVE_COMMENT_EMBED"; }
        }

        /// <summary>
        /// The embed type enum is sent as its integer value and read back by casting that integer,
        /// so enum member values must stay in step with stored EMT_ID values.
        /// </summary>
        protected override void BuildLiveCommentElementParameters(Query query, AdminLiveCommentEmbed video, int commentId)
        {
            query.CreateParameter("@EMT_ID", (int)video.TypeEmbed);
            query.CreateParameter("@EMBED_TITLE_CH", Query.GetSqlValue(video.Title));
            query.CreateParameter("@EMBED_URL_CH", video.Url);
        }

        /// <summary>
        /// EMT_ID and EMBED_URL_CH are cast directly, so a null in either throws
        /// InvalidCastException. Only the title is optional, and it stays unset when null.
        /// </summary>
        protected override AdminLiveCommentEmbed BuildLiveCommentElementFromDataRow(DataRow row, AdminLanguage language, int commentId)
        {
            var video = new AdminLiveCommentEmbed
            {
                TypeEmbed = (enums.EmbedType) row["EMT_ID"],
                Url = (string)row["EMBED_URL_CH"]
            };

            if(row["EMBED_TITLE_CH"] != DBNull.Value)
                video.Title = (string) row["EMBED_TITLE_CH"];

            return video;
        }

        #endregion
    }
}
