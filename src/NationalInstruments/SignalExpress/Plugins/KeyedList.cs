/*
 * Keeps values in insertion order in a list, while a dictionary keyed by TKey gives lookups; Add
 * and Remove update both. Add ignores a key that is already present and keeps the first value.
 * Remove drops the first list entry equal to that key's value. Assigning List replaces only the
 * list, not the dictionary.
 */
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins
{
  public class KeyedList<TKey, TValue>
  {
    private List<TValue> m_List = new List<TValue>();

    public List<TValue> List
    {
      get
      {
        return m_List;
      }
      set
      {
        m_List = value;
      }
    }

    private Dictionary<TKey, TValue> m_Dictionary = new Dictionary<TKey, TValue>();

    public void Add(TKey key, TValue value)
    {
      if (!m_Dictionary.ContainsKey(key))
      {
        m_Dictionary.Add(key, value);
        m_List.Add(value);
      }
    }

    public void Remove(TKey key)
    {
      TValue value;
      TryGetValue(key, out value);
      m_Dictionary.Remove(key);
      m_List.Remove(value);
    }
    public void Clear()
    {
      m_Dictionary.Clear();
      m_List.Clear();
    }

    public bool TryGetValue(TKey key, out TValue value)
    {
      return m_Dictionary.TryGetValue(key, out value);
    }

    public bool ContainsKey(TKey key)
    {
      return m_Dictionary.ContainsKey(key);
    }
  }
}
