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
    private List<UIButtonDot2> TabHandleBtn = new List<UIButtonDot2>();
    private List<Transform> TabHandleImgContext= new List<Transform>();

    private List<Transform> TabOneChildList = new List<Transform>();
    private bool Tab1DailyContext_flag=false;
    private List<UITaskDot> Tab1DailyContext = new List<UITaskDot>();

 
    private bool Tab2GrowContext_flag=false;
    private List<UITaskDot> Tab2GrowContext = new List<UITaskDot>();

    private bool Tab3AchieveContext_flag=false;
    private List<UITaskDot> Tab3AchieveContext = new List<UITaskDot>();

    private bool PreShowInfoFlag=false;
    
    private int TabOnlyOneCanUse=0;
    
    
    private int xdata=3;
    
    protected override void OnCreate()
    {
        
        GetElement<UIButton>("BackBtn").OnBindEventClick(ButtonClick);

        TabHandleBtn.Add(GetElement<UIButtonDot2>("Tab/TabHead1_DailyTasks"));
        TabHandleBtn.Add(GetElement<UIButtonDot2>("Tab/TabHead2_GrowTacks"));
        TabHandleBtn.Add(GetElement<UIButtonDot2>("Tab/TabHead3_AchieveTacks"));
        foreach (var t in TabHandleBtn) t.OnBindEventClick(ButtonClick);

        TabHandleImgContext.Add(transform.Find("Tab/TabChild1_DailyTasks"));
        TabHandleImgContext.Add(transform.Find("Tab/TabChild2_GrowTacks"));
        TabHandleImgContext.Add(transform.Find("Tab/TabChild3_AchieveTacks"));
        
        TabOneChildList.Add(transform.Find("Tab/TabChild1_DailyTasks/Viewport/Content/Child1Info"));
        TabOneChildList.Add(transform.Find("Tab/TabChild2_GrowTacks/Viewport/Content/Child2Info"));
        TabOneChildList.Add(transform.Find("Tab/TabChild3_AchieveTacks/Viewport/Content/Child3Info"));

        SpriteSomeThing.Instance.Init();
       
    }
    protected override void OnShow()
    {
        base.OnShow();
        ShowPanel<CommonPanel>();
        
        HidePanel<RushModPanel>();
        
        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans,
            false, true, EnumDataDef.AudioType.Sound);   
        if (!PreShowInfoFlag)
        {
            RandomLogic a = new RandomLogic();
            if (a.RandomArrayEffect(DataCenter.Instance.PlayerData.DailyNum)==false)
            {
                DataCenter.Instance.PlayerData.DailyNum = a.RandomArray(52101, 52122, 8);
            }
            TaskLogic logic = new TaskLogic();
            logic.TaskPanelSave();

            if (xdata == 3)
            {
                DailyTaskTabCall();
            }

            
            TabHandleTip();
            PreShowInfoFlag = true;
        }
        
        
        MonoSingleton<PropManager>.Instance.RegisterNotify(this);
        
        TabCC();
    }
    
    public void PreInfoShow()
    {
        RandomLogic a = new RandomLogic();

        if (a.RandomArrayEffect(DataCenter.Instance.PlayerData.DailyNum)==false)
        {
            DataCenter.Instance.PlayerData.DailyNum = a.RandomArray(52101, 52122, 8);
        }
       

        DailyContext_Init();
        GrowContext_Init();
        AchieveContext_Init();

        TaskLogic logic = new TaskLogic();
        logic.TaskPanelSave();

        if (xdata == 3)
        {
            DailyTaskTabCall();
        }

            TabHandleTip();
        PreShowInfoFlag = true;
    }
    
    
    public void TabHandleTip()
    {
        foreach (var child in TabHandleBtn) child.ShowAndHide(false);
        foreach (var pair in ConfigDataT<DayMissionData>.dataMap)
            if (DataCenter.Instance.PlayerData.TaskState[pair.Key] == 1)
            {
                TabHandleBtn[0].ShowAndHide(true);
                break;
            }
        foreach (var pair in ConfigDataT<GrowMissionData>.dataMap)
            if (DataCenter.Instance.PlayerData.TaskState[pair.Key] == 1)
            {
                TabHandleBtn[1].ShowAndHide(true);
                break;
            }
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
        xdata = 3;
        HidePanel<CommonPanel>();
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
        
        if (go.name.Equals("BackBtn"))
        {
            
            Hide();
            ShowPanel<RushModPanel>();
            return;
        }
        TabControl_Part(go);
    }

    private void DailyContext_Init()
    {
        if (Tab1DailyContext_flag==false)
        {
            Tab1DailyContext_flag = true;
        }
        else
        {
            return;
        }

        if (Tab1DailyContext != null) Tab1DailyContext.Clear();

        int xx = 0;
        var random = new RandomLogic();

        foreach (var pair in ConfigDataT<DayMissionData>.dataMap)
        {
            if (random.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, pair.Key) == false)
            {
                continue;
            }

            if (DataCenter.Instance.PlayerData.TaskState[pair.Key] == 2) continue;

            Tab1DailyContext.Add(AddElement<UITaskDot>
                (TabOneChildList[0].gameObject, string.Format("Child1Info{0}", xx)));
            Tab1DailyContext[xx].gameObject.SetActive(true);

            var xdata = new KeyValuePair<int, int>();
            foreach (var reward in ConfigDataT<DayMissionData>.dataMap[pair.Key].reward)
            {
                xdata = reward;
                break;
            }

            var structData_Task = new TaskDotStruct();
            structData_Task.Path = "Image/TaskPanel/";
            structData_Task.TaskIcon = ConfigDataT<DayMissionData>.dataMap[pair.Key].missionIcon;
            structData_Task.TaskTip = ConfigDataT<DayMissionData>.dataMap[pair.Key].missionContent;
            structData_Task.GetProp = xdata.Key.ToString();
            structData_Task.GetPropCount = xdata.Value.ToString();
            structData_Task.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[pair.Key];
            structData_Task.ProcessMax = ConfigDataT<DayMissionData>.dataMap[pair.Key].parameter;
            structData_Task.ButtonState =
                (BtnState) DataCenter.Instance.PlayerData.TaskState[pair.Key]; 
            structData_Task.Index = pair.Key;
            Tab1DailyContext[xx].Refresh(structData_Task,0);
            xx++;
        }

        
    }

    private void GrowContext_Init()
    {
        if (Tab2GrowContext_flag==false)
        {
            Tab2GrowContext_flag = true;
        }
        else
        {
            return;
        }

        var logic = new TaskLogic();
        logic.TaskLogic_GrowUPTask_Init(false);

        if (Tab2GrowContext != null) Tab2GrowContext.Clear();

        int xx = 0;

        foreach (var pair in ConfigDataT<GrowMissionData>.dataMap)
        {
            Tab2GrowContext.Add(AddElement<UITaskDot>
                (TabOneChildList[1].gameObject, string.Format("Child2Info{0}", xx)));
            Tab2GrowContext[xx].gameObject.SetActive(true);

            var xdata = new KeyValuePair<int, int>();
            foreach (var reward in ConfigDataT<GrowMissionData>.dataMap[pair.Key].reward)
            {
                xdata = reward;
                break;
            }

            var structData_Task = new TaskDotStruct();
            structData_Task.Path = "Image/TaskPanel/";
            structData_Task.TaskIcon = ConfigDataT<GrowMissionData>.dataMap[pair.Key].missionIcon;
            structData_Task.TaskTip = ConfigDataT<GrowMissionData>.dataMap[pair.Key].missionContent;
            structData_Task.GetProp = xdata.Key.ToString();
            structData_Task.GetPropCount = xdata.Value.ToString();
            structData_Task.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[pair.Key];
            structData_Task.ProcessMax = ConfigDataT<GrowMissionData>.dataMap[pair.Key].parameter;
            structData_Task.ButtonState =
                (BtnState) DataCenter.Instance.PlayerData.TaskState[pair.Key]; 
            structData_Task.Index = pair.Key;
            Tab2GrowContext[xx].Refresh(structData_Task,0);
            xx++;
        }
    }

    

    private void AchieveContext_Init()
    {
        if (Tab3AchieveContext_flag==false)
        {
            Tab3AchieveContext_flag = true;
        }
        else
        {
            return;
        }
        
        var logic = new TaskLogic();
        logic.TaskLogic_AchievementTask_Init(false);

        if (Tab3AchieveContext != null) Tab3AchieveContext.Clear();

        int xx = 0;
        foreach (var pair in ConfigDataT<RecordMissionData>.dataMap)
        {
            if (DataCenter.Instance.PlayerData.TaskState[pair.Key] == 2) continue;

            if (ConfigDataT<RecordMissionData>.dataMap[pair.Key].forntId == 0)
            {
                if (DataCenter.Instance.PlayerData.TaskState[pair.Key] != 2)
                {
                    AchieveContext_Funtion(xx, pair.Key);
                    xx++;
                }
                continue;
            }
            
            if (DataCenter.Instance.PlayerData.TaskState[
                    ConfigDataT<RecordMissionData>.dataMap[pair.Key].forntId] == 2 &&
                DataCenter.Instance.PlayerData.TaskState[pair.Key] != 2)
            {
                AchieveContext_Funtion(xx, pair.Key);
                xx++;
            }
        }
    }
    
    
    public void AchieveContext_Funtion(int Context_i,int dayMissionKey)
    {
        Tab3AchieveContext.Add(AddElement<UITaskDot>
            (TabOneChildList[2].gameObject, string.Format("Child3Info{0}", Context_i)));
        Tab3AchieveContext[Context_i].gameObject.SetActive(true);

        var xData = new KeyValuePair<int, int>();
        foreach (var reward in ConfigDataT<RecordMissionData>.dataMap[dayMissionKey]
            .reward)
        {
            xData = reward;
            break;
        }

        var structData_Task = new TaskDotStruct();
        structData_Task.Path = "Image/TaskPanel/";
        structData_Task.TaskIcon = ConfigDataT<RecordMissionData>.dataMap[dayMissionKey]
            .missionIcon;
        structData_Task.TaskTip = ConfigDataT<RecordMissionData>.dataMap[dayMissionKey]
            .missionContent;
        structData_Task.GetProp = xData.Key.ToString();
        structData_Task.GetPropCount = xData.Value.ToString();
        structData_Task.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[dayMissionKey];
        structData_Task.ProcessMax = ConfigDataT<RecordMissionData>.dataMap[dayMissionKey]
            .parameter;
        structData_Task.ButtonState =
            (BtnState) DataCenter.Instance.PlayerData.TaskState[dayMissionKey]; 
        structData_Task.Index = dayMissionKey;

        Tab3AchieveContext[Context_i].Refresh(structData_Task,0);
    }
    
    
    
    public void TabOnlyUse(int id)
    {
        TabOnlyClean();
        TabOnlyOneCanUse = TabOnlyOneCanUse | (1 << id);
    }
    public bool TabOnlyCheck(int id)
    {
        return ((TabOnlyOneCanUse & (1 << id)) > 0);
    }
    public void TabOnlyClean()
    {
        TabOnlyOneCanUse = TabOnlyOneCanUse & (~7);
    }
    
    private void TabCC()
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
        xdata = Convert.ToInt32(data);
        if (xdata == 0)
        {
            DailyTaskTabCall();
        }
        else if (xdata == 1)
        {
            GrowTacksTabCall();
        }
        else if (xdata == 2)
        {
            AchieveTacksTabCall();
        }
    }

    public void DailyTaskTabCall()
    {
        DailyContext_Init();
        TabOnlyUse(0);
        TabCC();
        TabHandleTip();
    }

    public void GrowTacksTabCall()
    {
        GrowContext_Init();
        TabOnlyUse(1);
        TabCC();
        TabHandleTip();
    }

    public void AchieveTacksTabCall()
    {
        AchieveContext_Init();
        TabOnlyUse(2);
        TabCC();
        TabHandleTip();
    }




    private void TabControl_Part(GameObject go)
    {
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
        if (val.ID == 3110&&
            val.SubMode == EnumDataDef.GameOtherInfo.TaskInfo)
        {
            TabHandleTip();
        }
    }


}
#endregion
