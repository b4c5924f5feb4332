using System.Collections.Generic;

/// <summary>
/// A dictionary with a list of values per key.
/// </summary>
public class MultiDictionary<K, V>
{
    public Dictionary<K, List<V>> dic = new Dictionary<K, List<V>>();

    public List<V> this[K key]
    {
        get { return dic[key]; }
    }

    public void Add(K key, V value)
    {
        List<V> list;
        if (dic.TryGetValue(key, out list) == false)
        {
            list = new List<V>();
            dic.Add(key, list);
        }
        list.Add(value);
    }

    public void Clear()
    {
        dic.Clear();
    }
}
