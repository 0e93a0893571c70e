/*
 * Builds the URL pieces for one entity in one language. Each Fragment holds a reference to the
 * entity, a display name, a URL fragment and an optional grammar fragment. The fragments come from
 * substituting placeholders in the patterns of an EntitySymbol, which is looked up by type and
 * language. Database-backed fragments go through Create, which sets EntityRef, fills language,
 * type and fragments from a row, then the name, then extra references from a second table. SEO
 * letter and date fragments are built from the id alone, and the public constructors substitute
 * only the id placeholder. Callers read TheOneAndOnlyFragment, which prefers a non-empty grammar
 * fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using com.dranelio.enums;
using com.dranelio.toolkit;

namespace com.dranelio.url.v6
{
    /// <summary>
    /// Describes entity url informations fragment
    /// </summary>
    class Fragment
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Fragment() { }
        /// <summary>
        /// Constructor
        /// </summary>
        public Fragment(EntitySymbol symbol, TypeNu typeNu, int EntityId, Language language)
        {
            Language = language;
            FragmentType = symbol.FragmentType;
            EntityRef = new EntityContextReference
                {
                    Id = EntityId,
                    Type = typeNu
                };
            // The grammar fragment stays null, so TheOneAndOnlyFragment returns the URL fragment.
            // Only the id placeholder is substituted, so any other placeholder in the pattern
            // stays as literal text.
            GrammarFragment = null;
            Name = symbol.Name;
            UrlFragment = symbol.FragmentPattern.Replace(PatternHelper.ID_PATTERN, EntityId.ToString());
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Fragment(EntitySymbol symbol, TypeNu typeNu, string EntityId, Language language)
        {
            Language = language;
            FragmentType = symbol.FragmentType;
            // Same as the numeric overload, except that the id goes into IdString on the
            // reference.
            EntityRef = new EntityContextReference
            {
                IdString = EntityId,
                Type = typeNu
            };
            GrammarFragment = null;
            Name = symbol.Name;
            UrlFragment = symbol.FragmentPattern.Replace(PatternHelper.ID_PATTERN, EntityId.ToString());
        }

        /// <summary>
        /// Gets the fragment used in Urls (grammar fragment or Url fragment)
        /// </summary>
        public string TheOneAndOnlyFragment { get { return string.IsNullOrEmpty(GrammarFragment) ? UrlFragment : GrammarFragment; } }

        /// <summary>
        /// Entity ref
        /// </summary>
        public IContextReference EntityRef
        {
            get;
            private set;
        }

        /// <summary>
        /// Entity name
        /// </summary>
        public string Name
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Description of the url fragment (just following the base url address)
        /// !! Shouldn't be used as an Url fragment !! Use TheOneAndOnlyFragment property instead
        /// </summary>
        private string UrlFragment
        {
            get;
            set;
        }

        /// <summary>
        /// Description of a grammar fragment
        /// !! Shouldn't be used as a Grammar fragment !! Use TheOneAndOnlyFragment property instead
        /// </summary>
        private string GrammarFragment
        {
            get;
            set;
        }

        /// <summary>
        /// Fragment language
        /// </summary>
        public Language Language
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Fragment type key
        /// </summary>
        internal KeyType FragmentType
        {
            get;
            private set;
        }

        /// <summary>
        /// Informations about the fragment
        /// Use when there is more than one entity per fragment
        /// </summary>
        public List<IContextReference> AdditionalInfos
        {
            // Stays null unless Create was given a table with at least one row; each entry comes
            // from the TYPE_NU and REF_ID columns of one row.
            get;
            private set;
        }

        /// <summary>
        /// Creates a Fragment using a database information
        /// </summary>
        internal static Fragment Create(DataRow row, int EntityId, TypeNu type, Language language, DataTable table)
        {
            Fragment result = new Fragment();
            // EntityRef must be set before FillFragmentInfos, because that method looks up the
            // symbol by EntityRef.Type and substitutes EntityRef.Id into the patterns.
            result.EntityRef = new EntityContextReference(type, EntityId);
            result.FillFragmentInfos(row, language);
            result.FillName(row);
            if (table != null && table.Rows.Count > 0)
            {
                result.FillAdditionnalInfos(table);
            }
            return result;
        }

        /// <summary>
        /// Creates a fragment for a seo letter fragment
        /// </summary>
        /// <param name="EntityId"></param>
        /// <param name="type"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        internal static Fragment CreateSeoLetterFragment(int EntityId, TypeNu type, Language language)
        {
            // Guards the one type this builder handles; the factory calls it only for SeoLetter
            // keys.
            if (type != TypeNu.SeoLetter) { throw new ArgumentException("TypeNu must be SeoLetter", "type"); }
            Fragment result = new Fragment();
            result.EntityRef = new EntityContextReference(type, EntityId);
            result.Language = language;
            EntitySymbol symbol = EntitySymbolFactory.PageKeys[new TypeLan(type, language)];
            result.FragmentType = symbol.FragmentType;

            // The id is read as a character code, for example 97 gives "a", which is upper-cased
            // to "A". The same string fills both the url-name and the name placeholders.
            string s = ((char)EntityId).ToString().ToUpperInvariant();

            result.Name = s;
            // The URL fragment never gets the localized prefix; only the grammar fragment does,
            // because it passes true as the last argument.
            result.UrlFragment = ReplacePatterns(result, s, s, language, symbol.FragmentPattern, false);
            if (!string.IsNullOrEmpty(symbol.GrammarPattern))
            {
                result.GrammarFragment = ReplacePatterns(result, s, s, language, symbol.GrammarPattern, true);
            }
            return result;
        }

        /// <summary>
        /// Creates a fragment for a seo date fragment
        /// </summary>
        /// <param name="EntityId"></param>
        /// <param name="type"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        internal static Fragment CreateSeoDateFragment(int EntityId, TypeNu type, Language language)
        {
            if (type != TypeNu.SeoDate) { throw new ArgumentException("TypeNu must be SeoDate", "type"); }
            Fragment result = new Fragment();
            result.EntityRef = new EntityContextReference(type, EntityId);
            result.Language = language;
            EntitySymbol symbol = EntitySymbolFactory.PageKeys[new TypeLan(type, language)];
            result.FragmentType = symbol.FragmentType;

            string s = EntityId.ToString();
            // An id ending in four zeros keeps only its first four digits, for example 12340000
            // gives "1234".
            if (s.EndsWith("0000"))
            {
                s = s.Substring(0, 4);
            }
            else
            {
                // Otherwise the first eight digits are split 4/2/2 with slashes, for example
                // 12345678 gives "1234/56/78". The id needs at least eight digits here, or
                // Substring throws ArgumentOutOfRangeException.
                s = s.Substring(0, 4) + "/" + s.Substring(4, 2) + "/" + s.Substring(6, 2);
            }

            result.Name = s;
            result.UrlFragment = ReplacePatterns(result, s, s, language, symbol.FragmentPattern, false);
            if (!string.IsNullOrEmpty(symbol.GrammarPattern))
            {
                result.GrammarFragment = ReplacePatterns(result, s, s, language, symbol.GrammarPattern, true);
            }
            return result;
        }

        /// <summary>
        /// Fills the fragment name/Url infos
        /// </summary>
        /// <param name="row"></param>
        private void FillFragmentInfos(DataRow row, Language language)
        {

            Language = language;

            // The symbol for this entity type and language supplies both patterns. The grammar
            // pattern is optional, so GrammarFragment stays null without one.
            EntitySymbol symbol = EntitySymbolFactory.PageKeys[new TypeLan(this.EntityRef.Type, language)];

            FragmentType = symbol.FragmentType;
            UrlFragment = ReplacePatterns(this, row, language, symbol.FragmentPattern, false);
            if (!string.IsNullOrEmpty(symbol.GrammarPattern))
            {
                GrammarFragment = ReplacePatterns(this, row, language, symbol.GrammarPattern, true);
            }
        }

        /// <summary>
        /// Fills the fragment name
        /// </summary>
        /// <param name="row"></param>
        private void FillName(DataRow row)
        {
            string s = string.Empty;
            // NAME wins over URL_FRAGMENT. A missing column or a DBNull value falls through to the
            // next choice, and with neither the name is the empty string.
            if (row.Table.Columns.Contains("NAME") && row["NAME"] != DBNull.Value)
            {
                s = (string)row["NAME"];
            }
            else if (row.Table.Columns.Contains("URL_FRAGMENT") && row["URL_FRAGMENT"] != DBNull.Value)
            {
                s = (string)row["URL_FRAGMENT"];
            }
            Name = s;
        }

        /// <summary>
        /// Fills additional informations if the table is not empty
        /// </summary>
        /// <param name="table"></param>
        private void FillAdditionnalInfos(DataTable table)
        {
            if (table != null)
            {
                DataRowCollection rows = table.Rows;
                if (rows != null && rows.Count > 0)
                {
                    AdditionalInfos = new List<IContextReference>();
                    foreach (DataRow row in rows)
                    {
                        // Both columns are cast straight to int, so each row must carry non-null
                        // integer TYPE_NU and REF_ID values.
                        AdditionalInfos.Add(new EntityContextReference((TypeNu)((int)row["TYPE_NU"]), (int)row["REF_ID"]));
                    }
                }
            }
        }

        /// <summary>
        /// Replaces patterns in row
        /// </summary>
        private static string ReplacePatterns(Fragment fragment, DataRow row, Language language, string pattern, bool replacePrefix)
        {
            string urlName = "URL_FRAGMENT";
            string name = "NAME";
            string theUrlName = null;
            string theName = null;

            // A column is read only when the pattern needs it. A DBNull URL_FRAGMENT becomes null,
            // which later makes a url-or-name placeholder fall back to the name.
            if (pattern.Contains(PatternHelper.URLNAME_PATTERN) || pattern.Contains(PatternHelper.URL_OR_NAME_PATTERN))
            {
                var urlNameColParam = row[urlName];
                theUrlName = urlNameColParam == DBNull.Value ? null : (string)urlNameColParam;
            }

            if (pattern.Contains(PatternHelper.NAME_PATTERN) || pattern.Contains(PatternHelper.URL_OR_NAME_PATTERN))
            {
                theName = (string)row[name];
            }

            // When MAI_DATE_DT is present and at most one day in the future (the date minus one
            // day is not after now), every literal {n} in the pattern is prefixed with live-.
            if (row.Table.Columns.Contains("MAI_DATE_DT") && row["MAI_DATE_DT"] != DBNull.Value)
            {
                if (((DateTime)row["MAI_DATE_DT"]).AddDays(-1) <= DateTime.Now)
                {
                    pattern = pattern.Replace("{n}", "live-{n}");
                }
            }

            return ReplacePatterns(fragment, theUrlName, theName, language, pattern, replacePrefix);
        }

        private static string ReplacePatterns(Fragment fragment, string urlName, string name, Language language, string pattern, bool replacePrefix)
        {
            string result = pattern;
           
            // The id is substituted first. The url-or-name placeholder is then resolved to one of
            // the two concrete placeholders, so the steps that follow fill it.
            result = result.Replace(PatternHelper.ID_PATTERN, fragment.EntityRef.Id.ToString());

            if (result.Contains(PatternHelper.URL_OR_NAME_PATTERN))
            {
                // A null or empty url name selects the name placeholder; otherwise the url-name
                // placeholder is used.
                if (string.IsNullOrEmpty(urlName))
                {
                    result = result.Replace(PatternHelper.URL_OR_NAME_PATTERN, PatternHelper.NAME_PATTERN);
                }
                else
                {
                    result = result.Replace(PatternHelper.URL_OR_NAME_PATTERN, PatternHelper.URLNAME_PATTERN);
                }
            }
            
            if (result.Contains(PatternHelper.URLNAME_PATTERN))
            {
                // The url name is inserted as it is, with no lower-casing or encoding.
                result = result.Replace(PatternHelper.URLNAME_PATTERN, urlName);
            }

            if (result.Contains(PatternHelper.NAME_PATTERN))
            {
                // The name is lower-cased, then urlized for Latin languages or URL-encoded
                // otherwise. With Raw it is only lower-cased.
                string theName = name.ToLowerInvariant();

                if (fragment.EntityRef.Type == TypeNu.Culture)
                {
                    // Culture entities are always treated as NotSet. Because language is
                    // reassigned here, the prefix replacement below also receives NotSet.
                    language = Language.NotSet;
                }

                if (language != Language.Raw)
                {
                    if (StringUtil.IsLatin((int)language))
                    {
                        theName = StringUtil.Urlize(theName);
                    }
                    else
                    {
                        theName = StringUtil.UrlEncode(theName);
                    }
                }
                result = result.Replace(PatternHelper.NAME_PATTERN, theName);
            }

            // Only grammar fragments pass true, so only they get the localized prefix for the
            // entity type and language.
            if (replacePrefix)
            {
                result = PatternHelper.ReplaceLocalizedPrefix(result, fragment.EntityRef.Type, language);
            }

            return result;
        }
    }
}
