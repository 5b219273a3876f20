/*
 * Parses the value strings of config tables and the save file: lists ("1*2*3"), maps
 * ("10041:100|10042:5"), vectors, quaternions and colours ("1*2*3" or "1,2,3", brackets allowed),
 * and gives a file path's folder. An empty string is an empty list or map, as the writers
 * (PackList, PackMap) store an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class StringExtension
{
    public static List<string> ParseList(string value, char listSpriter)
    {
        List<string> list = new List<string>();
        if (!string.IsNullOrEmpty(value))
        {
            list.AddRange(value.Split(listSpriter));
        }
        return list;
    }

    /// <summary>
    /// Each entry is split at its first keyValueSpriter; an entry without one, or a repeated key,
    /// throws.
    /// </summary>
    public static Dictionary<string, string> ParseMap(string value, char keyValueSpriter, char mapSpriter)
    {
        Dictionary<string, string> map = new Dictionary<string, string>();
        if (string.IsNullOrEmpty(value))
        {
            return map;
        }
        foreach (string entry in value.Split(mapSpriter))
        {
            int index = entry.IndexOf(keyValueSpriter);
            if (index < 0)
            {
                throw new FormatException("map entry without '" + keyValueSpriter + "': " + entry);
            }
            map.Add(entry.Substring(0, index), entry.Substring(index + 1));
        }
        return map;
    }

    public static bool ParseVector3(string value, out Vector3 result)
    {
        float[] f = ParseFloats(value, 3);
        result = f == null ? Vector3.zero : new Vector3(f[0], f[1], f[2]);
        return f != null;
    }

    public static bool ParseQuaternion(string value, out Quaternion result)
    {
        float[] f = ParseFloats(value, 4);
        result = f == null ? Quaternion.identity : new Quaternion(f[0], f[1], f[2], f[3]);
        return f != null;
    }

    /// <summary>
    /// r, g, b and an optional alpha, which is 1 when left out.
    /// </summary>
    public static bool ParseColor(string value, out Color result)
    {
        float[] f = ParseFloats(value, 3);
        result = f == null ? Color.white : new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
        return f != null;
    }

    private static float[] ParseFloats(string value, int count)
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }
        string[] parts = value.Trim('(', ')', ' ').Split(new char[] { '*', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < count)
        {
            return null;
        }
        float[] f = new float[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f[i]))
            {
                return null;
            }
        }
        return f;
    }

    /// <summary>
    /// The folder of a file path, made absolute, so a bare file name gives the working folder.
    /// </summary>
    public static string GetDirectoryName(string path)
    {
        return Path.GetDirectoryName(Path.GetFullPath(path));
    }
}
