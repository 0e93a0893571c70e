/*
 * Serves Fragment objects through a process-wide cache keyed by language, entity type and id. Get
 * normalizes the language, builds a key with FragmentCacheKey.Create and reads the singleton
 * FragmentCache. That cache is given GetFragmentFromDB as its loader and GetFragmentKey to derive
 * a key back from each loaded fragment. The loader builds SEO letter and date fragments in memory,
 * and builds a fragment from the symbol pattern alone when the pattern does not depend on
 * localized fields. Otherwise it calls a stored procedure and turns each returned row into a
 * Fragment. AliasUrl keys ignore the language, so one cached entry serves every language.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.caching;
using System.Linq;
using com.dranelio.toolkit;

namespace com.dranelio.url.v6
{
    /// <summary>
    /// Factory to create a fragment
    /// </summary>
    class FragmentFactory
    {
        /// <summary>
        /// Represents the cache key for a Fragment
        /// </summary>
        private class FragmentCacheKey
        {
            internal Language Language { get; private set; }
            /// <summary>
            /// Id and Type are plain fields, but both take part in equality and the hash, so they
            /// must not change once a key is in the cache.
            /// </summary>
            internal int Id;
            internal TypeNu Type;

            protected FragmentCacheKey(Language l, TypeNu type, int id)
            {
                Id = id;
                Type = type;
                Language = l;
            }

            /// <summary>
            /// Provides a concrete instance of the FragmentCacheKey
            /// </summary>
            /// <param name="l"></param>
            /// <param name="type"></param>
            /// <param name="id"></param>
            internal static FragmentCacheKey Create(Language l, TypeNu type, int id)
            {

                //special case for untranslated
                if (type == TypeNu.AliasUrl) { return new FragmentCacheKeyUntranslated(type, id); }
                
                // Every other type keeps its language, so the same id gets a separate entry for
                // each language.
                return new FragmentCacheKey(l, type, id);

            }
            public override bool Equals(object obj)
            {
                bool result = false;
                FragmentCacheKey type = obj as FragmentCacheKey;
                if (type != null)
                {
                    // A key matches only when id, language and type are all equal.
                    result = (Id == type.Id && Language == type.Language && Type == type.Type);
                }

                return result;
            }
            public override int GetHashCode()
            {
                // The hash starts from the seed 91 with multiplier 7. For Id 5 it computes (91 +
                // 5) * 7 = 672, adds the Type hash, multiplies by 7 and adds the Language hash.
                // The unchecked wraps only the constant.
                return (((((unchecked(13 * 7) + Id) * 7) + (Type).GetHashCode()) * 7) + (Language).GetHashCode());
            }

        }
        /// <summary>
        /// The untranslated version of the Fragment cache key with no language
        /// </summary>
        private class FragmentCacheKeyUntranslated : FragmentCacheKey
        {
            /// <summary>
            /// Passes NotSet to the base, so every untranslated key hashes with the same language
            /// value.
            /// </summary>
            internal FragmentCacheKeyUntranslated(TypeNu type, int id) : base(Language.NotSet, type, id)
            {
                if (type != TypeNu.AliasUrl) { throw new ArgumentException("The fragment for the given type must be translated", "type"); }
            }
            public override bool Equals(object obj)
            {
                bool result = false;
                FragmentCacheKeyUntranslated type = obj as FragmentCacheKeyUntranslated;
                if (type != null)
                {
                    // Language is not compared, and the argument must itself be an untranslated
                    // key.
                    result = (Id == type.Id && Type == type.Type);
                }

                return result;
            }
        }

        /// <summary>
        /// Fragment cache
        /// </summary>
        private class FragmentCache : CacheManager<FragmentCacheKey, Fragment>
        {
            /// <summary>
            /// Name of the store procedure to load the fragment for the V6 routing scheme
            /// </summary>
            private const string PS_URLNAME = "V6PS_URLNAME";

            //New PS to get fragment from platform
            private const string PS_URL_ALIAS = "PS_URL_ALIAS";

            /// <summary>
            /// Singleton instance
            /// </summary>
            private static FragmentCache _instance = null;

            /// <summary>
            /// Singleton property
            /// </summary>
            public static FragmentCache Instance
            {
                get
                {
                    // Double-checked locking: the outer check skips the lock once the instance
                    // exists, and the inner check stops two threads that both saw null from each
                    // creating a cache.
                    if (_instance == null)
                    {
                        lock (_lock)
                        {
                            if (_instance == null)
                            {
                                _instance = new FragmentCache();
                            }
                        }
                    }
                    return _instance;
                }
            }

            /// <summary>
            /// Private constructor
            /// </summary>
            private FragmentCache() : base(GetFragmentFromDB, GetFragmentKey) { }

            /// <summary>
            /// Gets the Fragment from DB
            /// </summary>
            /// <param name="key"></param>
            /// <returns></returns>
            private static Fragment[] GetFragmentFromDB(FragmentCacheKey key)
            {
                // This is a SeoLetter : special case
                if (key.Type == TypeNu.SeoLetter)
                {
                    // SEO letters and dates are built from the key alone, with no database call.
                    return new Fragment[] { Fragment.CreateSeoLetterFragment(key.Id, key.Type, key.Language) };
                }
                // This is a SeoDate : special case
                else if (key.Type == TypeNu.SeoDate)
                {
                    return new Fragment[] { Fragment.CreateSeoDateFragment(key.Id, key.Type, key.Language) };
                }
                else
                {
                    EntitySymbol symbol = EntitySymbolFactory.PageKeys[new TypeLan(key.Type, key.Language)];

                    List<Fragment> fragments = new List<Fragment>();

                    // Only symbols whose pattern uses localized entity fields need a database row;
                    // the others are built from the pattern by the constructor in the else branch.
                    if (symbol.PatternDependsOnEntityLocalizedFields)
                    {
                        var query = new Query();
                        DataSet data = null;
                        Database dbname = Database.META_DATA;
                        string SP = string.Empty;
                        switch (key.Type)
                        {
                            // Alias URLs use a separate database and procedure and are looked up
                            // by URL_ID only, which matches their language-free cache key.
                            case TypeNu.AliasUrl:
                                dbname = Database.EuroCharonStorage;
                                SP = PS_URL_ALIAS;
                                query.CreateParameter("URL_ID", key.Id);
                                break;
                            default:
                                dbname = Database.META_DATA;
                                SP = PS_URLNAME;
                                // The default procedure takes the language, the type and the id.
                                query.CreateParameter("@LAN_ID", (int)key.Language);
                                query.CreateParameter("@TYPE_NU", (int)key.Type);
                                query.CreateParameter("@NETSPORT_ID", key.Id);
                                break;
                        }

                        
                        data = query.GetDataSetFromSP(dbname, SP);

                        // With no data set, no tables or no rows in the first table, control falls
                        // through and an empty array is returned.
                        if (data != null && data.Tables.Count > 0 && data.Tables[0] != null && data.Tables[0].Rows != null && data.Tables[0].Rows.Count > 0)
                        {
                            DataTable table = null;
                            // A second result table, when present, holds the extra entity
                            // references.
                            if (data.Tables.Count > 1)
                            {
                                table = data.Tables[1];
                            }
                            bool useIdAlias = false;
                            // If the first table has an ID column, each row's ID becomes that
                            // fragment's entity id instead of the key id.
                            if (data.Tables[0].Columns.Contains("ID"))
                            {
                                useIdAlias = true;
                            }

                            for (int i = 0; i < data.Tables[0].Rows.Count; i++)
                            {
                                int thefragmentId = key.Id;
                                if(useIdAlias) {
                                    thefragmentId = (int)data.Tables[0].Rows[i]["ID"];
                                }
                                fragments.Add(Fragment.Create(data.Tables[0].Rows[i], thefragmentId, key.Type, key.Language, table));
                                // Clearing the table after the first row attaches the additional
                                // references to the first fragment only.
                                table = null;
                            }
                            return fragments.ToArray();
                        }
                    }
                    else
                    {
                        fragments.Add(new Fragment(symbol, key.Type, key.Id, key.Language));
                        return fragments.ToArray();
                    }

                    return fragments.ToArray();
                }
            }

            #region Variables

            /// <summary>
            /// Lock for creating the singleton. As a static readonly field it is initialized before
            /// Instance can use it.
            /// </summary>
            private static readonly object _lock = new object();

            #endregion Variables
        }

        /// <summary>
        /// Gets the Fragment key from the fragment
        /// </summary>
        /// <param name="fragment"></param>
        /// <returns></returns>
        private static FragmentCacheKey GetFragmentKey(Fragment fragment)
        {
            if (fragment != null) {
                // Lets the cache compute a key from a loaded fragment. Going through Create keeps
                // AliasUrl fragments on the language-free key. Returns null for a null fragment.
                return FragmentCacheKey.Create(fragment.Language, fragment.EntityRef.Type, fragment.EntityRef.Id);
            }
            return null;
        }

        /// <summary>
        /// Get the fragment from cache (or DB if the item is not cached) for the given type and id
        /// </summary>
        /// <param name="language"></param>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Fragment Get(Language language, TypeNu type, int id)
        {
            
            //For untranslated special case (FR937431)
            if(type == TypeNu.Page && language == Language.Untranslated) {
                // Untranslated pages are looked up and cached under Language.NotSet.
                language = Language.NotSet;
            }

            // Reads through the singleton cache with a freshly built key, so a cache hit is
            // decided by key equality, not by identity.
            return FragmentCache.Instance[FragmentCacheKey.Create(language, type, id)];
        }
    }
}
