/*
 * Wraps the process-wide MemoryCache.Default behind an interface and stores entries with an
 * absolute expiry a fixed number of minutes after insertion. Every instance shares the same
 * underlying store, so keys from different instances collide; instances differ only in the
 * lifetime they assign. The AddOrGetExisting overloads read first and call the supplied factory
 * only on a miss, caching its result if it is non-null.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Runtime.Caching;

namespace Shared.Utils.Utilities
{
    public class CacheHelper
    {
        public interface ICacheService
        {
            bool Add<T>(string cacheKey, T item) where T : class;
            T AddOrGetExisting<T>(string cacheKey, Func<T> getItemCallback) where T : class;
            T AddOrGetExisting<T>(string cacheKey, Func<List<object>, T> getItemCallback, List<object> args) where T : class;
            T Get<T>(string cacheKey) where T : class;
            void Remove(string cacheKey);
            void Clear();
        }
        public class InMemoryCache : ICacheService
        {
            /// <summary>
            /// Lifetime in minutes for new entries; a constructor argument of zero or less keeps
            /// the default of 30.
            /// </summary>
            int minutes = 30;
            public InMemoryCache(int MINUTES)
            {
                if (MINUTES > 0)
                {
                    minutes = MINUTES;
                }
            }

            public bool Add<T>(string cacheKey, T item) where T : class
            {
                bool success = false;
                if (item != null)
                {
                    // MemoryCache.Add returns false and keeps the existing entry when the key is
                    // already present. Null items are never stored and also give false.
                    success = MemoryCache.Default.Add(cacheKey, item, DateTime.Now.AddMinutes(minutes));
                }
                return success;
            }

            public T AddOrGetExisting<T>(string cacheKey, Func<T> getItemCallback) where T : class
            {
                // An entry stored under this key with another type reads as null through as, so
                // the factory runs. Its result then fails to replace the existing entry and is
                // returned uncached.
                T item = MemoryCache.Default.Get(cacheKey) as T;
                if (item == null)
                {
                    // A null factory result is not cached, so the next call for this key runs the
                    // factory again.
                    item = getItemCallback();
                    if (item != null)
                    {
                        MemoryCache.Default.Add(cacheKey, item, DateTime.Now.AddMinutes(minutes));
                    }
                }
                return item;
            }

            public T AddOrGetExisting<T>(string cacheKey, Func<List<object>, T> getItemCallback, List<object> args) where T : class
            {
                T item = MemoryCache.Default.Get(cacheKey) as T;
                if (item == null)
                {
                    item = getItemCallback(args);
                    if (item != null)
                    {
                        MemoryCache.Default.Add(cacheKey, item, DateTime.Now.AddMinutes(minutes));
                    }
                }
                return item;
            }

            public T Get<T>(string cacheKey) where T : class
            {
                return MemoryCache.Default.Get(cacheKey) as T;
            }

            public void Remove(string cacheKey)
            {
                MemoryCache.Default.Remove(cacheKey);
            }

            public void Clear()
            {
                // Removes every entry in the shared cache, not just this
                // instance's.
                List<string> keys = new List<string>();
                foreach (KeyValuePair<string, object> entry in MemoryCache.Default)
                {
                    keys.Add(entry.Key);
                }
                foreach (string key in keys)
                {
                    MemoryCache.Default.Remove(key);
                }
            }
        }
    }
}
