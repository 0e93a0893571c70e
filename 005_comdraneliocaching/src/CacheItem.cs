using System;

namespace com.dranelio.caching
{
    /// <summary>
    /// Generic cache item class
    /// </summary>
    /// <typeparam name="TObject"> Inner object type </typeparam>
	/// <remarks>
	/// This class will contain data to be cached.
	/// It used to check if data is dirty (see IsDirty method).
	/// <seealso cref="CacheManager" />
	/// </remarks>
    public class CacheItem<TObject>
    {
        // *****************************************************
        // ****************** Public members *******************

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="innerObject"> Cached object </param>
        public CacheItem(TObject innerObject)
        {
            _innerObject = innerObject;
            // Creation and cooldown both start now, so a new item counts as fresh and its cooldown
            // runs from load time.
            _creationDate = DateTime.Now;
            _coolDownDate = DateTime.Now;
        }

        /// <summary>
        /// cache item creation date
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                return _creationDate;
            }
            set
            {
                _creationDate = value;
            }
        }

        /// <summary>
        /// cooldown expiration time
        /// </summary>
        public DateTime CoolDownDate
        {
            get
            {
                return _coolDownDate;
            }
            set
            {
                _coolDownDate = value;
            }
        }

        /// <summary>
        /// Cached object getter
        /// </summary>
        public TObject InnerObject
        {
            get
            {
                return _innerObject;
            }
            set
            {
                _innerObject = value;
            }
        }

        /// <summary>
        /// Method that use delay information to check if object is dirty or not
        /// </summary>
        /// <param name="delay"> Delay information </param>
        /// <returns> Tells if item is dirty or not </returns>
        public bool IsDirty(TimeSpan delay)
        {
            bool isDirty = false;
            // TimeSpan.MaxValue means never expire; it is skipped here because adding it to any
            // date would overflow DateTime.
            if (!delay.Equals(TimeSpan.MaxValue))
            {
                // Dirty only once strictly past creation plus delay, e.g. created 10:00:00 with a
                // 60 s delay, dirty from just after 10:01:00.
                if (_creationDate.Add(delay).CompareTo(DateTime.Now) < 0)
                {
                    isDirty = true;
                }
            }
            return isDirty;
        }

        /// <summary>
        /// Checks if the cooldown has expired, using provided delay
        /// </summary>
        /// <param name="delay"> Delay information </param>
        /// <returns> Tells if the cooldown has expired or not </returns>
        public bool CoolDownExpired(TimeSpan delay)
        {
            bool coolDownExpired = false;
            // MaxValue means the cooldown never expires, and is skipped for the same overflow
            // reason as in IsDirty.
            if (!delay.Equals(TimeSpan.MaxValue))
            {
                if (_coolDownDate.Add(delay).CompareTo(DateTime.Now) < 0)
                {
                    coolDownExpired = true;
                }
            }
            return coolDownExpired;
        }

        /// <summary>
        /// Method to "lock" loading of new data
        /// </summary>
        /// <returns>does loading needs to be fired</returns>
        public bool ShouldUpdateValue()
        {
            // Only the first caller to move the flag from 0 to 1 gets true; later callers get
            // false until something resets the flag to 0.
            if (System.Threading.Interlocked.CompareExchange(ref IsLoadingNewData, 1, 0) == 0)
            {
                return true;
            }
            return false;
        }

        // *******************************************************
        // ****************** Private members ********************
        private DateTime _creationDate;
        private DateTime _coolDownDate;
        private TObject _innerObject;

        //public flag used to "lock" loading new data
        public int IsLoadingNewData;
    }
}
