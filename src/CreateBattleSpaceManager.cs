/*
 * The boss battle of a boss level (PassData.BattleSpaceId). The gate at the end of the level
 * switches the run into the battle space (GSBattleSpace), which builds the battle course on from
 * there (LevelConfig row 100 + boss id) and brings in the boss. While the boss lives the course
 * goes on and there is no finish; when it is dead the finish stands at the course's end and the
 * run goes on in the level's state, to the finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateBattleSpaceManager : SingletonNoMono<CreateBattleSpaceManager>, IProp
{
    private const string SECTION_DEFINE = "BattleSpace";
    private const int BATTLE_LEVEL_BASE = 100;
    private const float BOSS_ENTER_DELAY = 2f;
    private const float RETURN_DELAY = 3f;

    private List<Section> mSectionList = new List<Section>();
    private List<string> mCourseIds;
    private bool mBossDead;

    /// <summary>
    /// The end of the battle course, from where it starts (x is its length).
    /// </summary>
    public Vector3 pEndPoint { get; private set; }

    /// <summary>
    /// Called when the role reaches the battle gate.
    /// </summary>
    public void EnterBattleSpace()
    {
        if (GameStateManager.Instance.pCurrentGS.pGameState != EGameState.GSBattleSpace)
        {
            GameStateManager.Instance.SwitchGS(new GSBattleSpace());
        }
    }

    /// <summary>
    /// Builds the course of the current pass's boss from the end of the level, then the boss
    /// comes in.
    /// </summary>
    public void CreateBattleSpace()
    {
        int bossId = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].BattleSpaceId;
        Vector3 start = CreateSectionManager.Instance.pEndPoint;
        GameData.Instance.BattleStartX = start.x;

        mSectionList.Clear();
        mBossDead = false;
        mCourseIds = LevelConfig.Instance.GetSectionIDList(BATTLE_LEVEL_BASE + bossId);
        Vector3 end = CreateSectionManager.CreateSections(SECTION_DEFINE, mCourseIds, start, mSectionList);
        pEndPoint = end - start;

        MonoSingleton<PropManager>.Instance.RegisterNotify(this);
        GameInterface.Instance.StartCoroutine(BossEnter(bossId));
    }

    /// <summary>
    /// While the boss lives, the role reaching the middle of the last section (its enter
    /// collider col) lays the course's sections once more after it.
    /// </summary>
    public void CheckCourse(Transform col)
    {
        Section last = mSectionList[mSectionList.Count - 1];
        if (!mBossDead && col == last.mEnterCollider)
        {
            CreateSectionManager.CreateSections(SECTION_DEFINE, mCourseIds, last.mEndPosition.position, mSectionList);
        }
    }

    IEnumerator BossEnter(int bossId)
    {
        yield return new WaitForSeconds(BOSS_ENTER_DELAY);
        if (GameStateManager.Instance.pCurrentGS.pGameState != EGameState.GSBattleSpace)
        {
            yield break;
        }
        BossData bossData = ConfigDataT<BossData>.dataMap[bossId];
        Transform trans = SpawnManager.Instance.SpawnItemByPath(bossData.path, 1);
        trans.parent = null;
        MonsterBoss boss = trans.GetComponent<MonsterBoss>();
        boss.SetBossData(bossData);
        boss.Init();
        MonoSingleton<PropManager>.Instance.PropDetailItem(new PropTotalInfo((int)EnumDataDef.GameOtherInfo.BossAppear, Vector3.zero, bossId, EnumDataDef.GameOtherInfo.ModeBarInfo));
    }

    /// <summary>
    /// The boss's death (3101) counts the kill and puts the finish at the course's end; a little
    /// later the run goes back to its state.
    /// </summary>
    public void PropDetailInfo(PropTotalInfo val)
    {
        if (val.ID == (int)EnumDataDef.GameOtherInfo.BossDead)
        {
            MonoSingleton<PropManager>.Instance.UnRegisterNotify(this);
            GameData.Instance.KillBossNum++;
            mBossDead = true;
            CreateSectionManager.PlaceEnd(CreateSectionManager.FINISH_PATH, mSectionList[mSectionList.Count - 1].mEndPosition.position);
            GameInterface.Instance.StartCoroutine(ReturnToRun());
        }
    }

    IEnumerator ReturnToRun()
    {
        yield return new WaitForSeconds(RETURN_DELAY);
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
        {
            GameStateManager.Instance.PopSwitchGS();
        }
    }

    public Vector3 GetNearestSafeRebornPointPos(Vector3 rolePos)
    {
        Vector3 point;
        if (CreateSectionManager.FindRebornSection(mSectionList, rolePos, out point) == null)
        {
            point = CreateSectionManager.Instance.GetNearestSafeRebornPointPos(GameData.Instance.Player);
        }
        return point;
    }
}
