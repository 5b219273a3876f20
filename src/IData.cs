/*
 * Reads a comma-separated text table from Resources into a flat lookup keyed by column title and
 * row id. InitData splits the text into rows and cells and stores every cell under "<title>_<id>".
 * It records each row id once in IDList, then calls OnInitData so a subclass can parse the stored
 * cells. GetProperty reads a cell back and returns an empty string when the key is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#region IData

/// <summary>
/// 数据
/// Data
/// </summary>
public class IData
{
    protected Hashtable DataTable;
    protected List<int> IDList;
    private int DataRow;

    public IData()
    {

    }

    /// <summary>
    /// IData ID列表
    /// </summary>
    public List<int> pIDList
    {
        get { return IDList; }
    }

    /// <summary>
    /// 初始化数据
    /// Init Data
    /// </summary>
    /// <param name="fileName">
    /// 数据文本*.csv
    /// </param>
    protected void InitData(string fileName)
    {
        DataTable = new Hashtable();//从此处调用创建（每次实例数据都重设）
        IDList = new List<int>();
        TextAsset localDataAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        // Rows are split on '\r' only, so in a file with CRLF endings every later row starts with
        // "\n", which the Trim on the id removes.
        string[] strLine = localDataAsset.text.Split('\r');

        string[][] strWord = new string[strLine.Length][];
        for (int i = 0; i < strLine.Length; i++)
        {
            strWord[i] = strLine[i].Split(',');
        }

        int rowNum = strWord.Length;
        int colNum = strWord[0].Length;
        int rowTitle = 0;
        DataRow = rowNum - 1;
        for (int r = 1; r < rowNum; r++)
        {
            // A line holding only "\n" is a blank row, such as the piece after the final CRLF; it
            // is skipped and left out of DataRow.
            if (strWord[r][0] == "\n" || strWord[r][0] == string.Empty) // 没有编辑到的行
            {
                DataRow--;
                continue;
            }
            string id = strWord[r][0].Trim();//每行最开头的数据（必填数据）
            // A repeated "Id" row becomes the title row for the rows below it; it is still stored,
            // and since "Id" is not a number it adds 0 to IDList.
            if (id == "Id") //重复的标题
            {
                DataRow--;
                rowTitle = r;
            }
            try
            {                
                for (int c = 1; c < colNum; c++)
                {
                    // Add throws on a row shorter than the title row or on a key already present;
                    // the empty catch then drops the rest of that row's cells.
                    DataTable.Add(strWord[rowTitle][c] + "_" + id, strWord[r][c]);            
                }          

            }
            catch
            {
                
            }

            int iID = 0;
            try
            {
                iID = System.Convert.ToInt32(id);
            }
            catch
            {
                iID = 0;
            }
            if (!IDList.Contains(iID))
            {
                IDList.Add(iID);
            }
        }
        this.OnInitData();
    }

    /// <summary>
    /// 获取行数
    /// </summary>
    /// <returns></returns>
    public int GetDataRow()
    {
        return DataRow;
    }

    protected virtual void OnInitData()
    {

    }

    //读取数据项属性
    protected virtual string GetProperty(string name, int id)
    {
        return this.GetProperty(name, id.ToString());
    }
    /// <summary>
    /// 获取属性
    /// </summary>
    /// <param name="name"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    protected virtual string GetProperty(string name, string id)
    {
        string keyName = name + "_" + id;
        if (DataTable.ContainsKey(keyName))
        {
            return DataTable[keyName].ToString();
        }

        return string.Empty;
    }

    /// <summary>
    /// test only
    /// </summary>
    public void JustInit() { }
}
#endregion
