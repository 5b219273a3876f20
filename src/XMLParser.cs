/*
 * Reads the game's XML tables and save file into SecurityElement trees and flat rows, and writes
 * XML text to disk. A table row is an element under the root whose values are its attributes
 * (<item id="1" name="..."/>); a local file (the save) holds them as child elements instead
 * (<record><id>0</id>...</record>). Every row is keyed by its int id, in file order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Xml.Linq;
using UnityEngine;

public static class XMLParser
{
    /// <summary>
    /// Parses XML text into a SecurityElement tree; comments and the declaration are skipped.
    /// Malformed text throws.
    /// </summary>
    public static SecurityElement LoadXML(string text)
    {
        return ToElement(XDocument.Parse(text).Root);
    }

    private static SecurityElement ToElement(XElement xe)
    {
        SecurityElement se = xe.HasElements || xe.IsEmpty
            ? new SecurityElement(xe.Name.LocalName)
            : new SecurityElement(xe.Name.LocalName, SecurityElement.Escape(xe.Value));
        foreach (XAttribute attr in xe.Attributes())
        {
            se.AddAttribute(attr.Name.LocalName, SecurityElement.Escape(attr.Value));
        }
        foreach (XElement child in xe.Elements())
        {
            se.AddChild(ToElement(child));
        }
        return se;
    }

    /// <summary>
    /// One entry per row of the root, keyed by the row's id: attributes, or child elements when
    /// isLocal. A row without an int id is skipped; a repeated id replaces the earlier row.
    /// </summary>
    public static Dictionary<int, Dictionary<string, string>> LoadIntMap(SecurityElement se, string text, bool isLocal)
    {
        Dictionary<int, Dictionary<string, string>> map = new Dictionary<int, Dictionary<string, string>>();
        if (se == null || se.Children == null)
        {
            return map;
        }
        foreach (SecurityElement row in se.Children)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (isLocal)
            {
                if (row.Children != null)
                {
                    foreach (SecurityElement item in row.Children)
                    {
                        values[item.Tag] = item.Text ?? string.Empty;
                    }
                }
            }
            else if (row.Attributes != null)
            {
                foreach (DictionaryEntry attr in row.Attributes)
                {
                    values[(string)attr.Key] = row.Attribute((string)attr.Key);
                }
            }
            int id;
            if (!values.ContainsKey("id") || !int.TryParse(values["id"], out id))
            {
                Utils.Log("XML row without id: ", row.Tag);
                continue;
            }
            if (map.ContainsKey(id))
            {
                Utils.Log("XML row id repeated: ", id);
            }
            map[id] = values;
        }
        return map;
    }

    /// <summary>
    /// The rows of the table at a Resources path (such as "Data/XML/PassData"); a missing or empty
    /// table gives no rows.
    /// </summary>
    public static Dictionary<int, Dictionary<string, string>> LoadResource(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null || string.IsNullOrEmpty(asset.text))
        {
            Utils.Log("Config table missing: ", path);
            return new Dictionary<int, Dictionary<string, string>>();
        }
        return LoadIntMap(LoadXML(asset.text), asset.text, false);
    }

    public static void SaveText(string path, string text)
    {
        FileUtils.SaveText(path, text);
    }
}
