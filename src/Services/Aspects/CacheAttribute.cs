/*
 * Returns a method's result from the cache store, and runs the method only when the key is missing
 * so its result can be stored.
 */
using PostSharp.Aspects;
using Shared.Cache;
using System;

namespace Services.Aspects
{
    [Serializable]
    public class CacheAttribute : CacheActionAttribute
    {
        public bool NoExpiration { get; set; }
        public int Duration { get; set; }

        public override void OnInvoke(MethodInterceptionArgs args)
        {
            // Null is passed when neither Duration nor NoExpiration is set, and NoExpiration
            // overrides Duration: Duration=60 with NoExpiration gives 30 days.
            TimeSpan? cacheTimespan = null;

            if (Duration > 0)
                cacheTimespan = TimeSpan.FromSeconds(Duration);

            if (NoExpiration)
                cacheTimespan = TimeSpan.FromDays(30);

            string cacheKey = GetCacheKey(args);
            args.ReturnValue = cacheStorage.Get<object>(cacheKey, () =>
            {
                args.Proceed();
                return args.ReturnValue;
            }, cacheTimespan);
        }
    }
}
