/*
 * Resolves a URL fragment of a given entity type into a list of context references and memoizes
 * the result in a cache. Get builds a key through ReferenceCacheKey.Create, which drops the
 * language for AliasUrl, SeoLetter and SeoDate, and then reads the cache whose loader is
 * GetReference. SeoLetter and SeoDate references are computed from the fragment text alone, while
 * AliasUrl and every other type are looked up through a stored procedure, each on its own
 * database. Get hands back a new list built from the cached one, so the grammar can remove entries
 * from it without shrinking the cached list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.caching;

namespace com.dranelio.url.v6
{
    /// <summary>
    /// The Reference Factory has only one static method: Get.
    /// This method returns a reference object corresponding to the URL Name and type requested
    /// If the reference is already cached, it is just returned
    /// If the reference is not already cached, it is first retrieved from the database ,then cached, and returned to the caller
    /// </summary>
    internal static class ReferenceFactory
    {
        /// <summary>
        ///  The URL Alias Cache Manager. Prevents completely unusefull calls to the v6 backoffice database via a dedicated SP
        /// Double-checked locking is used for the singleton instantiation.
        /// </summary>
        private class ReferenceCache : CacheManager<ReferenceCacheKey, List<IContextReference>>
        {
            #region Singleton

            private static ReferenceCache _instance = null;

            /// <summary>
            /// Gets the instance of the class
            /// </summary>
            public static ReferenceCache Instance
            {
                get
                {
                    // The first check skips the lock once the instance exists, and the second
                    // check inside the lock stops two threads that both saw null from each
                    // building a cache.
                    if (_instance == null)
                    {
                        lock (_lock)
                        {
                            if (_instance == null)
                                _instance = new ReferenceCache();
                        }
                    }
                    return _instance;
                }
            }

            /// <summary>
            /// GetReference is passed to the CacheManager base as the function that produces the
            /// value for a key.
            /// </summary>
            private ReferenceCache() : base(GetReference) { } 
            #endregion

            private const string PS_VALLIKO_GETID = "V6PS_VALLIKO_GETID";
            private const string PS_URL_ALIAS_GETID = "PS_URL_ALIAS_BY_URLNAME";

            /// <summary>
            /// Returns either null or a non-empty list on the database path. Current matches and
            /// old matches are kept apart by result table.
            /// </summary>
            public static List<IContextReference> GetReference(ReferenceCacheKey key)
            {
                // These two types need no database round trip, because their reference is derived
                // from the fragment text itself.
                switch (key.type)
                {
                    case TypeNu.SeoLetter:
                        return GetSeoLetterReference(key);
                    case TypeNu.SeoDate:
                        return GetSeoDateReference(key);
                }

                List<IContextReference> contextReferences = new List<IContextReference>();

                Query q = new Query();

                Database database = Database.EuroCharonStorage;

                string ps = string.Empty;
                //v6 backoffice
                switch (key.type)
                {
                    // Alias URLs are resolved by URL name only, on the back-office database.
                    // Language and type are not sent for them.
                    case TypeNu.AliasUrl:
                        database = Database.EuroU2Backoffice;
                        ps = PS_URL_ALIAS_GETID;
                        q.CreateParameter("@URL_URLNAME_CH", key.urlFragment);
                        break;
                    // All remaining types use the same procedure on EuroCharonStorage, keyed by
                    // language id, type and fragment.
                    default:
                        //v2 datahub
                        ps = PS_VALLIKO_GETID;
                        q.CreateParameter("@LAN_ID", (int)key.language);
                        q.CreateParameter("@TYPE_NU", key.type);
                        q.CreateParameter("@URL_FRAGMENT", key.urlFragment);
                        break;
                    
                }

                DataSet ds = q.GetDataSetFromSP(database, ps);
                DataRowCollection dataNextValRows = null;
                DataRowCollection dataOldValRows = null;

                if (ds.Tables[0].Rows.Count > 0)
                {
                    dataNextValRows = ds.Tables[0].Rows;
                    
                    foreach (DataRow row in dataNextValRows)
                    {
                        IContextReference ec = EntityContextReference.Create(row);
                            // The type comes from the key, not from the row, so every returned
                            // reference carries the requested type. The grammar matches ancestors
                            // and translation nodes on that type.
                            ec.Type = key.type;
                            ec.IsOldFragment = false;
                            contextReferences.Add(ec);
                        }
                }   
                // The second result table is optional. Its rows are old fragments and are flagged
                // IsOldFragment, which the grammar's Decode reports back through
                // entityContextWithOldFragment and ContainsOldFragments.
                if(ds.Tables.Count > 1  && ds.Tables[1].Rows.Count > 0)
                    {
                             dataOldValRows = ds.Tables[1].Rows;
                                
                             foreach (DataRow row in dataOldValRows)
                             {
                                 IContextReference ec = EntityContextReference.Create(row);
                                    ec.Type = key.type;
                                    ec.IsOldFragment = true;
                                    contextReferences.Add(ec);
                             }

                    }
                       
                // When neither table produced rows the caller gets null rather than an empty list,
                // and treats that as no match.
                if (dataNextValRows == null && dataOldValRows == null)
                        return null;

                return contextReferences;
            }

            /// <summary>
            /// Accepts exactly one character, upper-cased with the invariant culture, so "b" gives
            /// 'B'. A digit such as "7" is logged as an error and yields null, as does any fragment
            /// longer than one character.
            /// </summary>
            private static List<IContextReference> GetSeoLetterReference(ReferenceCacheKey key)
            {
                List<IContextReference> contextReferences = new List<IContextReference>();
                if (key.urlFragment.Length != 1)
                {
                    return null;
                }

                Char c = Char.ToUpperInvariant(key.urlFragment[0]);
                if(c < 'A' || c > 'Z')
                {
                    logging.Log.Error(new ArgumentOutOfRangeException(string.Empty, "Value must represent an ASCII letter."));
                    return null;
                }

                contextReferences.Add(new EntityContextReference(key.type, c));
                    return contextReferences;
            }

            /// <summary>
            /// The fragment must be four digits forming a year from 2001 through the current year.
            /// Otherwise null is returned.
            /// </summary>
            private static List<IContextReference> GetSeoDateReference(ReferenceCacheKey key)
            {
                
                List<IContextReference> contextReferences = null;

                int year, month, day;

                year = 0;
                int minYear = 2000;
                int maxYear = DateTime.Now.Year;

                // For example, "2015" passes this check, while "2000" fails the year > minYear
                // test and "15" fails the length test.
                if (!string.IsNullOrEmpty(key.urlFragment) && key.urlFragment.Length == 4 && int.TryParse(key.urlFragment, out year) && year > minYear && year <= maxYear)
                {

                    month = 0;
                    day = 0;

                    bool validFullDate = false;
                    // The two fragments after the year are only used as month and day when both
                    // parse as integers. They come from the grammar only when the URL is long
                    // enough to hold them.
                    if (key.followingFragments != null && key.followingFragments.Length == 2
                        && int.TryParse(key.followingFragments[0], out month)
                        && int.TryParse(key.followingFragments[1], out day))
                    {
                        // Constructing a DateTime validates the combination, so "2015/02/30"
                        // throws here and falls back to the year alone.
                        try
                        {
                            new DateTime(year, month, day);
                            validFullDate = true;
                        }
                        catch
                        {
                            validFullDate = false;
                        }
                    }

                    // Putting all the valid MonthDayYear dates on the same "page" to avoid content duplication by making the URL unique
                    
                    int id = year * 10000;
                    // Ids are year * 10000, plus month * 100 + day for a full date.
                    // "2015","03","07" gives 20150307, and "2015" alone gives 20150000. The
                    // grammar tests id % 10000 != 0 to decide whether to consume the two extra
                    // fragments.
                    if (validFullDate)
                    {
                        id += month * 100 + day;
                    }

                    contextReferences = new List<IContextReference>();
                    contextReferences.Add(new EntityContextReference(key.type, id));

                }

                return contextReferences;
            }

            private static readonly object _lock = new object();
        }

        #region Inner types

        /// <summary>
        /// Base key for translated types. Equality uses language, type and a case-insensitive
        /// fragment, so "Foo" and "foo" share a cache entry within one language.
        /// </summary>
        private class ReferenceCacheKey
        {
            internal Language language { get; private set; }

            internal TypeNu type;

            internal string urlFragment;

            internal string[] followingFragments;

            protected ReferenceCacheKey(Language language, TypeNu type, string urlFragment, string[] followingFragments)
            {
                this.language = language;
                this.type = type;
                this.urlFragment = urlFragment;
                this.followingFragments = followingFragments;
            }

            /// <summary>
            /// AliasUrl, SeoLetter and SeoDate fragments resolve the same way in every language.
            /// They get a key with Language.NotSet so that all languages share one entry.
            /// </summary>
            internal static ReferenceCacheKey Create(Language language, TypeNu type, string urlFragment, string[] followingFragments)
            {
                ReferenceCacheKey result;
                switch (type)
                {
                    case TypeNu.AliasUrl:
                    case TypeNu.SeoLetter:
                    case TypeNu.SeoDate:
                        result = new ReferenceCacheKeyUntranslated(type, urlFragment, followingFragments);
                        break;
                    default:
                        result = new ReferenceCacheKey(language, type, urlFragment, followingFragments);
                        break;
                }

                return result;
            }

            public override bool Equals(object obj)
            {
                bool result = false;
                ReferenceCacheKey other = obj as ReferenceCacheKey;

                if (other != null)
                {

                    // followingFragments is not compared here, because only SeoDate lookups use it
                    // and SeoDate always gets the untranslated key.
                    result = (other.language == language && other.type == type && string.Equals(other.urlFragment, urlFragment, StringComparison.OrdinalIgnoreCase));
                }
                return result;
            }

            public override int GetHashCode()
            {
                // http://en.wikipedia.org/wiki/GetHashCode#General_Purpose_Hash_Function_Algorithms
                return ((13 * 7 + language.GetHashCode()) * 7 + type.GetHashCode()) * 7 + urlFragment.GetHashCode();
            }
        }

        /// <summary>
        /// Key for language-independent types. The constructor rejects any other type, so a
        /// translated type can never lose its language by mistake.
        /// </summary>
        private class ReferenceCacheKeyUntranslated : ReferenceCacheKey
        {
            internal ReferenceCacheKeyUntranslated(TypeNu type, string urlFragment, string[] followingFragments)
                : base(Language.NotSet, type, urlFragment, followingFragments)
            {
                if (type != TypeNu.AliasUrl && type != TypeNu.SeoLetter && type != TypeNu.SeoDate)
                {
                    throw new ArgumentException("The reference for the given type must be translated", "type");
                }
            }

            public override bool Equals(object obj)
            {
                bool result = false;
                ReferenceCacheKey other = obj as ReferenceCacheKey;

                if (other != null)
                {
                    // Language is ignored entirely. Only type and the case-insensitive fragment
                    // decide equality.
                    result = (other.type == type && string.Equals(other.urlFragment, urlFragment, StringComparison.OrdinalIgnoreCase));
                    // For SeoDate the following fragments also count, so "2015" alone and
                    // "2015/03/07" are separate entries. Two null arrays are equal, while one null
                    // and one non-null array are not.
                    if (result && type == TypeNu.SeoDate)
                    {
                        if (followingFragments == null)
                        {
                            result = other.followingFragments == null;
                        }
                        else if (other.followingFragments == null)
                        {
                            result = false;
                        }
                        else
                        {
                            result = followingFragments.Length == other.followingFragments.Length;
                            // Stops at the first element that differs, comparing
                            // case-insensitively.
                            for (int i = 0; result && i < followingFragments.Length; i++)
                            {
                                result = string.Equals(followingFragments[i], other.followingFragments[i], StringComparison.OrdinalIgnoreCase);
                            }
                        }
                    }
                }
                return result;
            }
        }

        #endregion

        /// <summary>
        /// Retrieve the corresponding reference at eslanguage level.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="type"></param>
        /// <param name="urlfragment"></param>
        /// <returns></returns>
        internal static List<IContextReference> Get(Language language, TypeNu type, string urlfragment, string[] followingFragments)
        {
            // create a key to use as a hastcode
            ReferenceCacheKey key = ReferenceCacheKey.Create(language, type, urlfragment, followingFragments);

            // The indexer returns the cached list for an equal key, or the list GetReference
            // builds on a miss.
            List<IContextReference> result = ReferenceCache.Instance[key];
            if (result != null)
                result = new List<IContextReference>(result);
            return result;
        }
    }
}
