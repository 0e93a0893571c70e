using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.business.admin;
using com.dranelio.caching;
using com.dranelio.data;
using com.dranelio.text;
using com.dranelio.toolkit;

namespace com.dranelio.factory.admin.utils
{
    /// <summary>
    /// Key of an autolinks search tree: a sport and a language.
    /// </summary>
    public sealed class AutolinksCacheKey : IEquatable<AutolinksCacheKey>
    {
        public AutolinksCacheKey(int sportId, int languageId)
        {
            SportId = sportId;
            LanguageId = languageId;
        }

        public int SportId { get; private set; }
        public int LanguageId { get; private set; }

        public bool Equals(AutolinksCacheKey other)
        {
            return other != null && SportId == other.SportId && LanguageId == other.LanguageId;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AutolinksCacheKey);
        }

        public override int GetHashCode()
        {
            return (SportId * 397) ^ LanguageId;
        }

        public override string ToString()
        {
            return string.Format("{0}/{1}", SportId, LanguageId);
        }
    }

    /// <summary>
    /// The autolinks search tree of each sport and language: the names of the entities that a text
    /// of that sport links to, read from the admin database once and kept for the cache delay.
    /// </summary>
    public class AutolinksTreeCache : CacheManager<AutolinksCacheKey, TextFactoryV2.TreeNode>
    {
        private const string PS_ADMIN_AUTOLINKS = "V6PS_ADMIN_AUTOLINKS";

        private static readonly Lazy<AutolinksTreeCache> s_instance = new Lazy<AutolinksTreeCache>(() => new AutolinksTreeCache());

        public static AutolinksTreeCache Instance
        {
            get { return s_instance.Value; }
        }

        private AutolinksTreeCache() : base(LoadTree)
        {
        }

        /// <summary>
        /// The way texts of a language are folded for the search: Chinese for the Chinese
        /// languages, Latin (case and accents ignored) for the languages written in the Latin
        /// alphabet, International for the others.
        /// </summary>
        public static LanguageMode ToLanguageMode(int languageId)
        {
            if (languageId == (int)AdminLanguage.Cantonese || languageId == (int)AdminLanguage.Mandarin)
                return LanguageMode.Chinese;
            return StringUtil.IsLatin(languageId) ? LanguageMode.Latin : LanguageMode.International;
        }

        /// <summary>
        /// One searched reference per row (entity id and type, keyword, priority, name).
        /// </summary>
        internal static List<TextFactoryV2.SearchedReference> BuildReferences(IEnumerable<DataRow> rows)
        {
            var references = new List<TextFactoryV2.SearchedReference>();
            foreach (DataRow row in rows)
            {
                references.Add(new TextFactoryV2.SearchedReference(
                    (int)row["NETSPORT_ID"],
                    Convert.ToInt32(row["TYP_ID"]),
                    (string)row["KWD_LABEL"],
                    row["ATL_PRIORITY_NU"] == DBNull.Value ? 0 : Convert.ToInt32(row["ATL_PRIORITY_NU"]),
                    row["ELN_LOCALIZED_NAME"] == DBNull.Value ? (string)row["KWD_LABEL"] : (string)row["ELN_LOCALIZED_NAME"]));
            }
            return references;
        }

        private static TextFactoryV2.TreeNode LoadTree(AutolinksCacheKey key)
        {
            var query = new Query();
            query.CreateParameter("@" + QueryHelper.GetTypeString(AdminDataType.Sport), key.SportId);
            query.CreateParameter("@LAN_ID", key.LanguageId);

            var rows = query.GetRowsFromSP(Database.DRANELIO_REPORTING_ADMIN_DB, PS_ADMIN_AUTOLINKS);
            var references = rows == null ? new List<TextFactoryV2.SearchedReference>() : BuildReferences(System.Linq.Enumerable.Cast<DataRow>(rows));
            return TextFactoryV2.BuildSearchTree(references, ToLanguageMode(key.LanguageId));
        }
    }
}
