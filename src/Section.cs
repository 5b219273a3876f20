/*
 * A stretch of a level, built from one SectionConfig row: its road groups, item groups
 * (pickups, obstacles, monsters) and scenery groups are spawned from their pools as children,
 * placed by the group tables. The section then knows its length: mEndPosition is where the next
 * section starts, mLeaveCollider (near its start) and mEnterCollider (half way) tell the endless
 * run where the role is, and the dead line under its roads catches a role that falls off.
 * Taking every coin of one placed item group gives that group's coin score once more as a bonus
 * (BounsGroup, 3081).
 */
using System.Collections.Generic;
using UnityEngine;

public class Section : MonoBehaviour
{
    private const float LEAVE_COLLIDER_X = 10f;
    private const float DEAD_LINE_Y = -8f;

    public Transform mEndPosition;
    public Transform mEnterCollider;
    public Transform mLeaveCollider;

    public List<RoadBase> pRoadList = new List<RoadBase>();

    private List<ItemBase> mItemList = new List<ItemBase>();
    private List<List<ItemBase>> mCoinGroups = new List<List<ItemBase>>();
    private List<Transform> mSceneryList = new List<Transform>();

    /// <summary>
    /// The same for the same section of a run (define, id and place in the run).
    /// </summary>
    public string pSectionName { get; private set; }

    public void InitByID(string define, string id, int index)
    {
        pSectionName = define + "_" + id + "_" + index;

        List<ItemContentStru> contents = SectionData.Instance.GetContentList(int.Parse(id));
        if (contents == null)
        {
            Logger.Error("Missing section " + id);
            contents = new List<ItemContentStru>();
        }

        for (int i = 0; i < contents.Count; i++)
        {
            ItemContentStru group = contents[i];
            int groupId = int.Parse(group.prefabName);
            switch (group.mType)
            {
                case ESECTION_DATA_TYPE.RoadGroup:
                    SpawnRoads(define, group, RoadGroupData.Instance.GetContentList(groupId));
                    break;
                case ESECTION_DATA_TYPE.ItemGroup:
                    SpawnItems(define, id, group, ItemGroupData.Instance.GetContentList(groupId));
                    break;
                case ESECTION_DATA_TYPE.SceneryGroup:
                    SpawnSceneries(define, group, SceneryGroupData.Instance.GetContentList(groupId));
                    break;
            }
        }

        float length = 0f;
        for (int i = 0; i < pRoadList.Count; i++)
        {
            length = Mathf.Max(length, pRoadList[i].MaxX - transform.position.x);
        }
        mEndPosition.localPosition = new Vector3(length, 0f, 0f);
        mEnterCollider.localPosition = new Vector3(length * 0.5f, 0f, 0f);
        mLeaveCollider.localPosition = new Vector3(Mathf.Min(LEAVE_COLLIDER_X, length * 0.25f), 0f, 0f);
        Transform deadLine = transform.Find("DeadLine");
        deadLine.localPosition = new Vector3(length * 0.5f, DEAD_LINE_Y, 0f);
        deadLine.GetComponent<BoxCollider>().size = new Vector3(length, 1f, 20f);
    }

    /// <summary>
    /// Returns everything the section spawned to its pools.
    /// </summary>
    public void Recycle()
    {
        ItemBase[] items = mItemList.ToArray();
        mItemList.Clear();
        mCoinGroups.Clear();
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] != null)
            {
                items[i].Recycle(false);
            }
        }
        for (int i = 0; i < pRoadList.Count; i++)
        {
            SpawnManager.Instance.DespawnRoad(pRoadList[i].transform);
        }
        pRoadList.Clear();
        for (int i = 0; i < mSceneryList.Count; i++)
        {
            SpawnManager.Instance.DespawnScenery(mSceneryList[i]);
        }
        mSceneryList.Clear();
    }

    public void AddItem(ItemBase item)
    {
        if (!mItemList.Contains(item))
        {
            mItemList.Add(item);
        }
    }

    public void RemoveItem(ItemBase item)
    {
        mItemList.Remove(item);
        List<ItemBase> group = mCoinGroups.Find(g => g.Contains(item));
        if (group != null && !group.Exists(mItemList.Contains))
        {
            mCoinGroups.Remove(group);
            int score = group.Count * ConfigDataT<PropData>.dataMap[(int)EnumDataDef.PropDataName.Gold].getScore;
            GameData.Instance.AddScore(score);
            MonoSingleton<PropManager>.Instance.PropDetailItem(new PropTotalInfo((int)EnumDataDef.GameOtherInfo.BounsGroup, item.transform.position, score, EnumDataDef.GameOtherInfo.ModeBarInfo));
        }
    }

    void SpawnRoads(string define, ItemContentStru group, List<ItemContentStru> roads)
    {
        for (int i = 0; roads != null && i < roads.Count; i++)
        {
            Transform road = SpawnManager.Instance.SpawnRoad(define, roads[i].id);
            if (road != null)
            {
                Place(road, group, roads[i], Vector3.zero);
                pRoadList.Add(road.GetComponent<RoadBase>());
            }
        }
    }

    void SpawnItems(string define, string sectionId, ItemContentStru group, List<ItemContentStru> items)
    {
        List<ItemBase> coins = new List<ItemBase>();
        for (int i = 0; items != null && i < items.Count; i++)
        {
            Transform trans = SpawnManager.Instance.SpawnItem(define, items[i].id);
            if (trans == null)
            {
                continue;
            }
            Place(trans, group, items[i], GetOffset(group, i));
            trans.localScale = items[i].scale;

            ItemBase item = trans.GetComponent<ItemBase>();
            if (item != null)
            {
                item.SetParentSection(this);
                item.SetDetailInfo(sectionId, i);
                item.Init();
                AddItem(item);
                if (item.id == (int)EnumDataDef.PropDataName.Gold)
                {
                    coins.Add(item);
                }
            }
        }
        if (coins.Count > 0)
        {
            mCoinGroups.Add(coins);
        }
    }

    void SpawnSceneries(string define, ItemContentStru group, List<ItemContentStru> sceneries)
    {
        for (int i = 0; sceneries != null && i < sceneries.Count; i++)
        {
            Transform scenery = SpawnManager.Instance.SpawnScenery(define, sceneries[i].id);
            if (scenery != null)
            {
                Place(scenery, group, sceneries[i], Vector3.zero);
                scenery.localScale = sceneries[i].scale;
                mSceneryList.Add(scenery);
            }
        }
    }

    /// <summary>
    /// A group's piece sits at its place in the group, turned and moved with the group.
    /// </summary>
    void Place(Transform trans, ItemContentStru group, ItemContentStru piece, Vector3 offset)
    {
        trans.SetParent(transform, false);
        trans.localPosition = group.pos + group.rotate * (piece.pos + offset);
        trans.localRotation = group.rotate * piece.rotate;
    }

    /// <summary>
    /// The section row may move single items of a group: [index*x*y*z/...].
    /// </summary>
    Vector3 GetOffset(ItemContentStru group, int index)
    {
        if (group.offsetInfo != null)
        {
            for (int i = 0; i < group.offsetInfo.Count; i++)
            {
                if (group.offsetInfo[i].index == index)
                {
                    return group.offsetInfo[i].offset;
                }
            }
        }
        return Vector3.zero;
    }
}
