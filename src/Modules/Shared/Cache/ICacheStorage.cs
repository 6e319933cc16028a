/*
 * A cache contract keyed by string, with typed reads, writes with or without a lifetime, and
 * removal.
 */
using System;

namespace Shared.Cache
{
    public interface ICacheStorage
    {
        T Get<T>(string storageKey);
        void Set(string key, object data);
        void Set(string key, object data, TimeSpan timeSpan);
        void Remove(string key);
    }
}
