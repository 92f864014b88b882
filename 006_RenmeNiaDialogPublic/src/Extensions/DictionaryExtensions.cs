using System.Collections.Generic;

namespace RenmeNia.Util.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Adds the entries; a key already present throws, as Add does.
        /// </summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> entries)
        {
            foreach (KeyValuePair<TKey, TValue> entry in entries)
            {
                dictionary.Add(entry.Key, entry.Value);
            }
        }
    }
}
