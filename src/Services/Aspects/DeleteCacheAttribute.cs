/*
 * Removes the cache entry keyed like the intercepted call and then runs the method, so a later
 * cached read loads fresh data.
 */
using PostSharp.Aspects;
using System;

namespace Services.Aspects
{
    [Serializable]
    public class DeleteCacheAttribute : CacheActionAttribute
    {
        public override void OnInvoke(MethodInterceptionArgs args)
        {
            string cacheKey = GetCacheKey(args);
            cacheStorage.Remove(cacheKey);
            args.Proceed();

        }
    }
}
