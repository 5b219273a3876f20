/*
 * Caches the road-group table as placement lists keyed by row id. A lazy singleton passes the CSV
 * path to InitData, inherited from IData, and RefreshData empties the cache and runs InitData
 * again. OnInitData splits each row's Content on '|' into entries, each entry on '^' into prefab
 * name, position and rotation, and those two parts on '*' into floats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景道路配置
/// </summary>
public class RoadGroupData : IData
{
    private RoadGroupData()
    {
        InitData(CONFIG_PATH);
    }
    private static RoadGroupData instance;
    private const string CONFIG_PATH = "Data/Config/Level/RoadGroupConfig/RoadGroupConfig.csv";

    public static RoadGroupData Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new RoadGroupData();
            }
            return instance;
        }
    }

    public void RefreshData()
    {
        mDictContent.Clear();
        InitData(CONFIG_PATH);
    }

    /// <summary>
    /// 返回Content字段值
    /// </summary>
    public string GetContent(int Id)
    {
        return GetProperty("Content", Id);
    }

    private Dictionary<int, List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>>();
    /// <summary>
    /// Example: Content "12^0*1*2^0*0*0*1" gives one entry with id 12, pos (0,1,2) and rotate
    /// (0,0,0,1). The prefab name must be an integer because it is parsed as the id. A malformed
    /// number or a missing part throws.
    /// </summary>
    protected override void OnInitData()
    {
        base.OnInitData();
        int Id = 0;
        for (int index = 0; index < IDList.Count; index++)
        {
            Id = IDList[index];

            string content = GetContent(Id);
            if(string.IsNullOrEmpty(content))
            {
                Logger.Error("string null ID-" + Id);
            }
            else
            {
                List<ItemContentStru> list = new List<ItemContentStru>();

                string[] entries = content.Split('|');
                for (int i = 0; i < entries.Length; i++)
                {
                    string[] item = entries[i].Split('^');

                    ItemContentStru contentItem = new ItemContentStru();
                    contentItem.prefabName = item[0];
                    contentItem.id = int.Parse(contentItem.prefabName);
                    string[] pos = item[1].Split('*');
                    contentItem.pos = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]));

                    string[] rotate = item[2].Split('*');
                    contentItem.rotate = new Quaternion(float.Parse(rotate[0]), float.Parse(rotate[1]), float.Parse(rotate[2]), float.Parse(rotate[3]));

                    list.Add(contentItem);

                    // The list is registered with its first entry and later entries reach it
                    // through the same reference. A row with empty Content gets no key, so
                    // GetContentList returns null for it. If an Id repeats, its first list is
                    // kept.
                    if (!mDictContent.ContainsKey(Id))
                    {
                        mDictContent.Add(Id, list);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 返回Content字段值
    /// </summary>
    public List<ItemContentStru> GetContentList(int Id)
    {
        if(mDictContent.ContainsKey(Id))
        {
            return mDictContent[Id];
        }
        else
        {
            return null;
        }
    }

}
