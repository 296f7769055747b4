// Stand-in for NewLife's DictionaryCache (gone from NewLife.Core 12): a dictionary whose entries
// expire Expire seconds after they are added; expired entries are swept every Period seconds.
using System;
using System.Collections.Concurrent;

namespace NewLife.Collections
{
    public class DictionaryCache<TKey, TValue>
    {
        private readonly ConcurrentDictionary<TKey, Entry> _items = new ConcurrentDictionary<TKey, Entry>();
        private DateTime _nextSweep = DateTime.MinValue;

        /// <summary>
        /// Seconds between sweeps of expired entries.
        /// </summary>
        public int Period { get; set; }

        /// <summary>
        /// Seconds an entry lives after it is added; 0 keeps it for good.
        /// </summary>
        public int Expire { get; set; }

        /// <summary>
        /// True when the key is held and has not expired.
        /// </summary>
        public bool ContainsKey(TKey key)
        {
            Sweep();
            return _items.TryGetValue(key, out var entry) && !entry.IsExpired;
        }

        /// <summary>
        /// Adds the value when the key is not held (or has expired) and returns true. Otherwise
        /// returns false, replacing the value when <paramref name="updateIfExists"/> is set.
        /// <paramref name="resultingValue"/> is the value held for the key afterwards.
        /// </summary>
        public bool TryAdd(TKey key, TValue value, bool updateIfExists, out TValue resultingValue)
        {
            Sweep();
            var added = false;
            var entry = _items.AddOrUpdate(key,
                k => { added = true; return new Entry(value, Expire); },
                (k, old) =>
                {
                    added = old.IsExpired;
                    return added || updateIfExists ? new Entry(value, Expire) : old;
                });
            resultingValue = entry.Value;
            return added;
        }

        private void Sweep()
        {
            var now = DateTime.Now;
            if (now < _nextSweep) return;
            _nextSweep = now.AddSeconds(Period);

            foreach (var item in _items)
            {
                if (item.Value.IsExpired) _items.TryRemove(item.Key, out _);
            }
        }

        private class Entry
        {
            public Entry(TValue value, int expire)
            {
                Value = value;
                ExpiredTime = expire > 0 ? DateTime.Now.AddSeconds(expire) : DateTime.MaxValue;
            }

            public TValue Value { get; }

            public DateTime ExpiredTime { get; }

            public bool IsExpired => DateTime.Now >= ExpiredTime;
        }
    }
}
