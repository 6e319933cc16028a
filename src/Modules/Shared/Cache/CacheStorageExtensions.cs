using System;

namespace Shared.Cache
{
    public static class CacheStorageExtensions
    {
        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <typeparam name="T">the type wich is stored in the cache for this key</typeparam>
        /// <param name="cache"></param>
        /// <param name="key">the key of the value to get</param>
        /// <param name="acquire">Function wich returns the data. Is only executed if data is not in chache, or is the default of a value type</param>
        /// <param name="duration">Optional. Timespan for Caching. Default is 30min</param>
        /// <returns></returns>
        public static T Get<T>(this ICacheStorage cache, string key, Func<T> acquire, TimeSpan? duration = null)
        {
            var result = cache.Get<T>(key);
            // A cached default(T), such as 0 or false, counts as a miss, so acquire runs again.
            if (Equals(result, default(T)))
            {
                result = acquire();
                // A null result is not cached, so acquire runs on every call until it yields a
                // value. Without a duration, the storage's own expiry applies.
                if (result != null)
                {
                    if (duration != null)
                        cache.Set(key, result, duration.Value);
                    else
                        cache.Set(key, result);
                }
            }
            return result;
        }
    }
}
