using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;

namespace Shared.Cache
{
    public class MemoryCacheStorage : ICacheStorage
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the System.Runtime.Caching.MemoryCache class using a fixed name.
        /// </summary>
        public MemoryCacheStorage()
        {
            // Each instance owns a separate MemoryCache, even though they all share the name
            // app_cache.
            this.cache = new MemoryCache("app_cache");
        }

        #endregion

        #region Fields

        protected MemoryCache cache;

        #endregion

        public void Remove(string key)
        {
            cache.Remove(key);
        }

        public void Set(string key, object data)
        {
            // Absolute expiry 30 minutes from now. Add keeps an entry already under the key and
            // ignores the new data.
            cache.Add(key, data, DateTimeOffset.Now.AddMinutes(30));
        }

        /// <summary>
        /// Sets the specified cache entry, using sliding expiration. The timespan is measured from the last access;
        /// if data is not accessed within specified time the entry is invalidated and data will be read again.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <param name="timeSpan">The timespan of Sliding Expiration</param>
        public void Set(string key, object data, TimeSpan timeSpan)
        {
            var cacheItemPolicy = new CacheItemPolicy();
            cacheItemPolicy.SlidingExpiration = timeSpan;
            // Like the other Set, this leaves an existing entry untouched.
            cache.Add(key, data, cacheItemPolicy);

        }

        public T Get<T>(string storageKey)
        {
            // A missing key gives default(T). A stored value of another type throws
            // InvalidCastException.
            return (T)(cache.Get(storageKey) ?? default(T));
        }

        /// <summary>
        /// Returns an enumerator that iterates through the application's cache.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<KeyValuePair<string, object>> GetAllEntries()
        {
            // Returns a list copied at the time of the call.
            return cache.ToList();
        }
    }
}
