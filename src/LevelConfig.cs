/*
 * Singleton over the level table, loaded through IData on first Instance access or on RefreshData.
 * Each getter reads one column of a level row by id, and GetSectionIDList splits the Content cell
 * into its '|' separated parts.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class LevelConfig : IData
{
    private const string CONFIG_PATH = "Data/Config/Level/LevelConfig/LevelConfig.csv";

    private static LevelConfig instance;

    private LevelConfig()
    {
        this.InitData(CONFIG_PATH);
    }

    public static LevelConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LevelConfig();
            }
            return instance;
        }
    }

    /// <summary>
    /// 重读数据
    /// </summary>
    public void RefreshData()
    {
        // Re-reads the file through InitData, which rebuilds the cell table and IDList from
        // scratch.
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

    public List<string> GetSectionIDList(int levelID)
    {
        // For example, Content "3|7|12" gives ["3","7","12"]; a missing id gives an empty string,
        // so the list holds one empty entry.
        string[] tempContentStrList = GetContent(levelID).Split('|');
        List<string> tempRetList = new List<string>();
        for (int i = 0; i < tempContentStrList.Length; i++)
        {
            tempRetList.Add(tempContentStrList[i]);
        }
        return tempRetList;
    }

    /// <summary>
    /// 类型
    /// </summary>
    /// <param name="Id"></param>
    /// <returns></returns>
    public string GetTypeData(int Id)
    {
        return GetProperty("Type", Id);
    }

    public string GetNote(int id)
    {
        return this.GetProperty("Note", id);
    }

    /// <summary>
    /// 背景
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetBackground(int id)
    {
        return this.GetProperty("Background", id);
    }
}
