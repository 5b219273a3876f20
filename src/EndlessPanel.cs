/*
 * Shows a window of endless-mode tasks as a scrollable tower of clickable items, a detail board
 * for the selected task, and the weekly and all-time high scores. On each show, OnShow picks the
 * selected id, builds the tower once with InitTower, sizes and scrolls the content, fills the
 * board and refreshes the scores. Task state comes from PlayerData.EndlessState, keyed by task id,
 * and targets and rewards come from MissionNoEndData. Clicking an item moves the selection and
 * redraws the board, and claiming a reward grants it and sets the task's state to 3.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text;

public class EndlessPanel : UIBoxBase
{
    private RawImage IdleRawImg;
    private RenderIdleUnit IdleUnit;
    private BetterScroll TowerScroll;
    private GameObject TaskCont;
    private GameObject LockTag;
    private GameObject GainedTag;

    private Slider TaskSlider;
    private UIText TaskDsc;
    private UIButton GainRewBtn;
    private UIImage RewType;
    private UIText RewValue;

    private UIText HighScore;
    private UIText WeeklyScore;

    /// <summary>
    /// Id of the selected task, where 0 means none has been chosen yet and OnShow then takes
    /// PlayerData.curEndlessTaskID. The value survives hides, so a later show keeps the last
    /// clicked task.
    /// </summary>
    private int curSelectTaskID = 0;

    /// <summary>
    /// Button for one task in the tower. It draws its own progress from PlayerData and reports
    /// clicks to the panel through onTaskClick.
    /// </summary>
    private class UITaskItem : UIButton
    {
        public delegate void TaskDelegate(UITaskItem task);
        public TaskDelegate onTaskClick;
        private UIText CountNum;
        public int id;
        private bool isOnSelect;
        private int state;

        private UIImage AchieveImg;
        private Slider TaskSlider;
        private UIText TaskText;
        private UIText AchieveTxt;
        private GameObject Finish;

        private const string TaskIconPath = "Image/EndlessPanel/{0}";
        private const string OnSelectTaskIconPath = "Image/EndlessPanel/{0}0";

        public UITaskItem()
        {

        }

        protected override void OnCreate()
        {
            // Binds the button's onDown delegate to OnTaskClick, which forwards to onTaskClick
            // when a handler is set.
            onDown = new VoidDelegate(OnTaskClick);
            isOnSelect = false;

            CountNum = GetElement<UIText>("CountNum");
            TaskText = GetElement<UIText>("TaskText");
            AchieveTxt = GetElement<UIText>("AchieveTxt");
            AchieveImg = GetElement<UIImage>("AchieveImg/Image");
            TaskSlider = base.transform.FindChild("ProcessSlider").GetComponent<Slider>();
            Finish = base.transform.FindChild("Finish").gameObject;
        }

        //设置当前ID和对应的达成状态
        public void SetTaskState(int taskID, int TaskState)
        {
            id = taskID;
            state = TaskState;

            // The icon takes two lookups: first the task's missionTypeId, then that type's
            // missionIcon, which gives a path of Image/TaskPanel/ followed by that number.
            int missionTypeID = ConfigDataT<MissionNoEndData>.dataMap[id].missionTypeId;
            int mapIconID = ConfigDataT<NoendMissionType>.dataMap[missionTypeID].missionIcon;

            StringBuilder path = new StringBuilder();
            path.Append("Image/TaskPanel/");
            path.Append(mapIconID);

            AchieveImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(path.ToString()));

            // The display reads the state again from EndlessState rather than using TaskState.
            // State 0 shows an empty bar, and state 3 shows a full bar with 100%. Other values
            // above 1 fill the slider without touching the text, and anything else shows live
            // progress.
            int curState = DataCenter.Instance.PlayerData.EndlessState[id];

            if (curState == 0)
            {
                TaskSlider.value = 0f;
                TaskText.SetText("0%");
            }
            else if (curState == 3)
            {
                TaskSlider.value = 1f;
                TaskText.SetText("100%");
            }
            else if (curState > 1)
            {
                TaskSlider.value = 1f;
            }
            else
            {
                // Live progress is CurEndlessTaskCnt divided by the task's parameter. The slider
                // is capped at 1, while the text uses the uncapped ratio truncated to an integer;
                // for example, a count of 7 with a parameter of 10 gives 0.7 and 70%.
                int parameter = ConfigDataT<MissionNoEndData>.dataMap[id].parameter;
                int count = DataCenter.Instance.PlayerData.CurEndlessTaskCnt;
                float per = (float)count / parameter;
                TaskSlider.value = (per > 1) ? 1 : per;
                per *= 100;
                TaskText.SetText(((int)per).ToString() + "%");
            }

            AchieveTxt.SetText(ConfigDataT<MissionNoEndData>.dataMap[id].missionContent);
            RefreshUI();
        }

        public void OnTaskClick(GameObject go)
        {
            if (onTaskClick != null)
            {
                onTaskClick(this);
            }
        }

        /// <summary>
        /// Sets the order-number label, and shows the Finish mark only when the stored state is 3.
        /// </summary>
        private void RefreshUI()
        {
            StringBuilder path = new StringBuilder();
            path.AppendFormat(isOnSelect ? OnSelectTaskIconPath : TaskIconPath, ConfigDataT<MissionNoEndData>.dataMap[id].missionIcon);

            CountNum.SetText(ConfigDataT<MissionNoEndData>.dataMap[id].order.ToString());
            Finish.SetActive(DataCenter.Instance.PlayerData.EndlessState[id] == 3);
        }

        /// <summary>
        /// Stores the selection flag and redraws the item, so the label and the Finish mark are
        /// refreshed as well.
        /// </summary>
        public void SetTaskSelect(bool isOnSelect)
        {
            this.isOnSelect = isOnSelect;
            RefreshUI();
        }

        /// <summary>
        /// Shows or hides the Finish mark directly, without reading the stored state.
        /// </summary>
        public void SetFinishActive(bool open)
        {
            Finish.SetActive(open);
        }
    }

    /// <summary>
    /// Item whose details the board shows. It stays null until InitTower or a click selects one.
    /// </summary>
    private UITaskItem curSelectTask;
    /// <summary>
    /// Template under the scroll content that InitTower passes to AddElement for every task item.
    /// </summary>
    private UIElement TaskItem;

    /// <summary>
    /// Items built by InitTower. A non-empty list means the tower has already been built.
    /// </summary>
    private List<UITaskItem> TowerTasks;

    RectTransform contentRect;
    public int Space = 0;

    /// <summary>
    /// Lowest task id of the displayed window. InitTower sets it and SortTowerTasks reads it to
    /// centre the selection.
    /// </summary>
    private int ThisTask = 0;

    /// <summary>
    /// Caches child components by hierarchy path, so these child names must exist in the panel.
    /// Also binds the button handlers.
    /// </summary>
    protected override void OnCreate()
    {
        curSelectTask = null;
        TowerTasks = new List<UITaskItem>();

        IdleRawImg = this.transform.Find("IdleRawImg").GetComponent<RawImage>();

        TowerScroll = this.transform.Find("TowerScroll").GetComponent<BetterScroll>();

        Transform trsTask = this.transform.Find("TaskBoard");
        TaskCont = trsTask.Find("TaskCont").gameObject;
        LockTag = trsTask.Find("LockTag").gameObject;
        GainedTag = trsTask.Find("GainGrid/GainedTag").gameObject;

        HighScore = GetElement<UIText>("Score/HighScore");
        WeeklyScore = GetElement<UIText>("Score/WeeklyScore");

        TaskSlider = TaskCont.transform.Find("TaskSlider").GetComponent<Slider>();
        TaskDsc = GetElement<UIText>("TaskBoard/TaskCont/Dsc");
        RewType = GetElement<UIImage>("TaskBoard/GainGrid/RewType");
        RewValue = GetElement<UIText>("TaskBoard/GainGrid/RewValue");
        GainRewBtn = GetElement<UIButton>("TaskBoard/GainGrid/GainRewBtn");
        GainRewBtn.OnBindEventClick(OnClickGain);

        GetElement<UIButton>("StartBtn").OnBindEventClick(OnClickStart);
        GetElement<UIButton>("CharaBtn").OnBindEventClick(OnClickChara);
        GetElement<UIButton>("PetBtn").OnBindEventClick(OnClickPet);
        GetElement<UIButton>("BackBtn").OnBindEventClick(OnClickBack);

        contentRect = this.transform.Find("TowerScroll/Content").GetComponent<RectTransform>();
        TaskItem = GetElement<UIElement>("TowerScroll/Content/TaskItem0");

        Beselected = this.transform.FindChild("Beselected");
    }

    //Gain Endless Rew
    private void OnClickGain(GameObject go)
    {
        // GainReward grants the reward and sets the state to 3 first. SetTaskBoard then reads 3,
        // which hides the gain button and the reward icon, and the Finish mark is shown last.
        GainReward();
        SetTaskBoard();
        curSelectTask.SetFinishActive(true);
    }

    /// <summary>
    /// Adds the configured reward to PlayerData, shows it in GetPropPanel, then marks the task as
    /// claimed.
    /// </summary>
    private void GainReward()
    {
        int taskID = curSelectTask.id;

        int rewardType = ConfigDataT<MissionNoEndData>.dataMap[taskID].rewardType;
        int rewardValue = ConfigDataT<MissionNoEndData>.dataMap[taskID].rewardValue;

        DataCenter.Instance.PlayerData.AllAdd(rewardType, rewardValue);

        Dictionary<int, int> prop = new Dictionary<int, int>();
        prop.Add(rewardType, rewardValue);
        GetPropContextInfo getPropInfo = new GetPropContextInfo(prop, "Image/CommonIcon/", "TitleCongratulationsGet");
        this.ShowPanel<GetPropPanel>(getPropInfo);

        //EndlessState change to gained
        FinishEndlessTask();
    }

    /// <summary>
    /// Sets the selected task's state to 3 only if EndlessState already holds its id, then assigns
    /// pd back through DataCenter.
    /// </summary>
    public void FinishEndlessTask()
    {
        PlayerData pd = DataCenter.Instance.PlayerData;

        int TaskID = curSelectTask.id;

        if (pd.EndlessState.ContainsKey(TaskID))
        {
            pd.EndlessState[TaskID] = 3;
        }

        DataCenter.Instance.PlayerData = pd;
    }

    protected override void OnShow()
    {
        base.OnShow();

        this.HidePanel<RushModPanel>();

        if (curSelectTaskID == 0)
        {
            curSelectTaskID = DataCenter.Instance.PlayerData.curEndlessTaskID;
        }

        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        this.ShowPanel<CommonPanel>();

        //ui show
        InitTower();

        //sort
        SortTowerTasks();

        //set data
        SetTaskBoard();

        SetScore();
    }

    //Init Towers
    private void InitTower()
    {
        // The tower is built once per panel. Later shows keep the existing items and their drawn
        // progress, because SetTaskState is not called again.
        if(TowerTasks.Count != 0)
        {
            return;
        }

        PlayerData pd = DataCenter.Instance.PlayerData;

        TowerTasks.Clear();
        // The template is moved under the content and activated while AddElement uses it.
        // Afterwards it is deactivated and parked under IdleRawImg, outside the tower content.
        TaskItem.transform.SetParent(contentRect.transform, false);
        TaskItem.gameObject.SetActive(true);

        // The window is centred on the selection: it starts four ids below it, clamped to
        // 52501..52600, and covers nine ids. A selection of 52510 starts the window at 52506 and
        // shows 52506..52514, while 52502 is clamped to show 52501..52509.
        ThisTask = curSelectTaskID - 4;
        ThisTask = Mathf.Clamp(ThisTask, 52501, 52600);

        // Items are added in the dictionary's enumeration order, and each one is named after its
        // configured order value.
        foreach (var item in pd.EndlessState)
        {
            if (item.Key >= ThisTask && item.Key <= ThisTask + 8)
            {
                StringBuilder name = new StringBuilder(); name.AppendFormat("TaskItem{0}", ConfigDataT<MissionNoEndData>.dataMap[item.Key].order);
                UITaskItem taskitem = AddElement<UITaskItem>(TaskItem.gameObject, name.ToString());
                taskitem.SetTaskState(item.Key, item.Value);

                //如果是id相等的就需要设置为选中
                if (taskitem.id == curSelectTaskID)
                {
                    curSelectTask = taskitem;
                    taskitem.SetTaskSelect(true);
                }

                taskitem.onTaskClick = OnClickTask;

                taskitem.Show();
                TowerTasks.Add(taskitem);
            }
        }

        TaskItem.gameObject.SetActive(false);
        TaskItem.transform.SetParent(IdleRawImg.transform, false);
    }

    //Sort Tasks
    private void SortTowerTasks()
    {
        // Content height is 139 per item plus 30, so nine items give 1281.
        contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, (TowerTasks.Count * 139) + 30);

        if (curSelectTask != null)
        {
            // A centred selection (start plus 4) gives 0.5, and each id away from the centre
            // shifts the position by 0.2; for example, start plus 5 gives 0.3.
            TowerScroll.verticalNormalizedPosition = 0.5f + (((ThisTask + 4) - curSelectTask.id) * 0.2f);
        }
    }

    /// <summary>
    /// Highlight transform. SetTaskBoard reparents it under the selected item, and OnHide moves it
    /// back under the panel.
    /// </summary>
    private Transform Beselected;

    private void SetTaskBoard()
    {
        // Logs an error and returns when no built item carries the selected id, leaving the board
        // unchanged.
        if (curSelectTask == null)
        {
            Debug.LogError ("No Such Endless Task!");
            return;
        }
        Beselected.SetParent(curSelectTask.transform, false);

        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);

        int taskID = curSelectTask.id;
        int taskState = DataCenter.Instance.PlayerData.EndlessState[taskID];
        int targetCount = ConfigDataT<MissionNoEndData>.dataMap[taskID].parameter;
        int currentCount = DataCenter.Instance.PlayerData.CurEndlessTaskCnt;

        // States above 1 show the target as reached. Otherwise the board shows the count over the
        // target; for example, 30 of 50 gives a slider of 0.6 and the text 30/50.
        if(taskState > 1)
        {
            TaskSlider.value = 1;
            TaskDsc.SetText(targetCount + "/" + targetCount);
        }
        else
        {
            float per = (float)currentCount / targetCount;
            TaskSlider.value = (per > 1) ? 1 : per;
            TaskDsc.SetText(currentCount + "/" + targetCount);
        }


        int rewardType = ConfigDataT<MissionNoEndData>.dataMap[taskID].rewardType;
        int rewardValue = ConfigDataT<MissionNoEndData>.dataMap[taskID].rewardValue;
        StringBuilder path = new StringBuilder();
        path.AppendFormat("Image/CommonIcon/{0}", rewardType);
        RewType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(path.ToString()));
        RewValue.SetText("x"+rewardValue.ToString());

        // Visibility by state: 0 shows only the lock tag, and anything above 0 shows progress.
        // Only state 2 shows the gain button, and state 3 hides the reward icon and value.
        LockTag.SetActive(taskState == 0);
        TaskCont.SetActive(taskState > 0);

        GainRewBtn.gameObject.SetActive(taskState == 2);
        RewType.gameObject.SetActive(taskState < 3);
        RewValue.gameObject.SetActive(taskState < 3);
    }

    private void SetScore()
    {
        PlayerData pd = DataCenter.Instance.PlayerData;

        // Clears the weekly best when the stored refresh time is earlier than this week's Monday
        // at 06:00.
        if (pd.EndlessRefreshTime < CheckPreScoreFreshTime())
        {
            pd.WeeklyHighScore = 0;
            DataCenter.Instance.PlayerData = pd;
        }

        WeeklyScore.SetText(pd.WeeklyHighScore.ToString());
        HighScore.SetText(pd.HistoryHighScore.ToString());
    }

    private DateTime CheckPreScoreFreshTime()
    {
        DateTime now = DateTime.Now;
        // (DayOfWeek + 6) % 7 counts the days since Monday, with Sunday counted as 6. On a
        // Wednesday the result is 2, so the date steps back to Monday, and the time is then set to
        // 06:00 local.
        now = now.AddDays(-((Convert.ToInt32(now.DayOfWeek) + 6) % 7));
        return new DateTime(now.Year, now.Month, now.Day, 6, 0, 0);
    }

    private void OnClickTask(UITaskItem taskItem)
    {
        // Clicking the already selected item does nothing, so neither the board nor the click
        // sound is replayed.
        if (taskItem == curSelectTask)
        {
            return;
        }

        if (curSelectTask != null)
        {
            curSelectTask.SetTaskSelect(false);
        }
        taskItem.SetTaskSelect(true);
        curSelectTask = taskItem;

        curSelectTaskID = taskItem.id;

        SetTaskBoard();

    }


    private void OnClickChara(GameObject go)
    {
        Hide();
        this.ShowPanel<CharacterPanel>(null, this);
    }

    private void OnClickPet(GameObject go)
    {
        Hide();
        this.ShowPanel<PetPanel>(null, this);
    }

    private void OnClickStart(GameObject go)
    {
        // StartGame is called by its name after 0.3 seconds, which lets the closing animation
        // play, so the method name must match this string.
        ShowAnimationPlay(false);

        WaitMethod("StartGame", 0.3f);
    }

    private void StartGame()
    {
        GameStateManager.Instance.ChangeGS<GSEndless>();
    }

    private void OnClickBack(GameObject go)
    {
        ShowAnimationPlay(true);

        // WaitOnBack is called by its name in the same way, after the closing animation, before
        // RushModPanel is shown.
        WaitMethod("WaitOnBack", 0.3f);
    }

    private void WaitOnBack()
    {
        Hide();
        this.ShowPanel<RushModPanel>();
    }

    protected override void OnHide()
    {
        // Returns the highlight to the panel so that it is not left under a task item.
        Beselected.SetParent(this.transform, false);
        this.HidePanel<CommonPanel>();
    }
}
