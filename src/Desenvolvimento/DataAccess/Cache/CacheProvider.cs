/*
 * Keeps one CacheContext per database name in a process-wide map. It creates the context on first
 * request and drops it on removal. Both methods lock on the type, so lookups and changes never
 * interleave.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DataAccess.Cache
{
    public class CacheProvider
    {
        private static readonly Dictionary<string, CacheContext> caches = new Dictionary<string, CacheContext>();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static CacheContext RecuperaCache(string databaseName)
        {
			// Keys are trimmed and uppercased, so " base1" and "BASE1" share one context.
			var databaseNameKey = databaseName.Trim().ToUpper();
            if (caches.ContainsKey(databaseNameKey)) return caches[databaseNameKey];
            var cacheContext = new CacheContext();
            caches.Add(databaseNameKey, cacheContext);
            return cacheContext;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void RemoveCache(string databaseName)
        {
			var databaseNameKey = databaseName.Trim().ToUpper();
			if (!caches.ContainsKey(databaseNameKey)) return;
            caches.Remove(databaseNameKey);
        }
    }
}
