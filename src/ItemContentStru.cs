/*
 * Placement record built by SceneryGroupData and SectionData from CSV content: prefab name and id,
 * position, rotation, scale, optional per-index offsets, extra text, skin id and section type.
 */
using System.Collections.Generic;

/// <summary>
/// 组件信息
/// </summary>
public class ItemContentStru
{
    public int id;

    public string prefabName;

    public UnityEngine.Vector3 pos;

    public UnityEngine.Quaternion rotate;

    public UnityEngine.Vector3 scale;

    public List<OffsetUnit> offsetInfo;

    public string otherInfo;

    public string skinId;

    public ESECTION_DATA_TYPE mType;
}

/// <summary>
/// 偏移信息
/// </summary>
public class OffsetUnit
{
    public int index;

    public UnityEngine.Vector3 offset;
}
