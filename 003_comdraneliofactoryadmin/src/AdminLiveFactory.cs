/*
 * Reads and writes live coverage records through stored procedures on the DataWarehouse database:
 * lives tied to an entity, their ordered comments with entity associations and embedded elements,
 * and the icons available for a sport. Each public method builds a fresh Query, binds parameters,
 * runs one procedure and maps the returned rows through the private Build methods. Comments are
 * stored in two forms. One is the structured HTML text. The other is a flattened plain copy made
 * by CleaningHtml when saving, or wrapped back into the paragraph/text structure when a row has no
 * HTML. Saving a comment inserts it first and then saves any embedded element, so the element can
 * use the id the database returned.
 */
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.factory.admin.utils;
using com.dranelio.toolkit;
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;


namespace com.dranelio.factory.admin
{
    public class AdminLiveFactory
    {
        private const int DB_LENGTH_LCO_COMMENT_CH = 1000;
        #region Properties
        
        /// <summary>
        /// Stored procedure names; every call in this class runs them against
        /// Database.DataWarehouse.
        /// </summary>
        private static String PS_LIVE = "V6PS_ADMIN_LIVE";
        private static String PS_LIVE_FIND = "V6PS_ADMIN_LIVE_FIND";
        private static String PI_LIVE = "V6PI_ADMIN_LIVE";
        private static String PS_COMMENTS = "V6PS_ADMIN_LIVE_COMMENTS";
        private static String PS_COMMENT = "V6PS_ADMIN_LIVE_COMMENT";
        private static String PD_COMMENT = "V6PD_ADMIN_LIVE_COMMENT";
        private static String PI_COMMENT = "V6PI_ADMIN_LIVE_COMMENT";
        private static String PS_ICONS = "V6PS_ADMIN_LIVE_ICONS";

        private static String PD_ADMIN_LIVE_COMMENT_ELEMENT = "V6PD_ADMIN_LIVE_COMMENT_ELEMENT";

        /// <summary>
        /// Final cleanup pass that removes any remaining lowercase tag without attributes: opening,
        /// closing or self-closing (such as &lt;br/&gt;). Uppercase tags or tags carrying
        /// attributes do not match and are left in the text.
        /// </summary>
        private static Regex cleanerXmlWithStringEmpty = new Regex("<(?:[a-z]+)>|</(?:[a-z]+)>|(?:<[a-z]+\\s?/>)", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Multiline);
        /// <summary>
        /// Turns paragraph ends (&lt;/text&gt;&lt;/paragraph&gt;), list item ends and line breaks
        /// into a space, so words from adjacent blocks stay apart once the tags are removed.
        /// </summary>
        private static Regex cleanerXmlWithSpace = new Regex("</(?:text)></(?:paragraph)>|</(?:li)>|<br\\s?/>", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Multiline);
        /// <summary>
        /// Marks each list item opening with '#'. It must run before the generic removal pass,
        /// which would otherwise delete &lt;li&gt; with nothing left in its place.
        /// </summary>
        private static Regex cleanerXmlWithHash = new Regex("<(?:li)>", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Multiline);
        /// <summary>
        /// Replaces blockquote opening and closing tags with a double quote, so quoted text stays
        /// delimited in the plain copy.
        /// </summary>
        private static Regex cleanerXmlWithQuote = new Regex("<(?:blockquote)>|</(?:blockquote)>", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Multiline);

        #endregion
        #region Private Methods

        /// <summary>
        /// Maps one comment row to an AdminLiveComment. Optional columns are copied only when not
        /// DBNull. associationRows may be null, as in GetComment, and the comment then gets no
        /// associations. Lookups for associated entities, the embedded element and the modifying
        /// user are delegated to other factories.
        /// </summary>
        private AdminLiveComment BuildAdminLiveCommentFromDataRow(DataRow row, DataRowCollection associationRows, AdminLanguage language)
        {
            AdminLiveComment returns = new AdminLiveComment();

            returns.NetsportId = (int)row["LCO_ID"];
            returns.Position = (short)row["LCO_ORDER_NU"];

            if (row["LCO_MARKER_CH"] != DBNull.Value)
            {
                returns.Marker = (string)row["LCO_MARKER_CH"];
            }

            if (row["ICO_ID"] != DBNull.Value)
            {
                returns.Icon = (int)row["ICO_ID"];
            }

            if (row["LCO_COMMENT_CH"] != DBNull.Value)
            {
                returns.CleaningText = (string)row["LCO_COMMENT_CH"];
            }

            if (row["LCO_COMMENT_HTML_CH"] != DBNull.Value)
            {
                returns.Text = (string)row["LCO_COMMENT_HTML_CH"];
            }
            else if (!string.IsNullOrEmpty(returns.CleaningText))
            {
                returns.Text = "<paragraphs><paragraph><text>"
                             + returns.CleaningText
                             + "</text></paragraph></paragraphs>";
            }

            returns.Importance = (LiveCommentImportance)row["LCO_IMPORTANCE_NU"];

            if (associationRows != null && associationRows.Count > 0)
            {
                foreach (DataRow associationRow in associationRows)
                {
                    // TYPE_NU is unboxed as int and then narrowed to short, so this result set
                    // must return that column as an int. Associations whose entity lookup returns
                    // null are skipped.
                    IAdminLocalized association = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized((AdminDataType)(short)(int)associationRow["TYPE_NU"], (int)associationRow["REF_ID"], language);
                    if (association != null)
                    {
                        returns.Associations.Add(new BaseAdminAssociationInfo(association, AdminDataProvider.Dranelio));
                    }
                }
            }

            if (row["LCO_EMBEDDED_CONTENT_NU"] != DBNull.Value)
            {
                // The element factory is chosen by the stored element type and fills
                // comment.Element in place.
                AdminFactoryHelper.GetLiveCommentFactory((AdminLiveCommentElementType)row["LCO_EMBEDDED_CONTENT_NU"]).FillLiveCommentElement(returns, language);
            }

            AdminUserContactable user = AdminFactoryHelper.AdminUserF.GetAdminUserContactable((int)row["USL_ID"]);
            returns.ModificationInfo = new AdminUserDate(user, (DateTime)row["LCO_TIMESTAMP_DT"]);

            if (row["LEL_ID"] != DBNull.Value)
            {
                returns.ActionId = (int)row["LEL_ID"];
            }

            return returns;
        }

        /// <summary>
        /// Adds Event and Match associations taken from type-named columns of the row, when those
        /// columns are not DBNull. Only DataType is read from each AuthorizedAssociation entry.
        /// Does nothing when returns is null.
        /// </summary>
        private void BuildAdditionnalAssocationsFromDataRow(DataRow row, AdminLiveComment returns, AdminLanguage language)
        {
            if (returns != null)
            {
                AuthorizedAssociation[] atorizedAssoc = {new AuthorizedAssociation(AdminDataType.Event, true, true, false),
                                                         new AuthorizedAssociation(AdminDataType.Match, false, true, false)};
                foreach (AuthorizedAssociation authorizedAsso in atorizedAssoc)
                {
                    AdminDataType type = authorizedAsso.DataType;
                    // The column name comes from QueryHelper.GetTypeString. SaveComment uses the
                    // same helper to name its per-type parameters.
                    String rowName = QueryHelper.GetTypeString(type);

                    if (row[rowName] != DBNull.Value)
                    {
                        returns.Associations.Add(new BaseAdminAssociationInfo(AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(type, (int)row[rowName], language), AdminDataProvider.Dranelio));
                    }
                }
            }
        }

        private AdminLiveIcon BuildAdminLiveIconFromDataRow(DataRow row)
        {
            AdminLiveIcon returns = new AdminLiveIcon();

            returns.NetsportId = (int)row["ICO_ID"];
            // The stored value is a partial image name. It is expanded to a full internet path
            // here.
            returns.Url = AdminPictureFactory.GetInternetImagePathFromPartialImageUrl((string)row["ICO_URLNAME_CH"]);

            if (row["ICO_DESCRIPTION_CH"] != DBNull.Value)
            {
                returns.Description = (string)row["ICO_DESCRIPTION_CH"];
            }

            returns.Category = (AdminLiveIconCategory)row["ICO_CATEGORY_NU"];
            returns.IsHighlight = (bool)row["ICO_HIGHLIGHT_BL"];

            return returns;
        }

        private AdminLiveReference BuildAdminLiveReferenceFromDataRow(DataRow row, AdminLanguage language)
        {
            // Maps a live row to a reference. Unlike the comment path, TYPE_NU is unboxed directly
            // as short here, so this result set must return that column as a smallint.
            AdminLiveReference returns = new AdminLiveReference((int)row["LCI_ID"]);
            IAdminReference associatedEntity = new AdminEntityReference((AdminDataType)(short)row["TYPE_NU"]);
            associatedEntity.NetsportId = (int)row["REF_ID"];
            returns.AssociatedEntity = associatedEntity;
            returns.CreationDate = (DateTime)row["LCI_TIMESTAMP_DT"];
            returns.CommentsNumber = (int)row["COMMENTS_NU"];
            // The sport is resolved from the column whose name QueryHelper.GetTypeString gives for
            // Sport.
            returns.Sport = AdminFactoryHelper.AdminEntityF.GetAdminEntityLocalized(AdminDataType.Sport, (int)row[QueryHelper.GetTypeString(AdminDataType.Sport)], language);

            return returns;
        }

        /// <summary>
        /// Resolves a partner from its code. An empty code is given a default per language. For
        /// example, Polish becomes "yah" and en_PT becomes "quq". Other languages keep the empty
        /// code. The code is lowercased before the dictionary lookup.
        /// </summary>
        private AdminPartner GetPartnerFromData(string parcode, AdminLanguage language)
        {
            if (string.IsNullOrEmpty(parcode))
            {
                switch (language)
                {
                    case AdminLanguage.Ukrainian:
                    case AdminLanguage.Russian:
                    case AdminLanguage.ar_TN:
                    case AdminLanguage.Arabic:
                    case AdminLanguage.Polish:
                        parcode = "yah";
                        break;

                    case AdminLanguage.en_PT:
                        parcode = "quq";
                        break;

                    case AdminLanguage.Vietnamese:
                        parcode = "dou";
                        break;

                    default:
                        break;
                }
            }
            return AdminPublicationFactory.AdminPartners[parcode.ToLower()];
        }

        /// <summary>
        /// Inverse of GetPartnerFromData. It returns the partner's code, but gives empty when that
        /// code is the language's default, so defaults are stored as empty. For example, Russian
        /// with "yah" gives "", while Russian with "quq" stays "quq". A null partner or an empty
        /// code also gives "".
        /// </summary>
        private string GetParCodeForData(AdminPartner partner, AdminLanguage language)
        {
            string parCode = string.Empty;
            if (partner != null && !string.IsNullOrEmpty(partner.Code))
            {
                parCode = partner.Code;
                switch (language)
                {
                    case AdminLanguage.Ukrainian:
                    case AdminLanguage.Russian:
                    case AdminLanguage.ar_TN:
                    case AdminLanguage.Arabic:
                    case AdminLanguage.Polish:
                        if (parCode == "yah")
                        {
                            parCode = string.Empty;
                        }
                        break;
                    case AdminLanguage.en_PT:
                        if (parCode == "quq")
                        {
                            parCode = string.Empty;
                        }
                        break;

                    case AdminLanguage.Vietnamese:
                        if (parCode == "dou")
                        {
                            parCode = string.Empty;
                        }
                        break;
                }
            }
            return parCode;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Inserts a live for the entity and language and returns the new LCI_ID read from the
        /// output parameter.
        /// </summary>
        public int CreateLive(IAdminReference entity, AdminUserListable user, AdminLanguage language)
        {
            Query query = new Query();

            query.CreateOutputParameter("@LCI_ID", DbType.Int32);
            query.CreateParameter("@REF_ID", entity.NetsportId);
            // DataType is cast to short and then widened to int, giving the plain integer value of
            // the enum for the parameter.
            query.CreateParameter("@TYPE_NU", (int)(short)entity.DataType);
            query.CreateParameter("@USL_ID", user.NetsportId);
            query.CreateParameter("@LAN_ID", (int)language);

            query.ExecuteProcedure(Database.DataWarehouse, PI_LIVE);

            return (int)query.OutputParams["@LCI_ID"].Value;
        }

        /// <summary>
        /// Returns true whenever the procedure call returns. The user id is passed along with the
        /// comment id.
        /// </summary>
        public bool DeleteComment(int netsportId, AdminUserListable user)
        {
            Query query = new Query();

            query.CreateParameter("@LCO_ID", netsportId);
            query.CreateParameter("@USL_ID", user.NetsportId);

            query.ExecuteProcedure(Database.DataWarehouse, PD_COMMENT);

            return true;
        }

        /// <summary>
        /// Deletes only the embedded element stored for the comment id.
        /// </summary>
        public void DeleteCommentElement(int netsportId)
        {
            Query query = new Query();

            query.CreateParameter("@LCO_ID", netsportId);

            query.ExecuteProcedure(Database.DataWarehouse, PD_ADMIN_LIVE_COMMENT_ELEMENT);
        }

        /// <summary>
        /// Expects two result tables: table 0 holds the comments in row order, and table 1 holds
        /// their association rows. For each comment, the association rows are picked by its LCO_ID.
        /// Returns null when no comments are found.
        /// </summary>
        public AdminLiveComment[] GetComments(int liveId, AdminLanguage language)
        {
            Query query = new Query();

            query.CreateParameter("@LCI_ID", liveId);

            DataSet ds = query.GetDataSetFromSP(Database.DataWarehouse, PS_COMMENTS);

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                com.dranelio.data.SortedDataRowCollection<int> associationRows = new com.dranelio.data.SortedDataRowCollection<int>(ds.Tables[1].Rows);
                AdminLiveComment[] returns = new AdminLiveComment[ds.Tables[0].Rows.Count];

                for (int i = 0; i < returns.Length; i++)
                {
                    DataRowCollection liveCommentAssociations = associationRows.GetRows(ds.Tables[0].Rows[i], "LCO_ID");
                    returns[i] = BuildAdminLiveCommentFromDataRow(ds.Tables[0].Rows[i], liveCommentAssociations, language);
                }

                return returns;
            }

            return null;
        }

        /// <summary>
        /// Returns null only when no row collection comes back. Zero rows give an empty array.
        /// </summary>
        public AdminLiveIcon[] GetIcons(IAdminReference sport)
        {
            Query query = new Query();

            query.CreateParameter("@SPO_ID", sport.NetsportId);

            DataRowCollection rows = query.GetRowsFromSP(Database.DataWarehouse, PS_ICONS);
            if (rows != null)
            {
                AdminLiveIcon[] returns = new AdminLiveIcon[rows.Count];

                for (int i = 0; i < returns.Length; i++)
                {
                    returns[i] = BuildAdminLiveIconFromDataRow(rows[i]);
                }

                return returns;
            }

            return null;
        }

        /// <summary>
        /// Only the first returned row is used. Returns null when there are no rows.
        /// </summary>
        public AdminLiveReference GetLive(int liveId, AdminLanguage language)
        {
            Query query = new Query();

            query.CreateParameter("@LCI_ID", liveId);
            query.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection rows = query.GetRowsFromSP(Database.DataWarehouse, PS_LIVE);
            if (rows != null && rows.Count > 0)
            {
                return BuildAdminLiveReferenceFromDataRow(rows[0], language);
            }
            return null;
        }

        /// <summary>
        /// Each row's AssociatedEntity is replaced by a copy of the requested entity's type and id.
        /// A row is dropped when it Equals the previous one, so only consecutive duplicates are
        /// removed; the procedure's row order decides which duplicates collapse. Returns null when
        /// no rows come back.
        /// </summary>
        public AdminLiveReference[] GetLives(IAdminReference entity, AdminLanguage language)
        {
            Query query = new Query();

            query.CreateParameter("@REF_ID", entity.NetsportId);
            query.CreateParameter("@TYPE_NU", (int)(short)entity.DataType);
            query.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection rows = query.GetRowsFromSP(Database.DataWarehouse, PS_LIVE_FIND);

            if (rows != null && rows.Count > 0)
            {
                List<AdminLiveReference> returns = new List<AdminLiveReference>(rows.Count);
                for (int i = 0; i < rows.Count; i++)
                {
                    AdminLiveReference nextRow = BuildAdminLiveReferenceFromDataRow(rows[i], language);
                    nextRow.AssociatedEntity = new AdminEntityReference(entity.DataType) { NetsportId = entity.NetsportId };
                    //Remove double
                    if (returns.Count == 0 || !nextRow.Equals(returns.Last()))
                    {
                        returns.Add(nextRow);

                    }
                }
                return returns.ToArray<AdminLiveReference>();
            }

            return null;
        }

        /// <summary>
        /// Inserts or updates a comment, then writes the id and position returned by the database
        /// back into the same object and returns it. Associations are sent twice: as an (int type,
        /// id) table parameter and as one named parameter per association, named "@" plus the
        /// type's column name.
        /// </summary>
        public AdminLiveComment SaveComment(AdminLiveComment comment, int liveId, AdminLanguage language, AdminUserListable user)
        {
            Query query = new Query();

            #region Input Param
            query.CreateParameter("@LCO_ID", Query.GetSqlValue(comment.NetsportId));
            query.CreateParameter("@LCI_ID", liveId);
            query.CreateParameter("@LCO_ORDER_NU", comment.Position);
            // A missing marker is sent as an empty string, not as a database null.
            query.CreateParameter("@LCO_MARKER_CH", string.IsNullOrEmpty(comment.Marker) ? string.Empty : comment.Marker);
            query.CreateParameter("@ICO_ID", Query.GetSqlValue(comment.Icon));
            query.CreateParameter("@LEL_ID", Query.GetSqlValue(comment.ActionId));

            string textClean = string.Empty;
            // With empty Text, CleaningText keeps its current value and is sent unchanged.
            if (!string.IsNullOrEmpty(comment.Text))
            {
                //cleaning comment
                textClean = CleaningHtml(comment.Text);
                // For example,
                // "<paragraphs><paragraph><text>Goal</text></paragraph><paragraph><text>Yes</text></paragraph></paragraphs>"
                // is cleaned to "Goal Yes ". TrimEnd then gives "Goal Yes", which is within the
                // 1000 limit.
                textClean = StringUtil.TrimCompleteWordsToLength(textClean.TrimEnd(), DB_LENGTH_LCO_COMMENT_CH);
                comment.CleaningText = textClean;
            }
            query.CreateParameter("@LCO_COMMENT_CH", Query.GetSqlValue(comment.CleaningText));
            query.CreateParameter("@LCO_COMMENT_HTML_CH", Query.GetSqlValue(comment.Text));

            //Insert comment association
            List<object[]> arrayAssoc = new List<object[]>(comment.Associations.Count);
            foreach (IBaseAdminAssociationInfo association in comment.Associations)
            {
                arrayAssoc.Add(new object[] { (int)(short)association.Entity.DataType, Query.GetSqlValue(association.Entity.NetsportId) });
            }
            query.CreateParameter("@LCO_ASS", Query.CreateParameterDatatable(DataTableHelper.TVP_INT_INT, arrayAssoc.ToArray()));

            //Add Keywords
            if (comment.Associations.Count > 0)
            {
                foreach (IBaseAdminAssociationInfo association in comment.Associations)
                {
                    String rowName = QueryHelper.GetTypeString(association.Entity.DataType);
                    query.CreateParameter("@" + rowName, Query.GetSqlValue(association.Entity.NetsportId));
                }
            }

            //Add Hashtag keywords
            List<String> stringHashtagKeywordsToAdd = new List<string>();
            if (comment.Text != null)
            {
                // Hashtag keywords are taken from the HTML text. A null Text sends an empty table
                // parameter.
                stringHashtagKeywordsToAdd = AdminKeywordHelper.SplitHashtagKeyworlds(comment.Text);
            }
            var hashtagKeywordsToAdd = Query.CreateParameterDatatable(DataTableHelper.TVP_CHAR, stringHashtagKeywordsToAdd.ToArray());
            query.CreateParameter("@LCO_KWDS", hashtagKeywordsToAdd);

            //Insert Highlight flag
            query.CreateParameter("@LCO_HIGHLIGHT_BL", (int)comment.Importance & 1);
            query.CreateParameter("@LCO_IMPORTANCE_NU", (int)comment.Importance);

            if (comment.Element != null)
            {
                query.CreateParameter("@LCO_EMBEDDED_CONTENT_NU", (byte)comment.Element.Type);
            }

            query.CreateParameter("@USL_ID", user.NetsportId);
            #endregion

            query.CreateOutputParameter("@OUT_LCO_ID", DbType.Int32);
            query.CreateOutputParameter("@OUT_POS_NU", DbType.Int16);
            query.ExecuteProcedure(Database.DataWarehouse, PI_COMMENT);
            comment.NetsportId = (int)query.OutputParams["@OUT_LCO_ID"].Value;
            comment.Position = (short)query.OutputParams["@OUT_POS_NU"].Value;

            // The element is saved only after the insert, so the comment already carries its new
            // NetsportId.
            if (comment.Element != null)
            {
                AdminFactoryHelper.GetLiveCommentFactory(comment.Element.Type).SaveLiveCommentElement(comment);
            }

            return comment;
        }

        public AdminLiveComment GetComment(int liveCommentId, AdminLanguage language)
        {
            Query query = new Query();

            query.CreateParameter("@LCO_ID", liveCommentId);
            query.CreateParameter("@LAN_ID", (int)language);

            DataRowCollection rows = query.GetRowsFromSP(Database.DataWarehouse, PS_COMMENT);

            if (rows != null && rows.Count > 0)
            {
                // Association rows are not loaded for a single comment, so the result has no
                // associations from this query.
                return BuildAdminLiveCommentFromDataRow(rows[0], null, language);
            }

            return null;
        }

        /// <summary>
        /// Flattens comment HTML into plain text in a fixed order. List items become '#',
        /// blockquotes become quotes and block ends become spaces, and only then are the remaining
        /// tags stripped. If the generic pass ran first, the earlier patterns would have nothing
        /// left to match. Each pass repeats until its pattern no longer matches, which also catches
        /// tags formed by a previous replacement.
        /// </summary>
        public string CleaningHtml(string htmlText)
        {
            while (cleanerXmlWithHash.IsMatch(htmlText))
            {
               htmlText = cleanerXmlWithHash.Replace(htmlText, delegate(Match match)
                               {
                                   return "#";
                               });
           
            }
            while (cleanerXmlWithQuote.IsMatch(htmlText))
            {
                htmlText = cleanerXmlWithQuote.Replace(htmlText, delegate(Match match)
                {
                    return "\"";
                });

            }
            while (cleanerXmlWithSpace.IsMatch(htmlText))
            {
                htmlText = cleanerXmlWithSpace.Replace(htmlText, delegate(Match match)
                {
                    return " ";
                });

            }
            while (cleanerXmlWithStringEmpty.IsMatch(htmlText))
            {
                htmlText = cleanerXmlWithStringEmpty.Replace(htmlText, delegate(Match match)
                {
                    return string.Empty;
                });

            }
            
            return htmlText;
        }
        #endregion
    }
}
