using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using com.dranelio.logging;

namespace com.dranelio.caching
{
    /// <summary>
    /// Define a async caching class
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
    public abstract class AsyncCacheManager<TItem>
    {
        /// <summary>
        /// Delegate used to transmit items creation
        /// </summary>
        /// <returns> Return a new object to be cached </returns>
        public delegate TItem ObjectLoader();

        protected AsyncCacheManager(ObjectLoader loader) :
            this(loader, null, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loader"> Delegate used to create new items </param>
        /// <param name="delay"> Delay information that will be used to check if data is dirty or not </param>
        /// <param name="coolDown"> Minimum time between two background refreshes </param>
        protected AsyncCacheManager(ObjectLoader loader, TimeSpan? delay, TimeSpan? coolDown)
        {
            if (loader == null)
                throw new ArgumentNullException("loader");

            _loader = loader;
            if (!delay.HasValue)
                CacheTools.GetDelayFromConfig(GetType().FullName, ref _delay);
            else
                _delay = delay.Value;

            // With no cooldown given, the 60 s field default applies; the cooldown is not read
            // from config.
            if (coolDown.HasValue)
                _cooldown = coolDown.Value;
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
                // A stale item is refreshed only when the cooldown has also expired; until then
                // the stale value is still served.
                if (_cache == null || (_cache.IsDirty(_delay) && _cache.CoolDownExpired(_cooldown)))
                {
                    LockCookie lc = _rwl.UpgradeToWriterLock(Timeout.Infinite);
                    try
                    {
                        // Only the very first load runs synchronously, so callers wait just until
                        // there is some value to return.
                        if (_cache == null)
                        {
                            var newObject = _loader.Invoke();
                            if (newObject != null)
                                _cache = new CacheItem<TItem>(newObject);
                        }
                        else
                        {
                            if (_cache.IsDirty(_delay) && _cache.CoolDownExpired(_cooldown))
                            {
                                // The cooldown is stamped before the task starts, so callers
                                // during the refresh see an unexpired cooldown and start no second
                                // task.
                                _cache.CoolDownDate = DateTime.Now;
                              
                                // This runs outside the lock; callers keep getting the stale value
                                // until the task swaps in a new CacheItem with a fresh creation
                                // date.
                                Task.Factory.StartNew(() =>
                                {
                                    try
                                    {
                                        var newObject = _loader.Invoke();
                                        // A null or failing background load leaves the stale item;
                                        // a retry happens only after the next cooldown.
                                        if (newObject != null)
                                            _cache = new CacheItem<TItem>(newObject);
                                    }
                                    catch (Exception innerE)
                                    {
                                        Log.Error("Unable to refresh item in cache.", innerE);
                                    }
                                });
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(e);
                        if (throwOnError)
                            throw new ApplicationException("Unable to write item in cache.", e);
                    }
                    finally
                    {
                        // Ensure that the lock is released.
                        _rwl.DowngradeFromWriterLock(ref lc);
                    }
                }

                if (_cache != null)
                {
                    // _cache is copied to a local because the background task may replace the
                    // field at any moment.
                    CacheItem<TItem> cacheItem = _cache;
                    if (cacheItem != null)
                    {
                        outValue = cacheItem.InnerObject;
                    }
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
        /// Remove the cached item.
        /// </summary>
        public void RemoveObject()
        {
            _rwl.AcquireReaderLock(Timeout.Infinite);
            try
            {
                if (_cache != null)
                {
                    LockCookie lc = _rwl.UpgradeToWriterLock(Timeout.Infinite);
                    try
                    {
                        if (_cache != null)
                        {
                            // Clearing makes the next read load synchronously again; a background
                            // refresh already in flight can still write a value afterwards.
                            _cache = null;
                        }
                    }
                    finally
                    {
                        // Ensure that the lock is released.
                        _rwl.DowngradeFromWriterLock(ref lc);
                    }
                }
            }
            finally
            {
                _rwl.ReleaseReaderLock();
            }
        }

        private readonly TimeSpan _delay = TimeSpan.FromSeconds(60);
        private readonly TimeSpan _cooldown = TimeSpan.FromSeconds(60);
        private readonly ReaderWriterLock _rwl = new ReaderWriterLock();

        private CacheItem<TItem> _cache;
        private readonly ObjectLoader _loader;
    }
}
