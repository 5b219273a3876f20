/*
 * Singleton that runs tutorial steps against the player's saved progress. StartGuide skips a step
 * that is already recorded, a step whose group is complete, and a step whose previous group is
 * incomplete; otherwise it makes the step current, registers it by ID and starts it. FinishGuide
 * records progress, calls the step's Finished and drops the step. Each frame the current step gets
 * Update.
 */
using UnityEngine;
using System.Collections.Generic;
public class GuideManager : SystemBase
{
    private static GuideManager mInstance;
    /// <summary>
    /// 运行中的引导
    /// </summary>
    private Dictionary<int, IGuide> GuideDic;
    private PlayerData playerData;

    public GuideManager()
    {
        
    }

    private static object _lock = new object();
    public static GuideManager Instance
    {
        get
        {
            lock (_lock)
            {
                if (mInstance == null)
                {
                    mInstance = new GuideManager();
                }
            }
            return GuideManager.mInstance;
        }
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        // Player data is read once at init. Later changes are made on this object and written back
        // in SaveStep.
        playerData = DataCenter.Instance.PlayerData;
        GuideDic = new Dictionary<int, IGuide>();
    }
    public IGuide CurGuide { get; set; }

    /// <summary>
    /// 启动引导
    /// </summary>
    public void StartGuide(IGuide guide)
    {
        int groupID = guide.GroupID;
        //引导已经完成
        if (playerData.FinishedGuides.Contains(guide.GuideID)) return;
        if (playerData.GuideGroup.ContainsKey(groupID) && playerData.GuideGroup[groupID] != 0) return;
        // For example, step 7 is in group 2, so it starts only after GuideGroup[1] is nonzero.
        // Steps in groups 0 and 1 have no prerequisite.
        if (groupID > 1 && (!playerData.GuideGroup.ContainsKey(groupID - 1) || playerData.GuideGroup[groupID - 1] == 0)) return;

        // The step is registered before Start runs, so a step can call FinishGuide from inside its
        // own Start, as step 1 does.
        CurGuide = guide;
        if (!GuideDic.ContainsKey(guide.GuideID))
        {
            GuideDic.Add(guide.GuideID, guide);
        }

        guide.Start();//启动引导
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "guide", "1");
        

    }

/// <summary>
/// 完成引导
/// </summary>
/// <param name="guideID">引导ID</param>
    public void FinishGuide(int guideID)
    {
        if (!GuideDic.ContainsKey(guideID)) return;
        IGuide guide = GuideDic[guideID];

        // Standalone steps are saved by ID here, before the group check below.
        if (guide.GroupID == 0)
        {
            if(playerData.FinishedGuides.Contains(guideID))
                return;
            else
                FinishSingleGuide(guideID);
        }

        // CurGuide is not cleared on finish, so the finished step keeps receiving Update until
        // another step starts.
        if(playerData.GuideGroup.ContainsKey(guide.GroupID) && playerData.GuideGroup[guide.GroupID] != 0)
            return;
        guide.Finished();

        // The group is marked complete only after Finished has run.
        if (guide.IsEndNut)
        {
            FinishGuideGroup(guide.GroupID);
        }

        GuideDic.Remove(guideID);
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "guide", "2");

    }


    private void FinishGuideGroup(int GroupID)
    {
        playerData.GuideGroup[GroupID] = 1;
        SaveStep();
    }

    private void FinishSingleGuide(int GuideID)
    {
        playerData.FinishedGuides.Add(GuideID);
        SaveStep();
    }

    private void SaveStep()
    {
        DataCenter.Instance.PlayerData = playerData;
    }    

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (CurGuide != null)
            CurGuide.Update(deltaTime);        
    }
}
