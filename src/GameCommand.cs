/*
 * Static game helpers: loading a prefab under a parent, reading two eight-byte keys from the
 * native "key" library, turning config strings into typed values, scoring pickups, filling
 * GameGlobalData from GlobalData rows, spawning items that fly off the dead role, and playing a
 * role's voice line. GetValue is the core: GetGameGlobalData passes it each property type through
 * reflection, and it calls itself for enums, lists and dictionaries. PlayBuyInfoVoice and
 * StopBuyInforVoice share the static voiceName builder.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

public class GameCommand
{
    /// <summary>
    /// Both native functions are called with indices 0 to 7, and each result is cut to one byte.
    /// </summary>
    [DllImport("key")]
    public static extern int GetIndexKey(int i);
    [DllImport("key")]
    public static extern int GetResKey(int i);
    /// <summary>
    /// Shared buffer used only by GetIndexNumber. GetResNumber declares its own local list with the
    /// same name.
    /// </summary>
    static List<byte> Nums = new List<byte>();
    /// <param name="vPrefabPath">This path is related to the Resources folder</param>
    /// <param name="vParent">The parent of the instantiated prefab</param>
    public static Transform InstantiatePrefab(string vPrefabPath, Transform vParent, bool worldPositionStays = true)
    {
        // Returns null when the path has no asset or the asset is not a GameObject.
        GameObject vPrefab = Resources.Load(vPrefabPath) as GameObject;
        if (vPrefab == null) return null;
        vPrefab = UnityEngine.Object.Instantiate(vPrefab, Vector3.zero, Quaternion.identity);
        RectTransform stageui = vPrefab.GetComponent<RectTransform>();
        // Objects with a RectTransform are parented without keeping their world pose, which
        // preserves their UI layout values. The resets below then place any object at the parent's
        // origin with unit scale and no rotation.
        vPrefab.transform.SetParent(vParent, null == stageui);

        vPrefab.transform.localPosition = Vector3.zero;
        vPrefab.transform.localScale = Vector3.one;
        vPrefab.transform.localRotation = Quaternion.identity;
        return vPrefab.transform;
    }
    /// <summary>
    /// Cuts at the last dot, so "ui/main.prefab" becomes "ui/main". A name with no dot makes
    /// LastIndexOf return -1, and Substring then throws ArgumentOutOfRangeException.
    /// </summary>
    public static string GetFilePathWithoutExtention(string fileName)
    {
        //1.获取  文件路径名 去掉后缀名后  文件全名的字符数
        return fileName.Substring(0, fileName.LastIndexOf('.'));
    }

    /// <summary>
    /// 获取游戏索引号
    /// </summary>
    public static byte[] GetIndexNumber()
    {
        // The list is static, so without this clear each call would keep the previous eight bytes.
        // ToArray gives the caller its own copy.
        Nums.Clear();
        for (int i = 0; i < 8; i++)
        {
            int num = GetIndexKey(i);
            // The byte cast keeps only the low eight bits in an unchecked context; for example,
            // 300 becomes 44.
            Nums.Add((byte)num);
        }
        byte[] arrNums = Nums.ToArray();
        return arrNums;
    }

    /// <summary>
    /// 获取资源索引号
    /// </summary>
    public static byte[] GetResNumber()
    {
        List<byte> Nums = new List<byte>();
        for (int i = 0; i < 8; i++)
        {
            Nums.Add((byte)GetResKey(i));
        }
        byte[] arrNums = Nums.ToArray();
        return arrNums;
    }

    #region 强类型字符串转换
    /// <summary>
    /// 转换数据对象。即将xml 文本格式的数据 转换为 type类型
    /// </summary>
    /// <param name="value">字符串形式的数据</param>
    public static object GetValue(string value, Type type)
    {
        if (type != null)
        {
            if (type == typeof(string))
                return value;

            if (type == typeof(int))
                return Convert.ToInt32(Convert.ToDouble(value));

            if (type == typeof(float))
                return float.Parse(value);

            if (type == typeof(byte))
                return Convert.ToByte(Convert.ToDouble(value));

            if (type == typeof(sbyte))
                return Convert.ToSByte(Convert.ToDouble(value));

            if (type == typeof(uint))
                return Convert.ToUInt32(Convert.ToDouble(value));

            if (type == typeof(short))
                return Convert.ToInt16(Convert.ToDouble(value));

            if (type == typeof(long))
                return Convert.ToInt64(Convert.ToDouble(value));

            if (type == typeof(ushort))
                return Convert.ToUInt16(Convert.ToDouble(value));

            if (type == typeof(ulong))
                return Convert.ToUInt64(Convert.ToDouble(value));

            if (type == typeof(double))
                return double.Parse(value);

            // Only the exact string "0" is false; "false" and an empty string both give true.
            if (type == typeof(bool))
                return value != "0";

            // Enums are parsed as their underlying integer type, so the boxed result is an
            // integer, not an enum value.
            if (type.BaseType == typeof(Enum))
            {
                return GetValue(value, Enum.GetUnderlyingType(type));
            }

            if (type == typeof(Vector3))
            {
                Vector3 temp;
                StringExtension.ParseVector3(value, out temp);
                return temp;
            }
            if (type == typeof(Quaternion))
            {
                Quaternion temp;
                StringExtension.ParseQuaternion(value, out temp);
                return temp;
            }
            if (type == typeof(Color))
            {
                Color temp;
                StringExtension.ParseColor(value, out temp);
                return temp;
            }

            if (type.IsGenericType)
            {
                // Each element is converted recursively, with '*' passed as the list separator.
                // For example, List<int> from "1*2*3" gives [1,2,3].
                if (type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    Type elementType = type.GetGenericArguments()[0];
                    List<string> elements = StringExtension.ParseList(value, '*');
                    object obj = type.GetConstructor(Type.EmptyTypes).Invoke(null);
                    foreach (string subVal in elements)
                    {
                        object val = GetValue(subVal, elementType);
                        type.GetMethod("Add").Invoke(obj, new object[] { val });
                    }
                    return obj;
                }
                // Keys and values are converted separately, with ':' and '|' passed as separators.
                // Two strings that convert to the same key, such as "1" and "1.0" for int, make
                // Add throw through reflection.
                if (type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    Type[] elementType = type.GetGenericArguments();
                    Dictionary<string, string> elements = StringExtension.ParseMap(value, ':', '|');
                    object obj = type.GetConstructor(Type.EmptyTypes).Invoke(null);
                    foreach (KeyValuePair<string, string> subVal in elements)
                    {
                        object key = GetValue(subVal.Key, elementType[0]);
                        object val = GetValue(subVal.Value, elementType[1]);
                        type.GetMethod("Add").Invoke(obj, new object[] { key, val });
                    }
                    return obj;
                }
            }
        }

        return null;
    }
    #endregion

    #region 拾取掉落 包括额外的增加道具和增加粉怪
    /// <summary>
    /// Returns on zero and does nothing for any other id.
    /// </summary>
    public static void AddValueByMonsterID(int id)
    {
        if (id == 0)
            return;
    }

    /// <summary>
    /// 吃道具，增加相关数值
    /// </summary>
    /// <param name="itemId"></param>
    public static void AddValueByPropID(int itemId, int flyid = 0)
    {
        // A zero id only logs. Otherwise the score is added first, with flyid choosing the score
        // field in PetScoreSkill, and then the prop is recorded in GameData.
        if (itemId == 0)
        {
            Logger.Log("id is zero");
            return;
        }

        PetSkillUtil.PetScoreSkill(flyid, itemId);
        GameData.Instance.AddProp(itemId);
    }
    #endregion

    #region 全局变量数据

    /// <summary>
    /// Every public instance property is matched by name against each GlobalData row's type field,
    /// and the row's value string is converted to that property's type. When several rows match,
    /// the last one in enumeration order wins. Properties with no matching row keep their current
    /// values.
    /// </summary>
    public static void GetGameGlobalData()
    {
        Type type = typeof(GameGlobalData);
        GameGlobalData currData = GameGlobalData.Instance;
        PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 0; i < properties.Length; i++)
        {
            PropertyInfo cur = properties[i];
            foreach (KeyValuePair<int, GlobalData> pair in ConfigDataT<GlobalData>.dataMap)
            {
                if (pair.Value.type == cur.Name)
                {
                    object value = GetValue(pair.Value.value, cur.PropertyType);
                    cur.SetValue(currData, value, null);
                }
            }
        }
    }

    #endregion

    #region 死亡时创建飞出的道具
    public static void CreateDeadFlyItems(bool isOutofRoadDead, List<Transform> FlyTransList)
    {
        // Looks up the spawn pool named "ItemPool" from PoolsManager.
        MonoSingleton<PoolsManager>.Instance.GetPoolByName("ItemPool");

        // dieFly maps an item id to a count for the current pass. A pass with no config row throws
        // KeyNotFoundException.
        Dictionary<int, int> flyData = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].dieFly;

        Transform dieTrans;

        // In any mode other than normal or endless, this stays null and the spawned items are not
        // attached to a section.
        Section nearestSafeSec = null;
        Transform mainRoleTrans = SingletonNoMono<RoleService>.Instance.GetRunningRole().transform;
        switch (GameStateManager.Instance.pCurrentGS.pGameMode)
        {
            case EGameMode.NormalGame:
                {
                    nearestSafeSec = CreateSectionManager.Instance.GetNearestSafeRebornSection(mainRoleTrans);
                }
                break;
            case EGameMode.EndlessGame:
                {
                    nearestSafeSec = CreateEndlessSectionManager.Instance.GetNearestSafeRebornSection(mainRoleTrans);
                }
                break;
        }

        foreach (KeyValuePair<int, int> kv in flyData)
        {
            // Spawns kv.Value copies of each item. For example, {101:3} spawns item "101" three
            // times.
            for (int i = 0; i < kv.Value; ++i)
            {

                dieTrans = SpawnManager.Instance.SpawnItem("MainRole", kv.Key.ToString(), 5);
                // Each item is detached so it moves in world space. It is then placed 1.61 units
                // along world X from the running role.
                dieTrans.parent = null;
                dieTrans.Rotate(new Vector3(-90f, 0, 0));
                dieTrans.localScale = Vector3.one;

                dieTrans.position = mainRoleTrans.position + new Vector3(1.61f,0,0);

                PropsBase propBase = dieTrans.GetComponent<PropsBase>();

                propBase.Init();
                // Dying off the road passes 4 to AddWingAndFly; any other death passes 3.
                if (isOutofRoadDead)
                {
                    propBase.AddWingAndFly(4);
                }
                else
                {
                    propBase.AddWingAndFly(3);
                }
                if (null != nearestSafeSec)
                {
                    nearestSafeSec.AddItem(propBase);

                    propBase.SetParentSection(nearestSafeSec);
                    propBase.SetDetailInfo(string.Empty, -1);
                }
                // The caller's list is appended to, not cleared, so items from earlier calls stay
                // in it.
                FlyTransList.Add(dieTrans);
            }
        }
    }
    #endregion


    #region 语音缓存时间播放

    /// <summary>
    /// Holds the name of the last voice played. Stop uses it, so only the most recent line can be
    /// stopped, and stop does nothing before the first play.
    /// </summary>
    static StringBuilder voiceName;

    public static void PlayBuyInfoVoice(int OnshowRoleID)
    {
        if (voiceName == null)
            voiceName = new StringBuilder();
        voiceName.Length = 0;
        RoleData roleData;
        ConfigDataT<RoleData>.dataMap.TryGetValue(OnshowRoleID, out roleData);
        // Uses the second entry of the role's selfhoodSound list. The TryGetValue result is not
        // checked before roleData is read.
        voiceName.Append(roleData.selfhoodSound[1]);
        AudioManager.Instance.PlayAudio(voiceName.ToString(), DataCenter.Instance.PlayerData.UICameraTrans, false, false, EnumDataDef.AudioType.Sound, 1f);
    }

    public static void StopBuyInforVoice()
    {
        if (voiceName == null)
            return;
        AudioManager.Instance.StopAudio(voiceName.ToString());
    }

    #endregion



}
