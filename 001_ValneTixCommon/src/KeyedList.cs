/*
 * A dictionary holds each key's value list while a parallel list records key order; Add and Clear
 * update both together.
 */
using System.Collections.Generic;

namespace ValneTix.Common
{
    /// <summary>
    /// Holds a list of values for each key; keys keep the order in which they were first added.
    /// </summary>
    public class KeyedList<K, V>
    {
        public void Add(K key, V value)
        {
            List<V> list;
            if (!m_items.TryGetValue(key, out list))
            {
                list = new List<V>();
                m_items.Add(key, list);
                // Only a new key is appended, so Keys lists each key once.
                m_keys.Add(key);
            }
            list.Add(value);
        }

        public IEnumerable<K> Keys
        {
            get { return m_keys; }
        }

        public int GetItemCount(K key)
        {
            List<V> list;
            return m_items.TryGetValue(key, out list) ? list.Count : 0;
        }

        public V this[K key, int index]
        {
            // Unlike GetItemCount and GetItemList, this throws for an unknown key or out-of-range
            // index.
            get { return m_items[key][index]; }
        }

        public IEnumerable<V> GetItemList(K key)
        {
            List<V> list;
            // An unknown key returns a new empty list that is not stored in the dictionary.
            return m_items.TryGetValue(key, out list) ? list : new List<V>();
        }

        public void Clear()
        {
            m_items.Clear();
            m_keys.Clear();
        }

        private readonly Dictionary<K, List<V>> m_items = new Dictionary<K, List<V>>();
        private readonly List<K> m_keys = new List<K>();
    }
}
