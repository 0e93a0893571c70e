/*
 * Holds one symbol read from a data row: the entity type and language it serves, its names, and
 * its fragment and grammar patterns. The constructor resolves the patterns once, so the getters
 * only return stored text.
 */
using System;
using System.Data;
using com.dranelio.data;
using com.dranelio.enums;

namespace com.dranelio.url.v6
{
	internal class EntitySymbol
	{
	    public TypeNu DataType { get; private set; }

		public string Name { get; private set; }

		public string QueryName { get; private set; }

		public string Ngramme { get; private set; }

		public Language Language { get; private set; }

        public string FragmentPattern { get; private set; }

        public string GrammarPattern { get; private set; }

        public bool PatternDependsOnEntityLocalizedFields
        {
            get { return patternDependsOnEntityLocalizedFields; }
        }

        public KeyType FragmentType { get; set; }

        private bool patternDependsOnEntityLocalizedFields = true;
        
        #region Constructors

        public EntitySymbol(
            TypeNu type, 
            string name, 
            string queryName, 
            string ngram,
            KeyType fragType, 
            Language lang,
            string fragPattern,
            string grammarPattern)
        {
            DataType = type;
            Name = name;
            QueryName = queryName;
            Ngramme = ngram;
            FragmentType = fragType;
            Language = lang;

            // When an ngram exists it replaces the ngram placeholder in the fragment pattern and,
            // if present, in the grammar pattern, before the localized prefix is applied to the
            // fragment pattern only.
            if (!string.IsNullOrEmpty(ngram))
            {
                fragPattern = fragPattern.Replace(PatternHelper.NGRAM_PATTERN, ngram);
                if (!string.IsNullOrEmpty(grammarPattern))
                {
                    grammarPattern = grammarPattern.Replace(PatternHelper.NGRAM_PATTERN, ngram);
                }
            }
            FragmentPattern = PatternHelper.ReplaceLocalizedPrefix(fragPattern, type, lang);
            GrammarPattern = grammarPattern;

            // Any grammar pattern marks the symbol as depending on localized entity fields;
            // without one, the flag is set only if the fragment pattern still holds the url-name,
            // name or url-or-name placeholder.
            if (!string.IsNullOrEmpty(GrammarPattern))
                patternDependsOnEntityLocalizedFields = true;
            else
                patternDependsOnEntityLocalizedFields = FragmentPattern.Contains(PatternHelper.URLNAME_PATTERN) 
                                                        || FragmentPattern.Contains(PatternHelper.NAME_PATTERN)
                                                        || FragmentPattern.Contains(PatternHelper.URL_OR_NAME_PATTERN);
        }

        #endregion Constructors

        internal static EntitySymbol Create(DataRow row)
        {
            // Query name, ngram and grammar pattern may be database nulls and become null; the
            // other columns are cast directly, with type and fragment type read as short and
            // language as int.
            return new EntitySymbol(
                (TypeNu)((short)row["ZSYM_ID"]),
                (string)row["ZSYM_NAME_CH"],
                row["ZSYM_QUERYNAME_CH"] != DBNull.Value ? (string)row["ZSYM_QUERYNAME_CH"] : null,
                row["ZSYM_NGRAM_CH"] != DBNull.Value ? (string)row["ZSYM_NGRAM_CH"] : null,
                (KeyType)((short)row["ZSYM_FRAGMENT_TYPE_NU"]),
                (Language)((int)row["LAN_ID"]),
                (string)row["ZSYM_FRAGMENT_PATTERN_CH"],
                row["ZSYM_GRAMMAR_PATTERN_CH"] == DBNull.Value ? null : (string)row["ZSYM_GRAMMAR_PATTERN_CH"]);
        }
    }
}
