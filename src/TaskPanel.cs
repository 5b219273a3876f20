/*
 * Shows a three-tab task panel: daily, growth and achievement tasks. Each tab's rows are cloned
 * from a template row and filled from mission config plus the player's TaskCount and TaskState.
 * The rows are built at most once per show cycle, guarded by the tab flags, and OnHide clears
 * those flags and lists. A bitmask records the selected tab, and RefreshTabs turns that into
 * visible content and header highlights. Badges on the tab headers are recomputed by TabHandleTip
 * after each tab switch and when PropDetailInfo gets a TaskAppear/TaskInfo notice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;
#region 直接在脚本里编译的代码
using UnityEngine.Events;

public class TaskPanel : UIBoxBase, IProp
{
    /// <summary>
    /// Header buttons in tab order: index 0 daily, 1 growth, 2 achievement. TabHandleTip and
    /// RefreshTabs rely on this order.
    /// </summary>
    private List<UIButtonDot2> TabHandleBtn = new List<UIButtonDot2>();
    /// <summary>
    /// Content roots for the tabs, in the same order as TabHandleBtn.
    /// </summary>
    private List<Transform> TabHandleImgContext= new List<Transform>();

    /// <summary>
    /// Template rows, one per tab. AddElement clones them to make the task rows.
    /// </summary>
    private List<Transform> TabSampleChildList = new List<Transform>();
    /// <summary>
    /// Set once the daily rows have been built. It stops a second build from adding duplicate rows
    /// before OnHide resets it.
    /// </summary>
    private bool Tab1DailyContext_flag=false;
    private List<UITaskDot> Tab1DailyContext = new List<UITaskDot>();

 
    private bool Tab2GrowContext_flag=false;
    private List<UITaskDot> Tab2GrowContext = new List<UITaskDot>();

    private bool Tab3AchieveContext_flag=false;
    private List<UITaskDot> Tab3AchieveContext = new List<UITaskDot>();

    /// <summary>
    /// Makes the setup block in OnShow run once per show cycle. OnHide clears it.
    /// </summary>
    private bool PreShowInfoFlag=false;
    
    /// <summary>
    /// Bits 0–2 mark the selected tab. TabOnlyUse keeps at most one of these bits set.
    /// </summary>
    private int TabOnlyOneCanUse=0;
    
    
    /// <summary>
    /// Tab asked for through SetStateData. 3 means none was asked for, so OnShow opens the daily
    /// tab. OnHide sets it back to 3.
    /// </summary>
    private int requestedTab=3;
    
    protected override void OnCreate()
    {
        
        // The back button and the three tab headers share ButtonClick, which tells them apart by
        // GameObject name.
        GetElement<UIButton>("BackBtn").OnBindEventClick(ButtonClick);

        TabHandleBtn.Add(GetElement<UIButtonDot2>("Tab/TabHead1_DailyTasks"));
        TabHandleBtn.Add(GetElement<UIButtonDot2>("Tab/TabHead2_GrowTacks"));
        TabHandleBtn.Add(GetElement<UIButtonDot2>("Tab/TabHead3_AchieveTacks"));
        foreach (var t in TabHandleBtn) t.OnBindEventClick(ButtonClick);

        TabHandleImgContext.Add(transform.Find("Tab/TabChild1_DailyTasks"));
        TabHandleImgContext.Add(transform.Find("Tab/TabChild2_GrowTacks"));
        TabHandleImgContext.Add(transform.Find("Tab/TabChild3_AchieveTacks"));
        
        TabSampleChildList.Add(transform.Find("Tab/TabChild1_DailyTasks/Viewport/Content/Child1Info"));
        TabSampleChildList.Add(transform.Find("Tab/TabChild2_GrowTacks/Viewport/Content/Child2Info"));
        TabSampleChildList.Add(transform.Find("Tab/TabChild3_AchieveTacks/Viewport/Content/Child3Info"));

        SpriteSomeThing.Instance.Init();
       
    }
    protected override void OnShow()
    {
        base.OnShow();
        ShowPanel<CommonPanel>();
        
        HidePanel<RushModPanel>();
        
        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans,
            false, true, EnumDataDef.AudioType.Sound);   
        // On the first show of a cycle, the daily selection is checked, progress is saved, a tab
        // is opened and the badges are set.
        if (!PreShowInfoFlag)
        {
            RandomLogic randomLogic = new RandomLogic();
            // If the stored daily selection fails RandomArrayEffect, RandomArray draws a new one
            // before any daily rows are built from it.
            if (!randomLogic.RandomArrayEffect(DataCenter.Instance.PlayerData.DailyNum))
            {
                DataCenter.Instance.PlayerData.DailyNum = randomLogic.RandomArray(52101, 52122, 8);
            }
            new TaskLogic().TaskPanelSave();

            // For a stored 0–2, SetStateData has already opened that tab, so only the default
            // value 3 opens the daily tab here.
            if (requestedTab == 3)
            {
                DailyTaskTabCall();
            }

            
            TabHandleTip();
            PreShowInfoFlag = true;
        }
        
        
        // Registers with PropManager; the matching UnRegisterNotify call is in OnHide.
        MonoSingleton<PropManager>.Instance.RegisterNotify(this);
        
        // Applies the current tab bitmask on every show, including shows where the setup block was
        // skipped.
        RefreshTabs();
    }
    
    /// <summary>
    /// Same setup as OnShow's first-show block, but it builds all three tab lists at once. It runs
    /// whether or not PreShowInfoFlag is set; the per-tab flags still stop duplicate rows.
    /// </summary>
    public void PreInfoShow()
    {
        RandomLogic randomLogic = new RandomLogic();

        if (!randomLogic.RandomArrayEffect(DataCenter.Instance.PlayerData.DailyNum))
        {
            DataCenter.Instance.PlayerData.DailyNum = randomLogic.RandomArray(52101, 52122, 8);
        }
       

        DailyContext_Init();
        GrowContext_Init();
        AchieveContext_Init();

        new TaskLogic().TaskPanelSave();

        if (requestedTab == 3)
        {
            DailyTaskTabCall();
        }

            TabHandleTip();
        PreShowInfoFlag = true;
    }
    
    
    public void TabHandleTip()
    {
        // All badges are hidden first, then a tab's badge is shown when at least one of its tasks
        // has TaskState 1.
        foreach (var child in TabHandleBtn) child.ShowAndHide(false);
        foreach (var pair in ConfigDataT<DayMissionData>.dataMap)
            if (DataCenter.Instance.PlayerData.TaskState[pair.Key] == 1)
            {
                TabHandleBtn[0].ShowAndHide(true);
                break;
            }
        // Growth badges scan every config entry, because the growth tab shows every growth
        // mission.
        foreach (var pair in ConfigDataT<GrowMissionData>.dataMap)
            if (DataCenter.Instance.PlayerData.TaskState[pair.Key] == 1)
            {
                TabHandleBtn[1].ShowAndHide(true);
                break;
            }
        // The achievement badge scans only the built rows, since those are the unlocked missions,
        // so the list is built here if it is empty. If the flag is already set and no mission
        // qualified, AchieveContext_Init returns at once and the list stays empty.
        if (Tab3AchieveContext.Count==0 && Tab3AchieveContext != null)
            AchieveContext_Init();
        foreach (var component in Tab3AchieveContext)
            if (DataCenter.Instance.PlayerData.TaskState[component.index] == 1)
            {
                TabHandleBtn[2].ShowAndHide(true);
                break;
            }
    }
    
    
    protected override void OnHide()
    {
        requestedTab = 3;
        HidePanel<CommonPanel>();
        // After the dynamic rows are removed, the flags and lists below are cleared so the next
        // show rebuilds every tab from current data.
        RemoveDynamicElements(true);
        
        Tab1DailyContext_flag = false;
        Tab2GrowContext_flag = false;
        Tab3AchieveContext_flag = false;
        PreShowInfoFlag = false;

        if (Tab1DailyContext != null) Tab1DailyContext.Clear();
        if (Tab2GrowContext != null) Tab2GrowContext.Clear();
        if (Tab3AchieveContext != null) Tab3AchieveContext.Clear();


        MonoSingleton<PropManager>.Instance.UnRegisterNotify(this);
    }
    private void ButtonClick(GameObject go)
    {
        
        // The back button hides this panel and brings RushModPanel back, undoing the HidePanel
        // call in OnShow.
        if (go.name.Equals("BackBtn"))
        {
            
            Hide();
            ShowPanel<RushModPanel>();
            return;
        }
        TabControl_Part(go);
    }

    /// <summary>
    /// Builds one row per daily mission that is in the current DailyNum selection and whose
    /// TaskState is not 2.
    /// </summary>
    private void DailyContext_Init()
    {
        if (!Tab1DailyContext_flag)
        {
            Tab1DailyContext_flag = true;
        }
        else
        {
            return;
        }

        if (Tab1DailyContext != null) Tab1DailyContext.Clear();

        // Counts only the rows actually added, so it matches the list position and the clone's
        // name suffix.
        int dotIndex = 0;
        var random = new RandomLogic();

        foreach (var pair in ConfigDataT<DayMissionData>.dataMap)
        {
            if (!random.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, pair.Key))
            {
                continue;
            }

            if (DataCenter.Instance.PlayerData.TaskState[pair.Key] == 2) continue;

            Tab1DailyContext.Add(AddElement<UITaskDot>
                (TabSampleChildList[0].gameObject, string.Format("Child1Info{0}", dotIndex)));
            Tab1DailyContext[dotIndex].gameObject.SetActive(true);

            // Only the first reward entry is shown. If a mission has no rewards, the default pair
            // gives "0" for both the item and the count.
            var firstReward = new KeyValuePair<int, int>();
            foreach (var reward in ConfigDataT<DayMissionData>.dataMap[pair.Key].reward)
            {
                firstReward = reward;
                break;
            }

            var structData_Task = new TaskDotStruct();
            structData_Task.Path = "Image/TaskPanel/";
            structData_Task.TaskIcon = ConfigDataT<DayMissionData>.dataMap[pair.Key].missionIcon;
            structData_Task.TaskTip = ConfigDataT<DayMissionData>.dataMap[pair.Key].missionContent;
            structData_Task.GetProp = firstReward.Key.ToString();
            structData_Task.GetPropCount = firstReward.Value.ToString();
            structData_Task.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[pair.Key];
            structData_Task.ProcessMax = ConfigDataT<DayMissionData>.dataMap[pair.Key].parameter;
            // The raw TaskState number is cast straight to BtnState, so the two must use the same
            // numbering.
            structData_Task.ButtonState =
                (BtnState) DataCenter.Instance.PlayerData.TaskState[pair.Key]; 
            structData_Task.Index = pair.Key;
            Tab1DailyContext[dotIndex].Refresh(structData_Task,0);
            dotIndex++;
        }

        
    }

    /// <summary>
    /// Growth task state is initialised through TaskLogic before the rows are built. Every growth
    /// config entry then gets a row, with no filtering.
    /// </summary>
    private void GrowContext_Init()
    {
        if (!Tab2GrowContext_flag)
        {
            Tab2GrowContext_flag = true;
        }
        else
        {
            return;
        }

        new TaskLogic().TaskLogic_GrowUPTask_Init(false);

        if (Tab2GrowContext != null) Tab2GrowContext.Clear();

        int dotIndex = 0;

        foreach (var pair in ConfigDataT<GrowMissionData>.dataMap)
        {
            Tab2GrowContext.Add(AddElement<UITaskDot>
                (TabSampleChildList[1].gameObject, string.Format("Child2Info{0}", dotIndex)));
            Tab2GrowContext[dotIndex].gameObject.SetActive(true);

            var firstReward = new KeyValuePair<int, int>();
            foreach (var reward in ConfigDataT<GrowMissionData>.dataMap[pair.Key].reward)
            {
                firstReward = reward;
                break;
            }

            var structData_Task = new TaskDotStruct();
            structData_Task.Path = "Image/TaskPanel/";
            structData_Task.TaskIcon = ConfigDataT<GrowMissionData>.dataMap[pair.Key].missionIcon;
            structData_Task.TaskTip = ConfigDataT<GrowMissionData>.dataMap[pair.Key].missionContent;
            structData_Task.GetProp = firstReward.Key.ToString();
            structData_Task.GetPropCount = firstReward.Value.ToString();
            structData_Task.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[pair.Key];
            structData_Task.ProcessMax = ConfigDataT<GrowMissionData>.dataMap[pair.Key].parameter;
            structData_Task.ButtonState =
                (BtnState) DataCenter.Instance.PlayerData.TaskState[pair.Key]; 
            structData_Task.Index = pair.Key;
            Tab2GrowContext[dotIndex].Refresh(structData_Task,0);
            dotIndex++;
        }
    }

    

    /// <summary>
    /// Achievements form chains through forntId. An entry with forntId 0 is shown unless its state
    /// is 2. Any other entry is shown only when the mission it points to has state 2. Example: A
    /// has forntId 0 and state 2, and B has forntId A and state 0; A is skipped and B is shown.
    /// </summary>
    private void AchieveContext_Init()
    {
        if (!Tab3AchieveContext_flag)
        {
            Tab3AchieveContext_flag = true;
        }
        else
        {
            return;
        }
        
        new TaskLogic().TaskLogic_AchievementTask_Init(false);

        if (Tab3AchieveContext != null) Tab3AchieveContext.Clear();

        int dotIndex = 0;
        foreach (var pair in ConfigDataT<RecordMissionData>.dataMap)
        {
            if (DataCenter.Instance.PlayerData.TaskState[pair.Key] == 2) continue;

            if (ConfigDataT<RecordMissionData>.dataMap[pair.Key].forntId == 0)
            {
                if (DataCenter.Instance.PlayerData.TaskState[pair.Key] != 2)
                {
                    AchieveContext_Add(dotIndex, pair.Key);
                    dotIndex++;
                }
                continue;
            }
            
            if (DataCenter.Instance.PlayerData.TaskState[
                    ConfigDataT<RecordMissionData>.dataMap[pair.Key].forntId] == 2 &&
                DataCenter.Instance.PlayerData.TaskState[pair.Key] != 2)
            {
                AchieveContext_Add(dotIndex, pair.Key);
                dotIndex++;
            }
        }
    }
    
    
    /// <summary>
    /// dotIndex must equal the list's current count, because it is used to index the row just
    /// appended.
    /// </summary>
    public void AchieveContext_Add(int dotIndex,int missionId)
    {
        Tab3AchieveContext.Add(AddElement<UITaskDot>
            (TabSampleChildList[2].gameObject, string.Format("Child3Info{0}", dotIndex)));
        Tab3AchieveContext[dotIndex].gameObject.SetActive(true);

        var firstReward = new KeyValuePair<int, int>();
        foreach (var reward in ConfigDataT<RecordMissionData>.dataMap[missionId]
            .reward)
        {
            firstReward = reward;
            break;
        }

        var structData_Task = new TaskDotStruct();
        structData_Task.Path = "Image/TaskPanel/";
        structData_Task.TaskIcon = ConfigDataT<RecordMissionData>.dataMap[missionId]
            .missionIcon;
        structData_Task.TaskTip = ConfigDataT<RecordMissionData>.dataMap[missionId]
            .missionContent;
        structData_Task.GetProp = firstReward.Key.ToString();
        structData_Task.GetPropCount = firstReward.Value.ToString();
        structData_Task.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[missionId];
        structData_Task.ProcessMax = ConfigDataT<RecordMissionData>.dataMap[missionId]
            .parameter;
        structData_Task.ButtonState =
            (BtnState) DataCenter.Instance.PlayerData.TaskState[missionId]; 
        structData_Task.Index = missionId;

        Tab3AchieveContext[dotIndex].Refresh(structData_Task,0);
    }
    
    
    
    /// <summary>
    /// Clears all tab bits and then sets bit id. For example, id 2 leaves bits 0–2 as 4 (binary
    /// 100).
    /// </summary>
    public void TabOnlyUse(int id)
    {
        TabOnlyClean();
        TabOnlyOneCanUse = TabOnlyOneCanUse | (1 << id);
    }
    public bool TabOnlyCheck(int id)
    {
        // True when bit id is set. An id of 3 or more is never set by TabOnlyUse here, because
        // TabOnlyUse is only called with 0–2.
        return ((TabOnlyOneCanUse & (1 << id)) > 0);
    }
    public void TabOnlyClean()
    {
        // ~7 clears bits 0–2 and keeps any higher bits.
        TabOnlyOneCanUse = TabOnlyOneCanUse & (~7);
    }
    
    /// <summary>
    /// Shows only the selected tab's content. In the header, child 1's Image is the highlight. The
    /// Mask and Image on the content's first child are switched on for the selected tab but never
    /// switched off here.
    /// </summary>
    private void RefreshTabs()
    {
        for (int i = 0; i < 3; ++i)
        {
            TabHandleImgContext[i].gameObject.SetActive(TabOnlyCheck(i));
        } 
        for (int i = 0; i < 3; ++i)
        {
            TabHandleBtn[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
            if (TabOnlyCheck(i))
            {
                TabHandleBtn[i].transform.GetChild(1).GetComponent<Image>().enabled = true;
                TabHandleImgContext[i].GetChild(0).GetComponent<Mask>().enabled = true;
                TabHandleImgContext[i].GetChild(0).GetComponent<Image>().enabled = true;
            }
        }
        

    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // Any value other than 0–2 is only stored, and it opens no tab.
        requestedTab = Convert.ToInt32(data);
        if (requestedTab == 0)
        {
            DailyTaskTabCall();
        }
        else if (requestedTab == 1)
        {
            GrowTacksTabCall();
        }
        else if (requestedTab == 2)
        {
            AchieveTacksTabCall();
        }
    }

    /// <summary>
    /// Order matters: the rows are built first, then the tab is selected, the visibility is
    /// refreshed, and finally the badges are recomputed from the built rows.
    /// </summary>
    public void DailyTaskTabCall()
    {
        DailyContext_Init();
        TabOnlyUse(0);
        RefreshTabs();
        TabHandleTip();
    }

    public void GrowTacksTabCall()
    {
        GrowContext_Init();
        TabOnlyUse(1);
        RefreshTabs();
        TabHandleTip();
    }

    public void AchieveTacksTabCall()
    {
        AchieveContext_Init();
        TabOnlyUse(2);
        RefreshTabs();
        TabHandleTip();
    }




    private void TabControl_Part(GameObject go)
    {
        // The click sound plays before the name is matched, so it also plays for a name that
        // matches no tab.
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans,
            false, true, EnumDataDef.AudioType.Sound);   
        if (go.name.Equals("TabHead1_DailyTasks"))
        {
            DailyTaskTabCall();
        }
        else if (go.name.Equals("TabHead2_GrowTacks"))
        {
            GrowTacksTabCall();
        }
        else if (go.name.Equals("TabHead3_AchieveTacks"))
        {
            AchieveTacksTabCall();
        }
    }

    public void PropDetailInfo(PropTotalInfo val)
    {
        // Only the TaskAppear ID with the TaskInfo sub-mode triggers a badge refresh, and other
        // notices are ignored.
        if (val.ID == (int)EnumDataDef.GameOtherInfo.TaskAppear&&
            val.SubMode == EnumDataDef.GameOtherInfo.TaskInfo)
        {
            TabHandleTip();
        }
    }


}
#endregion
