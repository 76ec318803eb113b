/*
 * Provides dictionary lookups that return a default or null instead of throwing on a missing key.
 */
using System.Collections.Generic;

namespace VelteVik.Data.Extensions
{
    public static class DictExtensions
    {
        public static TV GetValue<TK,TV>(this IDictionary<TK,TV> dict, TK key, TV defaultValue = default(TV))
        {
            TV ret;
            if (!dict.TryGetValue(key, out ret))
                return defaultValue;
            return ret;
        }

        /// <summary>
        /// Parses the value's ToString text. A missing key, a null value, or text such as "12.5"
        /// gives null.
        /// </summary>
        public static int? GetAsInt<K, T>(this IDictionary<K, T> data, K key)
        {
            if (data.ContainsKey(key) && data[key] != null)
            {
                int val;
                if (int.TryParse(data[key].ToString(), out val))
                    return val;
            }
            return null;
        }

        /// <summary>
        /// Missing keys and null values both give null.
        /// </summary>
        public static string GetAsString<K, T>(this IDictionary<K, T> data, K key)
        {
            if (data.ContainsKey(key) && data[key] != null)
            {
                return data[key].ToString();
            }
            return null;
        }
    }
}
