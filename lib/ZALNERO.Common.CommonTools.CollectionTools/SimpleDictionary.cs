using System;
using System.Collections.Generic;

namespace ZALNERO.Common.CommonTools.CollectionTools
{
    /// <summary>
    /// A dictionary built from values and a key selector. Reading a missing key gives a value made by
    /// DefaultValueCreator (default(TValue) without one), which is also stored when AddIfMissing is set.
    /// </summary>
    public class SimpleDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IDictionary<TKey, TValue>
    {
        public SimpleDictionary()
        {
        }

        /// <summary>
        /// Holds each value under the key the selector gives it.
        /// </summary>
        public SimpleDictionary(IEnumerable<TValue> values, Func<TValue, TKey> keySelector)
        {
            foreach (TValue value in values)
            {
                Add(keySelector(value), value);
            }
        }

        /// <summary>
        /// Whether a value made for a missing key is stored.
        /// </summary>
        public bool AddIfMissing { get; set; } = true;

        /// <summary>
        /// Makes the value for a missing key.
        /// </summary>
        public Func<TValue> DefaultValueCreator { get; set; }

        public new TValue this[TKey key]
        {
            get
            {
                if (TryGetValue(key, out TValue value))
                {
                    return value;
                }

                value = DefaultValueCreator != null ? DefaultValueCreator() : default(TValue);
                if (AddIfMissing)
                {
                    base[key] = value;
                }

                return value;
            }

            set
            {
                base[key] = value;
            }
        }

        TValue IDictionary<TKey, TValue>.this[TKey key]
        {
            get { return this[key]; }
            set { this[key] = value; }
        }
    }
}
