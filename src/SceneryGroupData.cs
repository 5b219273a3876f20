/*
 * Lazily created singleton that loads the scenery group CSV through IData. In OnInitData it turns
 * each row's Content string into a list of ItemContentStru placements cached by row id. Entries
 * are split on '|', fields on '^' and vector components on '*'. The first field is a prefab name
 * that must also parse as an int id. GetContentList returns the cached list, or null for an
 * unknown id.
 */
using System.Collections.Generic;

public class SceneryGroupData : IData
{
    private const string CONFIG_PATH = "Data/Config/Level/SceneryGroupConfig/SceneryGroupConfig.csv";

    private static SceneryGroupData instance;

    Dictionary<int, List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>>();

    private SceneryGroupData()
    {
        InitData(CONFIG_PATH);
    }

    public static SceneryGroupData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SceneryGroupData();
            }

            return instance;
        }
    }
    public void RefreshData()
    {
        // OnInitData adds only ids not yet in the cache, so without this clear, old lists would
        // survive a reload.
        mDictContent.Clear();
        InitData(CONFIG_PATH);
    }

    public string GetContent(int Id)
    {
        return GetProperty("Content", Id);
    }

    protected override void OnInitData()
    {
        base.OnInitData();

        int Id = 0;
        for (int i = 0; i < IDList.Count; ++i)
        {
            Id = IDList[i];
            string content = GetContent(Id);
            // A row with blank content is logged and skipped, so it gets no cache entry and
            // GetContentList returns null for it.
            if (string.IsNullOrEmpty(content))
            {
                Logger.Error("string null ID-" + Id);
                continue;
            }
            List<ItemContentStru> stru = new List<ItemContentStru>();
            string[] entries = content.Split('|');
            for (int j = 0; j < entries.Length; j++)
            {
                string[] fields = entries[j].Split('^');
                ItemContentStru itemStru = new ItemContentStru();
                itemStru.prefabName = fields[0];
                // The prefab name doubles as the numeric id; a non-numeric name throws
                // FormatException and aborts the load.
                itemStru.id = int.Parse(itemStru.prefabName);

                string[] pos = fields[1].Split('*');
                itemStru.pos = new UnityEngine.Vector3(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]));

                string[] rot = fields[2].Split('*');
                // The four values go straight into the Quaternion constructor as x, y, z and w;
                // they are not Euler angles.
                itemStru.rotate = new UnityEngine.Quaternion(float.Parse(rot[0]), float.Parse(rot[1]), float.Parse(rot[2]), float.Parse(rot[3]));

                // Scale is optional: "101^0*0*5^0*0*0*1" has three fields, so it yields id 101 at
                // (0,0,5), identity rotation and scale (1,1,1).
                if (fields.Length >= 4)
                {
                    string[] sca = fields[3].Split('*');
                    itemStru.scale = new UnityEngine.Vector3(float.Parse(sca[0]), float.Parse(sca[1]), float.Parse(sca[2]));
                }
                else
                {
                    itemStru.scale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
                }
                stru.Add(itemStru);


                // The list is registered on the row's first entry, and later entries are appended
                // to that same list object, so the cache holds every entry.
                if (!mDictContent.ContainsKey(Id))
                {
                    mDictContent.Add(Id, stru);
                }
            }
        }
    }

    /// <summary>
    /// 获取组件信息
    /// </summary>
    /// <param name="Id"></param>
    /// <returns></returns>
    public List<ItemContentStru> GetContentList(int Id)
    {
        if (mDictContent.ContainsKey(Id))
        {
            return mDictContent[Id];
        }
        return null;
    }
}
