/*
 * Gives shared access to the URL symbol table, indexed four ways: by type and language, by ngram,
 * by content ngram and by query name. Every accessor reads through one lazily created cache, whose
 * value is built from a single stored-procedure call that turns each row into an EntitySymbol and
 * files it in each index it qualifies for. Context uses the query-name index to turn query-string
 * parameters into entity references.
 */
using System.Collections.Generic;
using com.dranelio.caching;
using com.dranelio.data;
using System.Data;
using com.dranelio.enums;
using com.dranelio.logging;

namespace com.dranelio.url.v6
{
    internal static class EntitySymbolFactory
    {
        internal static Dictionary<TypeLan, EntitySymbol> PageKeys
        {
            get { return EntitySymbolCache.Instance.Item.PageKeys; }
        }

        internal static Dictionary<StringLan, EntitySymbol> PageKeysByNGram
        {
            get { return EntitySymbolCache.Instance.Item.PageKeysByNGram; }
        }

        internal static Dictionary<StringLan, EntitySymbol> ContentKeys
        {
            get { return EntitySymbolCache.Instance.Item.ContentKeys; }
        }

        internal static Dictionary<StringLan, EntitySymbol> QueryKeys
        {
            get { return EntitySymbolCache.Instance.Item.QueryKeys; }
        }

        #region internal EntitySymbolCacheValue

        /// <summary>
        /// Groups the four indexes so that one cache value holds them together.
        /// </summary>
        private class EntitySymbolCacheValue
        {
            internal Dictionary<TypeLan, EntitySymbol> PageKeys { get; private set; }

            internal Dictionary<StringLan, EntitySymbol> PageKeysByNGram { get; private set; }

            internal Dictionary<StringLan, EntitySymbol> ContentKeys { get; private set; }

            internal Dictionary<StringLan, EntitySymbol> QueryKeys { get; private set; }

            internal EntitySymbolCacheValue(
                Dictionary<TypeLan, EntitySymbol> pageKeys
                , Dictionary<StringLan, EntitySymbol> contentKeys
                , Dictionary<StringLan, EntitySymbol> queryKeys
                , Dictionary<StringLan, EntitySymbol> pageKeysByNGram
                )
            {
                PageKeys = pageKeys;
                ContentKeys = contentKeys;
                QueryKeys = queryKeys;
                PageKeysByNGram = pageKeysByNGram;
            }
        }

        #endregion

        #region internal EntitySymbolCache

        private class EntitySymbolCache : CacheManager<EntitySymbolCacheValue>
        {
            private const string PS_ENTITY_SYMBOLS = "V6PS_ENTITY_SYMBOLS";

            private static EntitySymbolCache _instance;

            public static EntitySymbolCache Instance
            {
                get
                {
                    // Double-checked locking: the outer test skips the lock once the instance
                    // exists, and the inner one stops two threads that both saw null from creating
                    // two caches.
                    if (_instance == null)
                    {
                        lock (_lock)
                        {
                            if (_instance == null)
                            {
                                _instance = new EntitySymbolCache();
                            }
                        }
                    }
                    return _instance;
                }
            }

            /// <summary>
            /// The builder is handed to the base cache as a delegate.
            /// </summary>
            private EntitySymbolCache()
                : base(BuildEntitySymbolValues)
            {
            }

            private static EntitySymbolCacheValue BuildEntitySymbolValues()
            {
                var pageKeys = new Dictionary<TypeLan, EntitySymbol>();
                var contentKeys = new Dictionary<StringLan, EntitySymbol>();
                var queryKeys = new Dictionary<StringLan, EntitySymbol>();
                var pageKeysByNGram = new Dictionary<StringLan, EntitySymbol>();

                var rows = new Query().GetRowsFromSP(
                    Database.URL,
                    PS_ENTITY_SYMBOLS
                    );

                // With no rows the build yields null instead of empty dictionaries.
                if (rows == null || rows.Count == 0) return null;

                EntitySymbol sym = null;

                foreach (DataRow row in rows)
                {
                    sym = EntitySymbol.Create(row);

                    var typeLan = new TypeLan
                                  {Language = sym.Language, DataType = sym.DataType};
                    var lanNGram = StringLan.Create(sym.Ngramme, sym.Language);
                    var lanQueryName = StringLan.Create(sym.QueryName, sym.Language);

                    // Dictionary.Add throws on a duplicate key, so two rows with the same language
                    // and type, or repeating an ngram or query name within a language, abort the
                    // whole build.
                    pageKeys.Add(
                        typeLan
                        , sym
                        );
                    // Symbols without an ngram are left out of the ngram index and only logged.
                    if (!string.IsNullOrEmpty(sym.Ngramme))
                    {
                        pageKeysByNGram.Add(
                            lanNGram
                            , sym
                            );
                    }
                    else
                    {
                        Log.Warn("Symbol {0} does not have NGramme{1}", sym.Name, System.Environment.NewLine);
                    }

                    // Content keys use the same language and ngram key as the ngram index.
                    if (sym.FragmentType == KeyType.ContentKey)
                    {
                        contentKeys.Add(
                            lanNGram
                            , sym
                            );
                    }

                    // Only symbols with a query name enter the query index that Context reads.
                    if (sym.QueryName != null)
                    {
                        queryKeys.Add(
                            lanQueryName
                            , sym
                            );
                    }
                }
                return new EntitySymbolCacheValue(pageKeys, contentKeys, queryKeys, pageKeysByNGram);
            }

            /// <summary>
            /// As a static readonly field, the lock is created when the type initializes, before
            /// Instance can first use it.
            /// </summary>
            private static readonly object _lock = new object();
        }

        #endregion
    }
}
