/*
 * Lookup helpers that return a fallback instead of throwing on a missing key or out-of-range
 * index. The GetValueOrDefault overloads fall back to default, a given value or a provider's
 * result, while Get falls back through GetDefaultValue, which builds a new instance for reference
 * types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public static class DictionaryExtensions
{
    public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
        TValue result = default(TValue);
        dictionary.TryGetValue(key, out result);
        return result;
    }
    public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
    {
        TValue result = default(TValue);
        return dictionary.TryGetValue(key, out result) ? result : defaultValue;
    }
    public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
        Func<TValue> provider)
    {
        TValue result = default(TValue);
        // provider runs only when the key is missing.
        return dictionary.TryGetValue(key, out result) ? result : provider();
    }

    public static T Get<T>(this T[] array, int index)
    {
        // When default(T) is null, a missing element becomes a new T from its parameterless
        // constructor: on a two-item List<List<int>>, Get(5) returns an empty list, while an int
        // array gives 0.
        return (array != null && array.Length > index) ? array[index] : ((object)default(T) == null ? GetDefaultValue<T>() : default(T));
    }
    public static T Get<T>(this List<T> list, int index)
    {
        return (list != null && list.Count > index) ? list[index] : ((object)default(T) == null ? GetDefaultValue<T>() : default(T));
    }
    public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
        return (dictionary != null && dictionary.ContainsKey(key)) ? dictionary[key] : ((object)default(TValue) == null ? GetDefaultValue<TValue>() : default(TValue));
    }
    public static T GetDefaultValue<T>()
    {
        // Types without a public parameterless constructor, such as string, still yield null.
        var ctor = typeof(T).GetConstructor(Type.EmptyTypes);
        return (ctor != null ? (T)ctor.Invoke(null) : default(T));
    }

    public static TValue GetValueOrDefaultValueProvider<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
        Func<TValue> defaultValueProvider)
    {
        TValue value;

        if (!dictionary.TryGetValue(key, out value))
        {
            return defaultValueProvider();
        }

        return value;
    }
}
