/*
 * Reads a boss logic table (Data/XML/BL_*Data) on first use into BossLogicDataBase rows. Each
 * attribute sets the public field of the same name: numbers and strings as in every table,
 * vectors as "x*y*z", and a list of entries as "a*b*c|a*b*c", where each entry's values fill the
 * entry class's fields in declaration order and a Vector3 field takes three of them. For example
 * logicList="1000*1*0*999999" is one FollowingOnLogic {logicType 1000, logicId 1, probabilityStart
 * 0, probabilityEnd 999999}, and enterActionList="15*0*0*0|0*0*0*1" two EnterActionData
 * {localPos, timeKey}. GetData gives the row of an id, or null for an id the table lacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class BossLogicCfgReader<T> where T : BossLogicDataBase, new()
{
    private readonly string mFileName;
    private Dictionary<int, T> mDataMap;

    public BossLogicCfgReader(string fileName)
    {
        mFileName = fileName;
    }

    public T GetData(int id)
    {
        if (mDataMap == null)
        {
            mDataMap = new Dictionary<int, T>();
            foreach (KeyValuePair<int, Dictionary<string, string>> row in XMLParser.LoadResource(mFileName))
            {
                T data = new T();
                data.id = row.Key;
                foreach (FieldInfo field in typeof(T).GetFields())
                {
                    string value;
                    if (field.Name == "id" || !row.Value.TryGetValue(field.Name, out value))
                    {
                        continue;
                    }
                    try
                    {
                        Type type = field.FieldType;
                        bool entryList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)
                            && type.GetGenericArguments()[0].IsClass && type.GetGenericArguments()[0] != typeof(string);
                        field.SetValue(data, entryList ? ParseEntries(value, type) : GameCommand.GetValue(value, type));
                    }
                    catch (Exception e)
                    {
                        Utils.Log("Config ", mFileName, " id ", row.Key, " ", field.Name, "=\"", value, "\": ", e.Message);
                    }
                }
                mDataMap.Add(row.Key, data);
            }
        }
        T result;
        mDataMap.TryGetValue(id, out result);
        return result;
    }

    private static object ParseEntries(string value, Type listType)
    {
        Type entryType = listType.GetGenericArguments()[0];
        FieldInfo[] fields = entryType.GetFields();
        Array.Sort(fields, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
        IList list = (IList)Activator.CreateInstance(listType);
        foreach (string entry in StringExtension.ParseList(value, '|'))
        {
            List<string> parts = StringExtension.ParseList(entry, '*');
            object item = Activator.CreateInstance(entryType);
            int index = 0;
            foreach (FieldInfo field in fields)
            {
                if (field.FieldType == typeof(Vector3))
                {
                    field.SetValue(item, GameCommand.GetValue(string.Join("*", parts.GetRange(index, 3)), typeof(Vector3)));
                    index += 3;
                }
                else
                {
                    field.SetValue(item, GameCommand.GetValue(parts[index++], field.FieldType));
                }
            }
            list.Add(item);
        }
        return list;
    }
}
