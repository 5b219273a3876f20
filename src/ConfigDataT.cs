/*
 * Base of the config table rows. dataMap holds every row of the table named by the row class's
 * static fileName (a Resources path such as "Data/XML/PassData"), loaded on first use and keyed
 * by the id in the file, in file order. Values go to the public properties of the same name
 * through GameCommand.GetValue; an int property named id takes the key, so tables whose class
 * has no id still load. A value that does not convert is logged and the property keeps its
 * default. The first table loaded (before the save is read) puts the game in the invariant
 * culture, in which it reads and writes its tables and its save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

public class ConfigDataT<T> where T : ConfigDataT<T>, new()
{
    private static Dictionary<int, T> mDataMap;

    public static Dictionary<int, T> dataMap
    {
        get
        {
            if (mDataMap == null)
            {
                mDataMap = Load();
            }
            return mDataMap;
        }
    }

    private static Dictionary<int, T> Load()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Dictionary<int, T> map = new Dictionary<int, T>();
        FieldInfo file = typeof(T).GetField("fileName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        string fileName = (string)file.GetValue(null);
        PropertyInfo[] infos = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        foreach (KeyValuePair<int, Dictionary<string, string>> row in XMLParser.LoadResource(fileName))
        {
            T t = new T();
            foreach (PropertyInfo info in infos)
            {
                string value;
                if (!info.CanWrite)
                {
                    continue;
                }
                if (info.Name == "id" && info.PropertyType == typeof(int))
                {
                    info.SetValue(t, row.Key, null);
                }
                else if (row.Value.TryGetValue(info.Name, out value))
                {
                    try
                    {
                        info.SetValue(t, GameCommand.GetValue(value, info.PropertyType), null);
                    }
                    catch (Exception e)
                    {
                        Utils.Log("Config ", fileName, " id ", row.Key, " ", info.Name, "=\"", value, "\": ", e.Message);
                    }
                }
            }
            map.Add(row.Key, t);
        }
        return map;
    }
}
