/*
 * Wraps a Dictionary so that reading a missing key yields default(TValue) instead of throwing:
 * null for reference types, zero for numbers. Writes add or overwrite, and Keys exposes the
 * wrapped dictionary's keys.
 */
using System.Collections.Generic;

namespace VelteVik.Common
{
    /// <summary>
    /// A dictionary whose indexer gives the default value (null) for a key it does not hold.
    /// </summary>
    public interface INullValueDictionary<TKey, TValue>
    {
        TValue this[TKey key] { get; set; }

        ICollection<TKey> Keys { get; }
    }

    public class NullValueDictionary<TKey, TValue> : INullValueDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

        public static INullValueDictionary<TKey, TValue> Create()
        {
            return new NullValueDictionary<TKey, TValue>();
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                // A null key still throws, because the wrapped Dictionary rejects it.
                return _dictionary.TryGetValue(key, out value) ? value : default(TValue);
            }
            set
            {
                _dictionary[key] = value;
            }
        }

        public ICollection<TKey> Keys => _dictionary.Keys;
    }
}
