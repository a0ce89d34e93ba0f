/*
 * Chainable Dictionary helpers. TryAdd keeps an existing entry and adds only new keys, while
 * AddOrReplace overwrites through the indexer. Both return the same dictionary instance.
 */
using System.Collections.Generic;


namespace MoleMole
{
    public static class DictionaryExtension
    {
        public static Dictionary<TKey, TValue> TryAdd<TKey, TValue>(
            this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            if (!dict.ContainsKey(key))
            {
                dict.Add(key, value);
            }

            return dict;
        }

        public static Dictionary<TKey, TValue> AddOrReplace<TKey, TValue>(
            this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            dict[key] = value;

            return dict;
        }
    }
}
