// Stand-in for Guava's com.google.common.cache: a loading cache whose entries expire a fixed time
// after their last access; expired entries are removed (and the removal listener told) lazily on access.
using System;
using System.Collections.Generic;

namespace com.google.common.cache
{
    public abstract class CacheLoader : java.lang.Object
    {
        public abstract object load(object key);
    }

    public interface RemovalListener
    {
        void onRemoval(RemovalNotification notification);
    }

    public sealed class RemovalNotification : java.lang.Object
    {
        private readonly object key, value;

        internal RemovalNotification(object key, object value)
        {
            this.key = key;
            this.value = value;
        }

        public object getKey() => key;

        public object getValue() => value;
    }

    public interface LoadingCache
    {
        object getUnchecked(object key);
        java.util.concurrent.ConcurrentMap asMap();
        void invalidateAll();
    }

    public sealed class CacheBuilder : java.lang.Object
    {
        private long expireAfterAccessMillis = long.MaxValue;
        private RemovalListener listener;

        public static CacheBuilder newBuilder() => new CacheBuilder();

        public CacheBuilder expireAfterAccess(long duration, java.util.concurrent.TimeUnit unit)
        {
            expireAfterAccessMillis = unit.toMillis(duration);
            return this;
        }

        public CacheBuilder removalListener(RemovalListener listener)
        {
            this.listener = listener;
            return this;
        }

        public LoadingCache build(CacheLoader loader) => new ExpiringCache(loader, listener, expireAfterAccessMillis);

        private sealed class ExpiringCache : LoadingCache
        {
            private readonly CacheLoader loader;
            private readonly RemovalListener listener;
            private readonly long expireMillis;
            private readonly java.util.concurrent.ConcurrentHashMap entries = new java.util.concurrent.ConcurrentHashMap();
            private readonly Dictionary<object, DateTime> lastAccess = new Dictionary<object, DateTime>();

            internal ExpiringCache(CacheLoader loader, RemovalListener listener, long expireMillis)
            {
                this.loader = loader;
                this.listener = listener;
                this.expireMillis = expireMillis;
            }

            public object getUnchecked(object key)
            {
                var expired = new List<RemovalNotification>();
                object value;
                lock (lastAccess)
                {
                    DateTime now = DateTime.UtcNow;
                    foreach (var pair in new List<KeyValuePair<object, DateTime>>(lastAccess))
                    {
                        if ((now - pair.Value).TotalMilliseconds > expireMillis)
                        {
                            lastAccess.Remove(pair.Key);
                            expired.Add(new RemovalNotification(pair.Key, entries.remove(pair.Key)));
                        }
                    }
                    value = entries.get(key);
                    if (value == null)
                    {
                        // A null from the loader is stored and returned rather than rejected,
                        // whereas Guava throws InvalidCacheLoadException for it.
                        value = loader.load(key);
                        entries.put(key, value);
                    }
                    lastAccess[key] = now;
                }
                Notify(expired);
                return value;
            }

            /// <summary>
            /// This returns the backing map itself, so reads and writes through it don't reset an
            /// entry's access time. Guava's asMap view counts them as access.
            /// </summary>
            public java.util.concurrent.ConcurrentMap asMap() => entries;

            // Removes every entry and tells the removal listener of each.
            public void invalidateAll()
            {
                var removed = new List<RemovalNotification>();
                lock (lastAccess)
                {
                    // Only keys read through getUnchecked are in lastAccess, so an entry put
                    // straight into asMap() survives this, whereas Guava discards every entry.
                    foreach (object key in lastAccess.Keys)
                        removed.Add(new RemovalNotification(key, entries.remove(key)));
                    lastAccess.Clear();
                }
                Notify(removed);
            }

            // Tells the removal listener of each removed entry, outside the lock.
            private void Notify(List<RemovalNotification> removed)
            {
                if (listener != null)
                {
                    foreach (var removal in removed)
                        listener.onRemoval(removal);
                }
            }
        }
    }
}
