/*
 * Maps each key to a set of values, so a value appears at most once per key. Add creates a key's
 * set on first use and Remove drops the key once its set is empty, so stored keys never hold empty
 * sets.
 */
using System;
using System.Collections.Generic;

namespace UccAPI
{
    public class MultiValueDictionary<TKey, TValue>
        : Dictionary<TKey, HashSet<TValue>>
    {
        public MultiValueDictionary()
        {
        }

        public void Add(TKey key, TValue value)
        {
            HashSet<TValue> values = null;

            if (!TryGetValue(key, out values))
            {
                values = new HashSet<TValue>();
                // Resolves to the base dictionary's Add, since a set is not a TValue; it stores
                // the new set that the next line fills.
                Add(key, values);
            }

            values.Add(value);
        }

        public bool ContainsValue(TKey key, TValue value)
        {
            var containsValue = false;

            HashSet<TValue> values = null;

            if (TryGetValue(key, out values))
            {
                containsValue = values.Contains(value);
            }

            return containsValue;
        }

        public void Remove(TKey key, TValue value)
        {
            HashSet<TValue> values = null;

            if (TryGetValue(key, out values))
            {
                values.Remove(value);

                if (values.Count <= 0)
                {
                    // Calls the base single-key Remove.
                    Remove(key);
                }
            }
        }

        /// <summary>
        /// Null input is a no-op; each value goes through Add, so duplicates per key are dropped.
        /// </summary>
        public void Merge(MultiValueDictionary<TKey, TValue> toMergeWith)
        {
            if (toMergeWith == null)
            {
                return;
            }

            foreach (var pair in toMergeWith)
            {
                foreach (var value in pair.Value)
                {
                    Add(pair.Key, value);
                }
            }
        }

        /// <summary>
        /// Returns the stored set itself, so changes to it alter the dictionary; a missing key
        /// gives a new empty set when returnEmptySet is true, else null.
        /// </summary>
        public HashSet<TValue> GetValues(TKey key, bool returnEmptySet)
        {
            HashSet<TValue> values = null;

            if (!TryGetValue(key, out values) && returnEmptySet)
            {
                values = new HashSet<TValue>();
            }

            return values;
        }
    }
}
