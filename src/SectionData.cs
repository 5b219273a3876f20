/*
 * Lazily created singleton that loads the section CSV through IData. In OnInitData it parses each
 * row's Content into ItemContentStru placements, cached by row id for GetContentList. Each '|'
 * entry has '^' fields: a "Type:prefab" head, a '*'-separated position, a four-part rotation, an
 * optional bracketed offset list and an optional skin id. Unlike SceneryGroupData, id is left at 0
 * and scale at Vector3.zero.
 */
using System.Collections.Generic;

public class SectionData : IData
{
    private const string CONFIG_PATH = "Data/Config/Level/SectionConfig/SectionConfig.csv";

    private static SectionData instance;

    Dictionary<int, List<ItemContentStru>> mDictContent = new Dictionary<int, List<ItemContentStru>>();

    private SectionData()
    {
        InitData(CONFIG_PATH);
    }

    public static SectionData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SectionData();
            }

            return instance;
        }
    }
    public void RefreshData()
    {
        // Clearing first matters because OnInitData adds only ids not already cached.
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
            string[] entries = content.Split('|');
            for (int j = 0; j < entries.Length; j++)
            {
                string[] fields = entries[j].Split('^');
                ItemContentStru itemStru = new ItemContentStru();

                // The head must contain ':'; without one, reading mainInfo[1] throws
                // IndexOutOfRangeException.
                string[] mainInfo = fields[0].Split(':');
                // Only these three exact spellings set a type; any other head leaves mType at the
                // enum's default value.
                if(mainInfo[0] == "ItemGruopGO")
                {
                    itemStru.mType = ESECTION_DATA_TYPE.ItemGroup;
                }
                else if(mainInfo[0] == "RoadGroup")
                {
                    itemStru.mType = ESECTION_DATA_TYPE.RoadGroup;
                }
                else if(mainInfo[0] == "SceneryGruopGO")
                {
                    itemStru.mType = ESECTION_DATA_TYPE.SceneryGroup;
                }
                itemStru.prefabName = mainInfo[1];
                
                string[] pos = fields[1].Split('*');
                itemStru.pos = new UnityEngine.Vector3(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]));

                string[] rot = fields[2].Split('*');
                itemStru.rotate = new UnityEngine.Quaternion(float.Parse(rot[0]), float.Parse(rot[1]), float.Parse(rot[2]), float.Parse(rot[3]));

                // "[0*1*0*0/2*0*0.5*0]" loses its brackets and splits on '/' into index 0 with
                // offset (1,0,0) and index 2 with offset (0,0.5,0). When the fourth field is
                // present but empty, offsetInfo is an empty list; when there is no fourth field,
                // offsetInfo stays null.
                if (fields.Length > 3)
                {
                    List<OffsetUnit> listOffset = new List<OffsetUnit>();
                    string offset = fields[3];
                    if (!string.IsNullOrEmpty(fields[3]))
                    {
                        offset = offset.Replace("[", string.Empty);
                        offset = offset.Replace("]", string.Empty);
                        // "/"[0] is simply the character '/'.
                        string[] oneOffset = offset.Split("/"[0]);
                        for (int k = 0; k< oneOffset.Length; ++k)
                        {
                            if(string.IsNullOrEmpty(oneOffset[k]))
                            {
                                continue;
                            }
                            OffsetUnit unit = new OffsetUnit();
                            string[] onePartOfOffset = oneOffset[k].Split('*');
                            // Pieces with no '*' are skipped; a piece with two or three parts
                            // throws when it reads the missing components.
                            if (onePartOfOffset.Length == 1) continue;
                            unit.index = int.Parse(onePartOfOffset[0]);
                            unit.offset = new UnityEngine.Vector3(float.Parse(onePartOfOffset[1]), float.Parse(onePartOfOffset[2]), float.Parse(onePartOfOffset[3]));
                            listOffset.Add(unit);
                        }
                    }
                    itemStru.offsetInfo = listOffset;
                }

                // The skin id is stored as raw text, without parsing.
                if(fields.Length > 4)
                {
                    itemStru.skinId = fields[4];
                }

                stru.Add(itemStru);


                // As in SceneryGroupData, later entries land in the list registered on the first
                // one, because both refer to the same object.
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
