using System.Collections;
using System.Collections.Generic;

namespace ValneTix.Common
{
    /// <summary>
    /// Public class to hold a Dictionary sorted by non-Key value
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TVal"></typeparam>
    public class ValueSortedDictionary<TKey, TVal> : IEnumerable<TKey>
        where TVal : System.IComparable
    {
        /// <summary>
        /// Table of keys and values
        /// </summary>
        private Dictionary<TKey, TVal> m_dict = new Dictionary<TKey, TVal>();

        /// <summary>
        /// Keys, in order by value
        /// </summary>
        private List<TKey> m_list = new List<TKey>();

        /// <summary>
        /// Order of sort
        /// </summary>
        private bool m_bAscending = true;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ValueSortedDictionary()
        {
        }


        /// <summary>
        /// Constructor from existing data.
        /// </summary>
        /// <param name="dict"></param>
        public ValueSortedDictionary(Dictionary<TKey, TVal> dict, bool bAsending = true)
        {
            // The incoming dictionary is copied, so later changes to the caller's dictionary are
            // not seen here and the key order is built once from the copy.
            m_dict = new Dictionary<TKey, TVal>(dict);
            m_bAscending = bAsending;
            SortByValue();
        }

        /// <summary>
        /// Add a key/value pair to the dictionary
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public void Add(TKey key, TVal val)
        {
            // Indexer assignment instead of Add, so a duplicate key overwrites its value rather
            // than throwing, and the order is rebuilt after every change.
            m_dict[key] = val;
            SortByValue();
        }

        /// <summary>
        /// Remove an item with the specified key
        /// </summary>
        /// <param name="key"></param>
        public void Remove(TKey key)
        {
            // Removing an absent key is a no-op and skips the re-sort.
            if (m_dict.ContainsKey(key))
            {
                m_dict.Remove(key);
                SortByValue();
            }
        }

        /// <summary>
        /// Empty us out.
        /// </summary>
        public void Clear()
        {
            // Both tables are cleared together so the ordered key list never names a key missing
            // from the dictionary.
            m_dict.Clear();
            m_list.Clear();
        }

        /// <summary>
        /// True if we have an entry under the specified key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(TKey key)
        {
            return m_dict.ContainsKey(key);
        }

        /// <summary>
        /// Indexer by key.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public TVal this[TKey key]
        {
            get { return m_dict[key]; }
            // Replacing a value can move its key, so the whole order is rebuilt on each set.
            set { m_dict[key] = value; SortByValue(); }
        }

        /// <summary>
        /// Return Value by its position in the sort order
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TVal GetByIndex(int index)
        {
            // Index is a position in value order, from 0 to Count - 1; anything outside throws
            // from the list.
            return m_dict[m_list[index]];
        }

        /// <summary>
        /// Number of us
        /// </summary>
        public int Count
        {
            get { return m_dict.Count; }
        }

        /// <summary>
        /// If true, we're ascending. If false we're descending.
        /// </summary>
        public bool Ascending
        {
            set
            {
                // Changing direction re-sorts at once, so Keys and GetByIndex reflect the new
                // order on the next call.
                m_bAscending = value;
                SortByValue();
            }
        }

        /// <summary>
        /// Get the keys in their value order.
        /// </summary>
        public IEnumerable<TKey> Keys
        {
            // Read-only wrapper over the live list: callers cannot reorder keys, but a later Add
            // or Remove changes what they see.
            get { return m_list.AsReadOnly(); }
        }

        /// <summary>
        /// Do the actual sorting
        /// </summary>
        private void SortByValue()
        {
            // Rebuilds the key order from scratch at a cost of O(n log n) per change. List.Sort is
            // not stable, so keys with equal values may come out in any order.
            List<KeyValuePair<TKey, TVal>> list = new List<KeyValuePair<TKey, TVal>>();
            foreach (KeyValuePair<TKey, TVal> pair in m_dict)
            {
                list.Add(pair);
            }
            if (m_bAscending)
            {
                list.Sort(delegate(KeyValuePair<TKey, TVal> first, KeyValuePair<TKey, TVal> second)
                {
                    return first.Value.CompareTo(second.Value);
                }
                );
            }
            else
            {
                list.Sort(delegate(KeyValuePair<TKey, TVal> first, KeyValuePair<TKey, TVal> second)
                {
                    // Arguments swapped to give descending order without a second reversal pass.
                    return second.Value.CompareTo(first.Value);
                }
                );
            }
            // The list is cleared before refilling, so it always holds each dictionary key exactly
            // once.
            m_list.Clear();
            foreach (KeyValuePair<TKey, TVal> pair in list)
            {
                m_list.Add(pair.Key);
            }
        }

        public IEnumerator<TKey> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
