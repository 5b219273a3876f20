/*
 * Joins lists and key-value sequences into delimited strings, and supplies its own Count for any
 * sequence, which PackMap uses to return an empty string for empty input.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class IEnumerableExtension
{
    public static string PackList<T>(this List<T> list, char listSpriter = ',')
    {
        if (list.Count != 0)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in list)
            {
                sb.AppendFormat("{0}{1}", item, listSpriter);
            }

            // Every item was followed by a separator, so the final one is cut: [1,2,3] becomes
            // "1,2,3".
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        return string.Empty;
    }

    public static string PackMap<T, U>(this IEnumerable<KeyValuePair<T, U>> map, char keyValueSpriter = ',', char mapSpriter = '|')
    {
        if (map.Count() != 0)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in map)
            {
                sb.AppendFormat("{0}{1}{2}{3}", item.Key, keyValueSpriter, item.Value, mapSpriter);
            }

            // Same trailing cut: {a:1, b:2} becomes "a,1|b,2".
            return sb.ToString().Remove(sb.Length - 1, 1);
        }

        return string.Empty;
    }

    public static int Count<TSource>(this IEnumerable<TSource> source) 
    {
        if (source == null) throw new Exception("source");
        ICollection<TSource> collection = source as ICollection<TSource>;
        // Collections report their size directly; other sequences are walked once, so PackMap
        // enumerates them twice.
        if (collection != null) return collection.Count;
        int count = 0;
        using (IEnumerator<TSource> enumerator = source.GetEnumerator())
        {
            while (enumerator.MoveNext()) 
            {
                count++;
            }
        }
        

        return count;
    }
}
