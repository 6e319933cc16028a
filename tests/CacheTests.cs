/*
 * Checks that the cache's Get with a factory stores the value on a miss.
 */
using Shared.Cache;
using Xunit;

namespace Tests
{
    public class CacheTests
    {
        [Fact]
        public void GetOfAValueTypeAcquiresItOnAMissAndKeepsIt()
        {
            var cache = new MemoryCacheStorage();

            Assert.Equal(5, cache.Get("count", () => 5));
            // The key is now present, so the second factory's 6 is never used.
            Assert.Equal(5, cache.Get("count", () => 6));
        }
    }
}
