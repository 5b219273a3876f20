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
            if (string.IsNullOrEmpty(content))
            {
                Logger.Error("string null ID-" + Id);
                continue;
            }
            List<ItemContentStru> stru = new List<ItemContentStru>();
            string[] Temp = content.Split('|');
            for (int j = 0; j < Temp.Length; j++)
            {
                string[] Temp1 = Temp[j].Split('^');
                ItemContentStru itemStru = new ItemContentStru();
                itemStru.prefabName = Temp1[0];
                itemStru.id = int.Parse(itemStru.prefabName);

                string[] pos = Temp1[1].Split('*');
                UnityEngine.Vector3 v = new UnityEngine.Vector3(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]));
                itemStru.pos = v;

                string[] rot = Temp1[2].Split('*');
                UnityEngine.Quaternion q = new UnityEngine.Quaternion(float.Parse(rot[0]), float.Parse(rot[1]), float.Parse(rot[2]), float.Parse(rot[3]));
                itemStru.rotate = q;

                if (Temp1.Length >= 4)
                {
                    string[] sca = Temp1[3].Split('*');
                    UnityEngine.Vector3 scale = new UnityEngine.Vector3(float.Parse(sca[0]), float.Parse(sca[1]), float.Parse(sca[2]));
                    itemStru.scale = scale;
                }
                else
                {
                    itemStru.scale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
                }
                stru.Add(itemStru);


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
