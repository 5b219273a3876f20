/*
 * Maps between XML and objects by reflection. LoadXML reads a file through FileUtils and passes
 * the text to LoadXMLText. LoadXMLText lets XMLParser split the text into integer-keyed records
 * and copies matching fields into new T objects by property name. The save methods turn each
 * public property of every list item into text and write the tree through XMLParser.SaveText.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using System.Reflection;
using System;

public class XMLUtil
{
    //从XML文件读取数据成一个Dictionary结构的方法
    public static Dictionary<int, T> LoadXML<T>(string path, bool isLocal = false)
    {
        string text = FileUtils.LoadFile(path);
        return LoadXMLText<T>(text, isLocal);
    }

    /// <summary>
    /// Each property becomes an attribute on an element named attrName, so Level=3 gives Level="3";
    /// a null plain value gives an empty string.
    /// </summary>
    public static void SavePublicXMLList<T>(string path, List<T> data, string attrName = "item")
    {
        string text;
        Type type;
        SecurityElement root = new SecurityElement("root");
        PropertyInfo[] propertyInfos = typeof(T).GetProperties();
        foreach (var t in data)
        {
            SecurityElement se = new SecurityElement(attrName);
            foreach (var pro in propertyInfos)
            {
                type = pro.PropertyType;
                object r = pro.GetGetMethod().Invoke(t, null);
                // Dictionaries are packed by PackMap with ':' and '|', and Lists by PackList with
                // '*', using the property's own type arguments; other values use ToString.
                if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Dictionary<,>))
                {
                    if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(List<>))
                    {
                        text = r == null ? String.Empty : r.ToString();
                    }
                    else
                    {
                        text = typeof(IEnumerableExtension).GetMethod("PackList").MakeGenericMethod(type.GetGenericArguments()).Invoke(null, new object[] { r, '*' }).ToString();
                    }
                }
                else
                {
					text = typeof(IEnumerableExtension).GetMethod("PackMap").MakeGenericMethod(type.GetGenericArguments()).Invoke(null, new object[] { r, ':', '|' }).ToString();
                }
                se.AddAttribute(pro.Name, text);
            }
            root.AddChild(se);
        }
        XMLParser.SaveText(path, root.ToString());
    }

	/// <summary>
	/// Like SavePublicXMLList, but each property is written as a child element named after it.
	/// </summary>
	public static void SaveXMLList<T>(string path, List<T> data, string attrName = "record")
	{
		string text;
		Type type;
		SecurityElement root = new SecurityElement("root");
		PropertyInfo[] propertyInfos = typeof(T).GetProperties();
		foreach (var t in data)
		{
			SecurityElement se = new SecurityElement(attrName);
			foreach (var pro in propertyInfos)
			{
				type = pro.PropertyType;
				object r = pro.GetGetMethod().Invoke(t, null);
				if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Dictionary<,>))
				{
                    if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(List<>))
					{
						text = r == null ? String.Empty : r.ToString();
					}
					else
					{
						text = typeof(IEnumerableExtension).GetMethod("PackList").MakeGenericMethod(type.GetGenericArguments()).Invoke(null, new object[] { r, '*' }).ToString();
					}
				}
				else
				{
					text = typeof(IEnumerableExtension).GetMethod("PackMap").MakeGenericMethod(type.GetGenericArguments()).Invoke(null, new object[] { r, ':', '|' }).ToString();
				}
				se.AddChild(new SecurityElement(pro.Name, text));
			}
			root.AddChild(se);
		}
		XMLParser.SaveText(path, root.ToString());
	}

    //从string读取数据成一个Dictionary结构
    private static Dictionary<int, T> LoadXMLText<T>(String text, bool isLocal = false)
    {
        Dictionary<int, T> xmlInfo = new Dictionary<int, T>();
        try
        {
            if (!string.IsNullOrEmpty(text))
            {
                Type type = typeof(T);
                SecurityElement se = XMLParser.LoadXML(text);
                Dictionary<int, Dictionary<string, string>> infoMap = XMLParser.LoadIntMap(se, text, isLocal);
                // Only properties declared on T itself, public or not, are filled.
                PropertyInfo[] infos = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (KeyValuePair<int, Dictionary<string, string>> pair in infoMap)
                {
                    // T needs a public parameterless constructor; without one this invoke throws
                    // and the load stops.
                    object t = type.GetConstructor(Type.EmptyTypes).Invoke(null);
                    int key = 0;
                    for (int i = 0; i < infos.Length; i++)
                    {
                        PropertyInfo info = infos[i];
                        // A property named id takes the record key, which also keys the result;
                        // with no such property every entry is keyed 0, so the second Add throws.
                        if (info.Name == "id")
                        {
                            info.SetValue(t, pair.Key, null);
                            key = pair.Key;
                            continue;
                        }
                        try
                        {
                            if (pair.Value.ContainsKey(info.Name))
                            {
                                // A failed conversion is logged and leaves only this property at
                                // its default.
                                info.SetValue(t, GameCommand.GetValue(pair.Value[info.Name], info.PropertyType), null);
                            }
                        }
                        catch (Exception error)
                        {
							Utils.Log("LoadXML error: ",pair.Value[info.Name],
							          " ",info.PropertyType);
                        }
                    }
                    xmlInfo.Add(key, (T)t);
                }
            }
            else
            {
                return xmlInfo;
            }
        }
        catch (Exception error)
        {
            Utils.Log("LoadXML error: ", error.Message);
        }
        return xmlInfo;
    }
}
