/*
 * Builds a level: the sections of its LevelConfig row laid one after another from the origin,
 * its background, and at the end of the last one the finish (tag Finish), or for a boss level
 * the gate (tag BattleGate) into its battle space. It also finds where a role that fell off the
 * road comes back.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateSectionManager : SingletonNoMono<CreateSectionManager>
{
    private const string SECTION_OBJECT_PATH = "Prefabs/Section";
    public const string FINISH_PATH = "Prefabs/GameScene/Finish";
    private const string BATTLE_GATE_PATH = "Prefabs/GameScene/BattleGate";
    private const string SECTION_DEFINE = "Level";

    private List<Section> mSectionList = new List<Section>();
    private GameBackgroundControl mBackgroundControl;

    /// <summary>
    /// Where the last section ends (the finish).
    /// </summary>
    public Vector3 pEndPoint { get; private set; }

    public void CreateGameScene(int levelId, bool hasBattleSpace)
    {
        mBackgroundControl = new GameBackgroundControl();
        mBackgroundControl.Init();
        mBackgroundControl.CreateBackground(LevelConfig.Instance.GetBackground(levelId));

        mSectionList.Clear();
        pEndPoint = CreateSections(SECTION_DEFINE, LevelConfig.Instance.GetSectionIDList(levelId), Vector3.zero, mSectionList);
        PlaceEnd(hasBattleSpace ? BATTLE_GATE_PATH : FINISH_PATH, pEndPoint);
    }

    /// <summary>
    /// Lays the sections of ids one after another from start into sections; gives where the
    /// last one ends.
    /// </summary>
    public static Vector3 CreateSections(string define, List<string> ids, Vector3 start, List<Section> sections)
    {
        Vector3 pos = start;
        for (int i = 0; i < ids.Count; i++)
        {
            Transform trans = SpawnManager.Instance.SpawnItemByPath(SECTION_OBJECT_PATH, 5);
            trans.parent = null;
            trans.position = pos;
            Section section = trans.GetComponent<Section>();
            section.InitByID(define, ids[i], i);
            sections.Add(section);
            pos = section.mEndPosition.position;
        }
        return pos;
    }

    /// <summary>
    /// The finish or the gate, a little before the end of the road.
    /// </summary>
    public static void PlaceEnd(string path, Vector3 end)
    {
        Transform trans = SpawnManager.Instance.SpawnItemByPath(path, 1);
        trans.parent = null;
        trans.position = end + Vector3.left * 2f;
    }

    /// <summary>
    /// The first section of sections with a road that a role at rolePos can come back onto, and
    /// that point; null when there is none.
    /// </summary>
    public static Section FindRebornSection(List<Section> sections, Vector3 rolePos, out Vector3 point)
    {
        for (int i = 0; i < sections.Count; i++)
        {
            for (int j = 0; j < sections[i].pRoadList.Count; j++)
            {
                point = sections[i].pRoadList[j].GetNearestRoad(rolePos);
                if (point != RoadBase.DEFAULT_NEAREST_POINT)
                {
                    return sections[i];
                }
            }
        }
        point = Vector3.zero;
        return null;
    }

    public Vector3 GetNearestSafeRebornPointPos(Transform role)
    {
        Vector3 point;
        FindRebornSection(mSectionList, role.position, out point);
        return point;
    }

    public Section GetNearestSafeRebornSection(Transform role)
    {
        Vector3 point;
        return FindRebornSection(mSectionList, role.position, out point);
    }
}
