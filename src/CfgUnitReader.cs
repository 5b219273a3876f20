/*
 * Reads a spawn table (rows <item id="1" pResPath="Prefabs/..."/>) on first use. GetData gives
 * the row of an id, or null for an id the table lacks.
 */
using System.Collections.Generic;

public class CfgUnitReader<T> where T : CfgUnit, new()
{
    private readonly string mFileName;
    private Dictionary<int, T> mDataMap;

    public CfgUnitReader(string fileName)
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
                string path;
                row.Value.TryGetValue("pResPath", out path);
                mDataMap.Add(row.Key, new T { pId = row.Key, pResPath = path });
            }
        }
        T data;
        mDataMap.TryGetValue(id, out data);
        return data;
    }
}
