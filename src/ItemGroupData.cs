/*
 * Singleton over the item group table. The first Instance access loads the CSV through IData,
 * whose OnInitData hook turns each row's Content cell into a list of ItemContentStru placements
 * kept in mDictContent. GetContentList returns that parsed list by id, while GetContent returns
 * the raw text.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ItemGroupData : IData
{
    private const string CONFIG_PATH = "Data/Config/Level/ItemGroupConfig/ItemGroupConfig.csv";

    private static ItemGroupData instance;

    private ItemGroupData()
    {
        this.InitData(CONFIG_PATH);
    }

    public static ItemGroupData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ItemGroupData();
            }
            return instance;
        }
    }

    /// <summary>
    /// 重读数据
    /// </summary>
    public void RefreshData()
    {
       mDictContent.Clear();
       this.InitData(CONFIG_PATH);
    }

    /// <summary>
    /// 内容（一串数据）
    /// </summary>
    /// <param name="Id"></param>
    /// <returns></returns>
    public string GetContent(int Id)
    {
        return GetProperty("Content", Id);
    }

    private Dictionary<int, List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>>();

    //解析一条数据
    protected override void OnInitData()
    {
        base.OnInitData();
        int tmpID = 0;
        for (int i = 0; i < this.IDList.Count; i++)
        {
            tmpID = this.IDList[i];
            string strContent = GetContent(tmpID);
            if (string.IsNullOrEmpty(strContent))
            {
                // Rows with an empty Content cell are logged and left out, so GetContentList
                // returns null for them.
                Logger.Error("string null ID-" + tmpID);
            }
            else
            {
                List<ItemContentStru> listContent = new List<ItemContentStru>();
                // Entries are split on '|', fields on '^' and numbers on '*'; for example
                // "101^0*0*5^0*0*0*1" gives prefab "101", id 101, position (0,0,5) and rotation
                // (0,0,0,1), with default scale and no extra info.
                string[] strList = strContent.Split('|');
                for (int j = 0; j < strList.Length; j++)
                {
                    string[] strData = strList[j].Split('^');
                    ItemContentStru content = new ItemContentStru();
                    content.prefabName = strData[0];
                    // The prefab name must be a whole number; otherwise int.Parse throws, nothing
                    // here catches it, and the exception leaves InitData.
                    content.id = int.Parse(content.prefabName);

                    string[] posStrList = strData[1].Split('*');
                    content.pos = new Vector3(float.Parse(posStrList[0]), float.Parse(posStrList[1]), float.Parse(posStrList[2]));

                    string[] rotStrList = strData[2].Split('*');
                    // The four numbers are raw quaternion components x, y, z, w, not Euler angles.
                    content.rotate = new Quaternion(float.Parse(rotStrList[0]), float.Parse(rotStrList[1]), float.Parse(rotStrList[2]), float.Parse(rotStrList[3]));

                    // Scale and extra info are optional trailing fields; without them, scale is
                    // (1,1,1) and otherInfo is empty.
                    if (strData.Length >= 4)
                    {
                        // 添加物体缩放的填写选项
                        string[] sclStrList = strData[3].Split('*');
                        content.scale = new Vector3(float.Parse(sclStrList[0]), float.Parse(sclStrList[1]), float.Parse(sclStrList[2]));
                    }
                    else
                    {
                        content.scale = new Vector3(1, 1, 1);
                    }

                    if (strData.Length >= 5)
                    {
                        content.otherInfo = strData[4];
                    }
                    else
                    {
                        content.otherInfo = string.Empty;
                    }

                    listContent.Add(content);
                }
                // Only the first list stored for an id is kept.
                if (!mDictContent.ContainsKey(tmpID))
                {
                    mDictContent.Add(tmpID, listContent);
                }
            }
        }
    }

    public List<ItemContentStru> GetContentList(int Id)
    {
        if (mDictContent.ContainsKey(Id))
        {
            return mDictContent[Id];
        }
        return null;
    }
}
