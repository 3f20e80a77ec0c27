/*
 * A dictionary that maps each key to a list of values, creating a key's list on its first insert.
 */
using System.Collections.Generic;

namespace mxwDotNetCS.Project_Analyzer
{
    public class DictionaryList<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        public void AddItem(TKey key, TValue value)
        {
            if (!ContainsKey(key))
            {
                Add(key, new List<TValue>());
            }
            this[key].Add(value);
        }

        public List<TValue> GetList(TKey key)
        {
            if (ContainsKey(key))
            {
                return this[key];
            }
            // A missing key gets a fresh empty list that is not stored, so adding to it has no
            // effect.
            return new List<TValue>();
        }
    }
}
