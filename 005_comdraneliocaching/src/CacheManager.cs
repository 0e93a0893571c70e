using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using com.dranelio.logging;

namespace com.dranelio.caching
{
    /// <summary>
    /// Define a caching class holding a single item
    /// </summary>
    /// <typeparam name="TItem"> Cached item type </typeparam>
    /// <remarks>
    /// Supported features:
    /// - duplicate creation protection (and thread safety)
    /// - a single cached item
    /// - any type of cached items
    /// - only generic operations
    /// Non supported features:
    /// - non lazy initialization
    /// </remarks>
    public abstract class CacheManager<TItem>
    {
        /// <summary>
        /// Delegate used to transmit items creation
        /// </summary>
        /// <returns> Return a new object to be cached </returns>
        public delegate TItem ObjectLoader();

        protected CacheManager(ObjectLoader loader) :
            this(loader, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loader"> Delegate used to create new items </param>
        /// <param name="delay"> Delay information that will be used to check if data is dirty or not </param>
        protected CacheManager(ObjectLoader loader, TimeSpan? delay)
        {
            if (loader == null)
                throw new ArgumentNullException("loader");

            _loader = loader;
            if (!delay.HasValue)
                CacheTools.GetDelayFromConfig(GetType().FullName, ref _delay);
            else
                _delay = delay.Value;
        }

        /// <summary>
        /// Object getter, uses lazy init.
        /// </summary>
        public virtual TItem Item
        {
            get
            {
                return GetObject(true);
            }
        }

        /// <summary>
        /// Object getter, uses lazy init.
        /// </summary>
        /// <param name="throwOnError"> flag telling if errors should be thrown on exceptions </param>
        /// <returns> Return a Cached object </returns>
        public virtual TItem GetObject(bool throwOnError)
        {
            var outValue = default(TItem);
            _rwl.AcquireReaderLock(Timeout.Infinite);

            try
            {
                if (_cache == null || _cache.IsDirty(_delay))
                {
                    LockCookie lc = _rwl.UpgradeToWriterLock(Timeout.Infinite);
                    try
                    {
                        if (_cache == null || _cache.IsDirty(_delay))
                        {
                            var newObject = _loader.Invoke();
                            // A null result is not stored: a stale item stays in place.
                            if (newObject != null)
                                _cache = new CacheItem<TItem>(newObject);
                        }
                    }
                    catch (Exception e)
                    {
                        if (throwOnError)
                            throw new ApplicationException("Unable to write item in cache.", e);
                    }
                    finally
                    {
                        // Ensure that the lock is released.
                        _rwl.DowngradeFromWriterLock(ref lc);
                    }
                }

                CacheItem<TItem> cacheItem = _cache;
                if (cacheItem != null)
                {
                    outValue = cacheItem.InnerObject;
                }
            }
            catch (Exception e)
            {
                Log.Error(string.Format(CultureInfo.InvariantCulture, "Cache operation exception ({0})", GetType().Name), e);
                if (throwOnError)
                    throw;
            }
            finally
            {
                _rwl.ReleaseReaderLock();
            }

            return outValue;
        }

        /// <summary>
        /// Used when no delay is passed and the config holds no valid entry for this type.
        /// </summary>
        private readonly TimeSpan _delay = TimeSpan.FromSeconds(60);
        private readonly ReaderWriterLock _rwl = new ReaderWriterLock();

        private CacheItem<TItem> _cache;
        private readonly ObjectLoader _loader;
    }

    /// <summary>
    /// Define a caching class holding items by key
    /// </summary>
    /// <typeparam name="TKey"> Key type </typeparam>
    /// <typeparam name="TItem"> Cached item type </typeparam>
    /// <remarks>
    /// Supported features:
    /// - duplicate creation protection (and thread safety)
    /// - any type of cached items
    /// - a loader giving one item for a key, or several items (each cached under the key taken from it)
    /// Non supported features:
    /// - non lazy initialization
    /// </remarks>
    public abstract class CacheManager<TKey, TItem>
    {
        /// <summary>
        /// Delegate used to transmit items creation
        /// </summary>
        /// <param name="key"> Key of object to be created </param>
        /// <returns> Return a new object to be cached </returns>
        public delegate TItem ObjectLoader(TKey key);

        /// <summary>
        /// Delegate used to create several items at once, from the key that was asked for
        /// </summary>
        /// <param name="key"> Key of object to be created </param>
        /// <returns> Return new objects to be cached </returns>
        public delegate TItem[] ObjectsLoader(TKey key);

        /// <summary>
        /// Delegate giving the key under which an item is cached
        /// </summary>
        public delegate TKey KeyExtractor(TItem item);

        protected CacheManager(ObjectLoader loader) :
            this(loader, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loader"> Delegate used to create new items </param>
        /// <param name="delay"> Delay information that will be used to check if data is dirty or not </param>
        protected CacheManager(ObjectLoader loader, TimeSpan? delay)
            : this(delay)
        {
            if (loader == null)
                throw new ArgumentNullException("loader");

            _loader = loader;
        }

        protected CacheManager(ObjectsLoader loader, KeyExtractor keyExtractor) :
            this(loader, keyExtractor, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loader"> Delegate used to create several items at once </param>
        /// <param name="keyExtractor"> Delegate giving the key of each created item </param>
        /// <param name="delay"> Delay information that will be used to check if data is dirty or not </param>
        protected CacheManager(ObjectsLoader loader, KeyExtractor keyExtractor, TimeSpan? delay)
            : this(delay)
        {
            if (loader == null)
                throw new ArgumentNullException("loader");
            if (keyExtractor == null)
                throw new ArgumentNullException("keyExtractor");

            _objectsLoader = loader;
            _keyExtractor = keyExtractor;
        }

        private CacheManager(TimeSpan? delay)
        {
            if (!delay.HasValue)
                CacheTools.GetDelayFromConfig(GetType().FullName, ref _delay);
            else
                _delay = delay.Value;
        }

        /// <summary>
        /// Object getter, uses lazy init.
        /// </summary>
        /// <param name="key"> Key of object to be created </param>
        public TItem this[TKey key]
        {
            get
            {
                return GetObject(key, true);
            }
        }

        /// <summary>
        /// Object getter, uses lazy init.
        /// </summary>
        /// <param name="key"> Key of object to be created </param>
        /// <param name="throwOnError"> flag telling if errors should be thrown on exceptions </param>
        /// <returns> Return a Cached object </returns>
        public virtual TItem GetObject(TKey key, bool throwOnError)
        {
            var outValue = default(TItem);

            if (key == null)
            {
                if (throwOnError)
                    throw new ArgumentNullException("key");
                return outValue;
            }

            _rwl.AcquireReaderLock(Timeout.Infinite);

            try
            {
                if (!_cache.ContainsKey(key) || _cache[key].IsDirty(_delay))
                {
                    LockCookie lc = _rwl.UpgradeToWriterLock(Timeout.Infinite);
                    try
                    {
                        if (!_cache.ContainsKey(key) || _cache[key].IsDirty(_delay))
                        {
                            if (_loader != null)
                            {
                                var newObject = _loader.Invoke(key);
                                // A null result is not stored, so a stale entry stays in place.
                                if (newObject != null)
                                    _cache[key] = new CacheItem<TItem>(newObject);
                            }
                            else
                            {
                                var newObjects = _objectsLoader.Invoke(key);
                                if (newObjects != null)
                                {
                                    foreach (var newObject in newObjects)
                                    {
                                        if (newObject == null)
                                            continue;
                                        TKey newKey = _keyExtractor.Invoke(newObject);
                                        if (newKey != null)
                                            _cache[newKey] = new CacheItem<TItem>(newObject);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (throwOnError)
                            throw new ApplicationException("Unable to write item in cache.", e);
                    }
                    finally
                    {
                        // Ensure that the lock is released.
                        _rwl.DowngradeFromWriterLock(ref lc);
                    }
                }

                CacheItem<TItem> cacheItem;
                if (_cache.TryGetValue(key, out cacheItem) && cacheItem != null)
                {
                    outValue = cacheItem.InnerObject;
                }
            }
            catch (Exception e)
            {
                Log.Error(string.Format(CultureInfo.InvariantCulture, "Cache operation exception ({0})", GetType().Name), e);
                if (throwOnError)
                    throw;
            }
            finally
            {
                _rwl.ReleaseReaderLock();
            }

            return outValue;
        }

        private readonly ObjectLoader _loader;
        private readonly ObjectsLoader _objectsLoader;
        private readonly KeyExtractor _keyExtractor;
        /// <summary>
        /// Used when no delay is passed and the config holds no valid entry for this type.
        /// </summary>
        private readonly TimeSpan _delay = TimeSpan.FromSeconds(60);
        private readonly ReaderWriterLock _rwl = new ReaderWriterLock();

        private readonly Dictionary<TKey, CacheItem<TItem>> _cache = new Dictionary<TKey, CacheItem<TItem>>();
    }
}
