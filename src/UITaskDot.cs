/*
 * TaskDotStruct carries one task row's data: icon key, tip text, reward prop id and count,
 * progress, button state and index. UITaskDot caches its child transforms in OnCreate, then
 * Refresh fills them from a TaskDotStruct and keeps the struct, its button state and its index for
 * ButtonClick. With activityMode 0 it uses the task sprite set and the GoFinish/CanGet/HadGet
 * states; any other mode loads sprites by path and offsets the state value by 3 to compare it with
 * the BtnGame states. A click dispatches on ButtonState, and claiming shows a GetPropPanel and may
 * reload the row with a follow-up record mission.
 */
using UnityEngine;
using UGUI;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class TaskDotStruct : AbstractStruct
{
    /// <summary>
    /// Prefix for the reward sprite path in activity mode, joined directly to GetProp.
    /// </summary>
    public string Path;
    /// <summary>
    /// Left empty, Refresh keeps the icon sprite already shown; it must not be null, since Refresh
    /// calls Equals on it.
    /// </summary>
    public string TaskIcon = string.Empty;
    public string TaskTip;
    /// <summary>
    /// Prop id as text; ButtonClick parses it with int.Parse, so it must be numeric when a reward
    /// is claimed.
    /// </summary>
    public string GetProp;
    public string GetPropCount;
    /// <summary>
    /// A ProcessMax of -1 makes Refresh skip the whole progress block.
    /// </summary>
    public int ProcessCur = -1;
    public int ProcessMax = -1;
    /// <summary>
    /// Refresh may overwrite this with BtnCanGet when ProcessMax is 0.
    /// </summary>
    public BtnState ButtonState;
    /// <summary>
    /// Passed to TaskLogic and used as the key into RecordMissionData.
    /// </summary>
    public int Index;
}

public class UITaskDot : UIElement
{
    //左侧图标
    private Transform AchieveImg;
    //成就文本
    private Transform AchieveTxt;
    //进程条
    private Transform ProcessSlider;
    //进程文本
    private Transform ProcessTxt;
    //右侧图标
    private Transform ObtainImg;
    //右侧数量
    private Transform ObtainTxt;
    //Btn
    private Transform GetBtn;

    /// <summary>
    /// Last struct passed to Refresh; ButtonClick reads GetProp, GetPropCount and Index from it.
    /// </summary>
    private TaskDotStruct Taskstruct;

    /// <summary>
    /// Public copies set by Refresh; ButtonClick reads ButtonState and index.
    /// </summary>
    public int ProcessCur;
    public int ProcessMax;
    public int index;
    public BtnState ButtonState;


    //Animate
    private bool Animateinited = false;
    /// <summary>
    /// Scale endpoints for the button tween; OnButtonDown plays it in reverse, while OnButtonUp and
    /// OnExit play it forward.
    /// </summary>
    private Vector3 fromSize = new Vector3(0.9f, 0.9f, 0.9f);
    private Vector3 toSize = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// Taken from GetBtn in InitAnimate.
    /// </summary>
    private UITweenScale tweenScale;

    protected override void OnCreate()
    {
        base.OnCreate();

        // Every child path must exist; a missing one leaves a null field that throws on first use.
        AchieveImg = transform.Find("AchieveImg/Image");
        AchieveTxt = transform.Find("AchieveTxt");
        ProcessSlider = transform.Find("ProcessSlider");
        ProcessTxt = transform.Find("ProcessTxt");
        ObtainImg = transform.Find("ObtainImg");
        ObtainTxt = transform.Find("ObtainTxt");
        GetBtn = transform.Find("GetBtn");

        // ButtonClick still checks the sender's name, so it only acts for an object named GetBtn.
        EventTriggerListener.Get(GetBtn.gameObject).onClick = ButtonClick;

        // Runs after GetBtn is found, because InitAnimate reads its components.
        InitAnimate();
    }

    public void Refresh(TaskDotStruct taskDotStruct,int activityMode = 0)
    {
        // Stored by reference, so the ButtonState change below also reaches the caller's struct.
        Taskstruct = taskDotStruct;

        Sprite spr = null;

        if (!taskDotStruct.TaskIcon.Equals(string.Empty))
        {

            // Any key not listed falls back to the AchieveImg52001 sprite.
            switch (taskDotStruct.TaskIcon)
            {
                case "52001":
                    spr = SpriteSomeThing.Instance.AchieveImg52001;
                    break;
                case "52002":
                    spr = SpriteSomeThing.Instance.AchieveImg52002;
                    break;
                case "52003":
                    spr = SpriteSomeThing.Instance.AchieveImg52003;
                    break;
                case "52005":
                    spr = SpriteSomeThing.Instance.AchieveImg52005;
                    break;
                case "52006":
                    spr = SpriteSomeThing.Instance.AchieveImg52006;
                    break;
                case "52107":
                    spr = SpriteSomeThing.Instance.AchieveImg52107;
                    break;
                case "52243":
                    spr = SpriteSomeThing.Instance.AchieveImg52243;
                    break;
                case "52261":
                    spr = SpriteSomeThing.Instance.AchieveImg52261;
                    break;
                case "52269":
                    spr = SpriteSomeThing.Instance.AchieveImg52269;
                    break;
                case "52277":
                    spr = SpriteSomeThing.Instance.AchieveImg52277;
                    break;
                case "52109":
                    spr = SpriteSomeThing.Instance.AchieveImg52109;
                    break;
                case "52112":
                    spr = SpriteSomeThing.Instance.AchieveImg52112;
                    break;
                case "52305":
                    spr = SpriteSomeThing.Instance.AchieveImg52305;
                    break;
                case "52113":
                    spr = SpriteSomeThing.Instance.AchieveImg52113;
                    break;
                case "52115":
                    spr = SpriteSomeThing.Instance.AchieveImg52115;
                    break;
                case "52117":
                    spr = SpriteSomeThing.Instance.AchieveImg52117;
                    break;
                case "52119":
                    spr = SpriteSomeThing.Instance.AchieveImg52119;
                    break;
                case "52121":
                    spr = SpriteSomeThing.Instance.AchieveImg52121;
                    break;
                case "52373":
                    spr = SpriteSomeThing.Instance.AchieveImg52373;
                    break;
                default:
                    spr = SpriteSomeThing.Instance.AchieveImg52001;
                    break;
            }

            AchieveImg.GetComponent<Image>().overrideSprite = spr;

        }
        AchieveTxt.GetComponent<Text>().text = taskDotStruct.TaskTip;

        // In mode 0 only GetProp "10041" and "10042" get a sprite; any other value sets
        // overrideSprite to null, so the Image shows its base sprite.
        if (activityMode == 0)
        {
            Sprite obtainSprite = null;
            switch (taskDotStruct.GetProp)
            {
                case "10041":
                    obtainSprite = SpriteSomeThing.Instance.ObtainImg10041;
                    break;
                case "10042":
                    obtainSprite = SpriteSomeThing.Instance.ObtainImg10042;
                    break;
            }

            ObtainImg.GetComponent<Image>().overrideSprite = obtainSprite;

        }
        else
        {
            // e.g. Path "Image/TaskPanel/" and GetProp "10041" load "Image/TaskPanel/10041".
            ObtainImg.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(taskDotStruct.Path + taskDotStruct.GetProp);
        }
        
        // A count of "5" shows as "x5".
        ObtainTxt.GetComponent<Text>().text = "x" + taskDotStruct.GetPropCount;

        // When skipped, the text, slider and public ProcessCur/ProcessMax keep the values from the
        // previous Refresh.
        if(taskDotStruct.ProcessMax != -1)
        {
            ProcessMax = taskDotStruct.ProcessMax;

            // Clamps progress to the maximum: current 12 and max 10 give 10, text "10/10" and
            // slider 1.
            ProcessCur = taskDotStruct.ProcessMax < taskDotStruct.ProcessCur ? taskDotStruct.ProcessMax : taskDotStruct.ProcessCur;

            // A zero maximum hides the text and skips the slider so there is no division by zero;
            // the slider keeps its old value.
            if (taskDotStruct.ProcessMax == 0)
            {
                ProcessTxt.gameObject.SetActive(false);
            }
            else
            {
                ProcessTxt.gameObject.SetActive(true);
                ProcessTxt.GetComponent<Text>().text = ProcessCur.ToString() + "/" + ProcessMax.ToString();
                // The float cast is needed; 3 and 10 give 0.3 rather than integer 0.
                ProcessSlider.GetComponent<Slider>().value = (float)ProcessCur / ProcessMax;
            }

            // A zero-max task counts as claimable unless it was already claimed; the change is
            // written into the struct itself.
            if (taskDotStruct.ProcessMax == 0 && taskDotStruct.ButtonState != BtnState.BtnHadGet)
            {
                taskDotStruct.ButtonState = BtnState.BtnCanGet;
            }
        }

        Sprite BtnSpr = null;
        if (activityMode == 0)
        {
            ButtonState = taskDotStruct.ButtonState;


            if (ButtonState == BtnState.BtnGoFinish)
            {
                BtnSpr = SpriteSomeThing.Instance.BtnGoFinishImg;
            }
            else if (ButtonState == BtnState.BtnCanGet)
            {
                BtnSpr = SpriteSomeThing.Instance.BtnCanGetImg;
                // Claimable rows move to the top of the parent and claimed rows to the bottom;
                // GoFinish rows keep their place.
                transform.SetAsFirstSibling();
            }
            else if (ButtonState == BtnState.BtnHadGet)
            {
                BtnSpr = SpriteSomeThing.Instance.BtnHadGetImg;
                transform.SetAsLastSibling();
            }
            GetBtn.GetComponent<Image>().overrideSprite = BtnSpr;

        }
        else
        {
            // If the shifted value matches none of the three game states, BtnSpr stays null.
            this.ButtonState = (BtnState)((int)taskDotStruct.ButtonState + 3);
            
            if (ButtonState == BtnState.BtnGameIn)
            {
                BtnSpr = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/BtnGameIn");
            }
            else if (ButtonState == BtnState.BtnGameCanGet)
            {
                BtnSpr = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/BtnGameCanGet");
            }
            else if (ButtonState == BtnState.BtnGameHadGet)
            {
                BtnSpr = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/BtnGameHadGet");
            }
            GetBtn.GetComponent<Image>().overrideSprite = BtnSpr;
        }

        index = taskDotStruct.Index;

    }

    public void ButtonClick(GameObject go)
    {
        // The guard ties the handler to the GetBtn object registered in OnCreate.
        if (go.name.Equals("GetBtn"))
        {
            if (ButtonState == BtnState.BtnGoFinish)
            {
                new TaskLogic().TaskLogicIndexGoTo(index);
            }
            else if (ButtonState == BtnState.BtnCanGet)
            {

                //记录下来
                new TaskLogic().TaskLogicCanGetProp(index);

                // The state changes before the panel opens, so a second click lands in the
                // BtnHadGet branch and does nothing.
                ButtonState = BtnState.BtnHadGet;
                GetBtn.GetComponent<Image>().overrideSprite = SpriteSomeThing.Instance.BtnHadGetImg;
                Dictionary<int, int> Reward = new Dictionary<int, int>();
                // int.Parse throws if GetProp or GetPropCount is not numeric text.
                Reward.Add(int.Parse(Taskstruct.GetProp), int.Parse(Taskstruct.GetPropCount));
                // Climbs exactly five parents to reach TaskPanel; a change in hierarchy depth
                // makes GetComponent return null and this line throw.
                transform.parent.parent.parent.parent.parent.GetComponent<TaskPanel>().TabHandleTip();
                ShowPanel<GetPropPanel>(new GetPropContextInfo(Reward, "Image/CommonIcon/", "TitleCongratulationsGet"));

                // When the claimed mission names a nonzero backId, this row is reused to show that
                // follow-up mission.
                if (ConfigDataT<RecordMissionData>.dataMap.ContainsKey(Taskstruct.Index) && ConfigDataT<RecordMissionData>.dataMap[Taskstruct.Index].backId != 0)
                {
                    int backIndex = ConfigDataT<RecordMissionData>.dataMap[Taskstruct.Index].backId;
                    KeyValuePair<int, int> RecordKeyValue = new KeyValuePair<int, int>();
                    // Only the first reward pair is used; an empty reward leaves the default pair,
                    // giving GetProp "0" and count "0".
                    foreach (KeyValuePair<int, int> pair in ConfigDataT<RecordMissionData>.dataMap[backIndex].reward)
                    {
                        RecordKeyValue = pair;
                        break;
                    }

                    TaskDotStruct RecordTaskDotStruct = new TaskDotStruct();
                    RecordTaskDotStruct.Path = "Image/TaskPanel/";
                    RecordTaskDotStruct.TaskIcon = ConfigDataT<RecordMissionData>.dataMap[backIndex].missionIcon;
                    RecordTaskDotStruct.TaskTip = ConfigDataT<RecordMissionData>.dataMap[backIndex].missionContent;
                    RecordTaskDotStruct.GetProp = RecordKeyValue.Key.ToString();
                    RecordTaskDotStruct.GetPropCount = RecordKeyValue.Value.ToString();
                    // Progress and state for the follow-up come from the player data, indexed by
                    // backIndex.
                    RecordTaskDotStruct.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[backIndex];
                    RecordTaskDotStruct.ProcessMax = ConfigDataT<RecordMissionData>.dataMap[backIndex].parameter;
                    RecordTaskDotStruct.ButtonState = (BtnState)DataCenter.Instance.PlayerData.TaskState[backIndex];
                    RecordTaskDotStruct.Index = backIndex;
                    // Mode 0 re-sorts the row and resets Taskstruct, ButtonState and index to the
                    // follow-up mission.
                    Refresh(RecordTaskDotStruct, 0);
                }


            }
            else if (ButtonState == BtnState.BtnHadGet)
            {
                //不做任何处理
            }
            else if(ButtonState == BtnState.BtnGameIn)
            {
                //不做任何处理
            }
            else if(ButtonState == BtnState.BtnGameCanGet)
            {
                // Set first so further clicks fall into the BtnGameHadGet branch, which does
                // nothing.
                ButtonState = BtnState.BtnGameHadGet;
                GetBtn.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/BtnGameHadGet");
                //更新获得的信息
                new TaskLogic().ActivityFifthCanGet(index);
                Dictionary<int, int> CanChangePropList = new Dictionary<int, int>();
                //获取任务中的物品
                int CanChangePropID = int.Parse(Taskstruct.GetProp);
                //如果是那些组包的话
                if (CombinationPackage(CanChangePropID))
                {
                    // For package ids the panel shows the shop's getItem dictionary, reached
                    // through the prop's searchShopID.
                    CanChangePropList = ConfigDataT<Shopdata>.dataMap[ConfigDataT<PropData>.dataMap[CanChangePropID].searchShopID].getItem;
                }
                else
                {
                    // Any other prop is shown as a single entry with the parsed count.
                    CanChangePropList.Add(int.Parse(Taskstruct.GetProp), int.Parse(Taskstruct.GetPropCount));
                }

                ShowPanel<GetPropPanel>(new GetPropContextInfo(CanChangePropList, "Image/CommonIcon/", "TitleCongratulationsGet"));
            }
            else if(ButtonState == BtnState.BtnGameHadGet)
            {

            }
        }
    }

    private void InitAnimate()
    {

        // Guards against adding the tween settings and listeners twice.
        if(Animateinited)
        {
            return;
        }

        // The as cast gives null if GetBtn has no UITweenScale, and the next line then throws.
        tweenScale = GetBtn.GetComponent(typeof(UITweenScale)) as UITweenScale;

        tweenScale.from = fromSize;
        tweenScale.to = toSize;
        // A 0.1 second tween that ignores the time scale, so it still plays while the game's time
        // scale is changed.
        tweenScale.duration = 0.1f;
        tweenScale.ignoreTimeScale = true;
        tweenScale.withoutCurve = true;
        tweenScale.method = UITweenerBase.Method.BackIn;
        // These assignments replace any handler already set on these events.
        EventTriggerListener.Get(GetBtn.gameObject).onExit = OnExit;
        EventTriggerListener.Get(GetBtn.gameObject).onDown = OnButtonDown;
        EventTriggerListener.Get(GetBtn.gameObject).onUp = OnButtonUp;

        Animateinited = true;
    }

    private void OnExit(GameObject go)
    {
        tweenScale.PlayForward();
    }

    private void OnButtonUp(GameObject go)
    {
        tweenScale.PlayForward();
    }

    private void OnButtonDown(GameObject go)
    {
        tweenScale.PlayReverse();
    }

    //直接升级或者获得
    private void GetGiftProp(KeyValuePair<int, int> reward)
    {
        //如果是组包
        if (CombinationPackage(reward.Key))
        {
            // A package is expanded only when its searchShopID is nonzero and the count is exactly
            // 1; otherwise nothing is added.
            if(ConfigDataT<PropData>.dataMap[reward.Key].searchShopID != 0 && reward.Value == 1)
            {
                PlayerData playerdata = DataCenter.Instance.PlayerData;
                Dictionary<int, int> ContentList = ConfigDataT<Shopdata>.dataMap[ConfigDataT<PropData>.dataMap[reward.Key].searchShopID].getItem;
                foreach (KeyValuePair<int, int> pair in ContentList)
                {
                    playerdata.AllAdd(pair.Key, pair.Value);
                }
            }
        }
        else
        {
            // A non-package reward is added as one entry through AllAdd.
            Dictionary<int, int> ContentList = new Dictionary<int, int>();
            ContentList.Add(reward.Key, reward.Value);
            PlayerData playerdata = DataCenter.Instance.PlayerData;
            foreach (KeyValuePair<int, int> pair in ContentList)
            {
                playerdata.AllAdd(pair.Key, pair.Value);
            }
        }

    }

    private bool CombinationPackage(int PropID)
    {
        // Inclusive range: 11011 and 11021 return true, 11022 returns false.
        if (PropID >= 11011 && PropID <= 11021)
        {
            return true;
        }
        return false;
    }
    //组包中的券
    private bool BillPackage(int PropID)
    {
        // Inclusive range between the int values of the Bill10 and Bill100 enum members.
        if (PropID >= (int)EnumDataDef.PropDataName.Bill10 && PropID <= (int)EnumDataDef.PropDataName.Bill100)
        {
            return true;
        }
        return false;
    }
}
