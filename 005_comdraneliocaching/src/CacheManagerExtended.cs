using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using com.dranelio.logging;

namespace com.dranelio.caching
{
	/// <summary>
	/// Define a virtual caching class
	/// </summary>
	/// <typeparam name="TKey"> Key type </typeparam>
	/// <typeparam name="TItem"> Cached item type </typeparam>
	/// <typeparam name="TInfos"> Item harvesting infos type </typeparam>
	/// <remarks>
	/// Supported features:
	/// - duplicate creation protection (and thread safety)
	/// - any type of cached items
	/// - only generic operations
	/// Non supported features:
	/// - non lazy initialization
	/// </remarks>
	public abstract class CacheManagerExtended<TKey, TItem, TInfos> where TInfos : class
	{
		/// <summary>
		/// Delegate used to transmit items creation
		/// </summary>
		/// <param name="key"> Key of object to be created </param>
		/// <param name="infos"> Informations used to create object </param>
		/// <returns> Return a new object to be cached </returns>
		/// <remarks>
		/// 'infos' param support .NET params keyword
		/// </remarks>
		public delegate TItem ObjectLoaderExtended(TKey key, params TInfos[] infos);

		protected CacheManagerExtended(ObjectLoaderExtended loader) :
			this(loader, null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="loader"> Delegate used to create new items </param>
		/// <param name="delay"> Delay information that will be used to check if data is dirty or not </param>
		protected CacheManagerExtended(ObjectLoaderExtended loader, TimeSpan? delay)
		{
			if (loader == null)
				throw new ArgumentNullException("loader");

			_loader = loader;
			// With no explicit delay, the value comes from config under this concrete type's full
			// name; if config lacks it, the 60 s field default stays.
			if (!delay.HasValue)
				CacheTools.GetDelayFromConfig(GetType().FullName, ref _delay);
			else
				_delay = delay.Value;
		}

		/// <summary>
		/// Object getter, uses lazy init.
		/// </summary>
		/// <param name="key"> Key of object to be created </param>
		/// <param name="infos"> Informations used to create object </param>
		/// <returns> Return a Cached object </returns>
		/// <remarks>
		/// 'infos' param support .NET params keyword
		/// </remarks>
		public TItem GetObject(TKey key, params TInfos[] infos)
		{
			return GetObject(key, true, infos);
		}

		/// <summary>
		/// Object getter, uses lazy init.
		/// </summary>
		/// <param name="key"> Key of object to be created </param>
		/// <param name="throwOnError"> flag telling if errors should be thrown on exceptions </param>
		/// <param name="infos"> Informations used to create object </param>
		/// <returns> Return a Cached object </returns>
		/// <remarks>
		/// 'infos' param support .NET params keyword
		/// </remarks>
		public virtual TItem GetObject(TKey key, bool throwOnError, params TInfos[] infos)
		{
			var outValue = default(TItem);

			if (key == null)
			{
				if (throwOnError)
				{
					throw new ArgumentNullException("key");
				}
				else
					return outValue;
			}

            // A reader lock is held for the whole call so lookups can run in parallel; writes go
            // through an upgrade.
            _rwl.AcquireReaderLock(Timeout.Infinite);

            try
			{
				// Missing or stale entries trigger a reload under the writer lock; fresh ones are
				// read directly.
				if (!_cache.ContainsKey(key) || _cache[key].IsDirty(_delay))
				{
                    // Upgrading may let another writer run first, so the condition is checked
                    // again before loading.
                    LockCookie lc = _rwl.UpgradeToWriterLock(Timeout.Infinite);
                    try
					{
						if (!_cache.ContainsKey(key) || _cache[key].IsDirty(_delay))
						{
							// The loader runs while the writer lock is held, so all other readers
							// and writers of this cache wait on it.
							var newObject = _loader.Invoke(key, infos);
							// A null result is not stored, so a stale entry stays in place and a
							// missing key stays missing.
							if (newObject != null)
								_cache[key] = new CacheItem<TItem>(newObject);
						}
					}
					catch (Exception e)
					{
						// When throwOnError is false, a loader failure is swallowed here and the
						// old entry, if any, is returned.
						if (throwOnError)
							throw new ApplicationException("Unable to write item in cache.", e);
					}
                    finally
                    {
                        // Ensure that the lock is released.
                        _rwl.DowngradeFromWriterLock(ref lc);
                    }
				}

				// The key may still be absent after a null or failed load; then the default value
				// is returned.
				if (_cache.ContainsKey(key))
				{
					CacheItem<TItem> cacheItem = _cache[key];
					if (cacheItem != null)
					{
						outValue = cacheItem.InnerObject;
					}
				}
			}
            catch (Exception e)
            {
                Log.Error(string.Format(CultureInfo.InvariantCulture, "Cache operation exception ({0})", this.GetType().Name), e);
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
		/// Remove for cache the item with specified key.
		/// </summary>
		/// <param name="key"> Key of object to be removed from cache </param>
		public void RemoveObject(TKey key)
		{
            // The reader lock is taken first and upgraded only if the key exists, so a miss never
            // blocks other readers.
            _rwl.AcquireReaderLock(Timeout.Infinite);
            try
			{
				if (_cache.ContainsKey(key))
				{
                    LockCookie lc = _rwl.UpgradeToWriterLock(Timeout.Infinite);
                    try
					{
						if (_cache.ContainsKey(key))
						{
							_cache.Remove(key);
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

		/// <summary>
		/// Remove for cache the items with specified keys.
		/// </summary>
		/// <param name="keys"> Keys of objects to be removed from cache </param>
		public void RemoveObjects(IEnumerable<TKey> keys)
		{
            _rwl.AcquireReaderLock(Timeout.Infinite);
            try
			{
                // This always upgrades, even when none of the keys are present; keys is enumerated
                // while the writer lock is held.
                LockCookie lc = _rwl.UpgradeToWriterLock(Timeout.Infinite);
                try
				{
					foreach (var key in keys)
					{
						if (_cache.ContainsKey(key))
						{
							_cache.Remove(key);
						}
					}
				}
                finally
                {
                    // Ensure that the lock is released.
                    _rwl.DowngradeFromWriterLock(ref lc);
                }
			}
			finally
			{
				_rwl.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Provides access to dictionary key collection
		/// </summary>
		protected Dictionary<TKey, CacheItem<TItem>>.KeyCollection Keys
		{
			get
			{
				Dictionary<TKey, CacheItem<TItem>>.KeyCollection keys = null;
                _rwl.AcquireReaderLock(Timeout.Infinite);
                try
				{
					// The returned KeyCollection is a live view of the dictionary; the lock covers
					// only fetching it, not later enumeration.
					keys = _cache.Keys;
				}
                catch (Exception e)
                {
                    Log.Error(string.Format(CultureInfo.InvariantCulture, "Cache operation exception ({0})", this.GetType().Name), e);
                }
                finally
                {
					_rwl.ReleaseReaderLock();
				}

				return keys;
			}
		}

		private ObjectLoaderExtended _loader;
		/// <summary>
		/// Used when no delay is passed and the config holds no valid entry for this type.
		/// </summary>
		private TimeSpan _delay = TimeSpan.FromSeconds(60);
		private readonly ReaderWriterLock _rwl = new ReaderWriterLock();

		private Dictionary<TKey, CacheItem<TItem>> _cache = new Dictionary<TKey, CacheItem<TItem>>();
	}
}
