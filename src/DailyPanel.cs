/*
 * Runs a seven-day sign-in panel. OnCreate collects seven reward slots in day order. OnShow
 * detects a new calendar day against the saved day and year, clears the daily claim flags (and the
 * seven-day progress once a full cycle is marked), saves, and then fills the slots from the
 * SDaysData config keyed 1 to 7. Clicking the sign button claims the first unclaimed slot, records
 * the state flags, grants every configured reward, saves and opens GetPropPanel. Hiding the panel
 * may hand the first-start guide on to RushModPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class DailyPanel : UIBoxBase
{
    /// <summary>
    /// The list index is the slot's day index: slot i reads config key i+1 and daily state i.
    /// </summary>
    private List<UIImageBoxDot> DailyList = new List<UIImageBoxDot>();
    private UIButtonDot2 BtnClick;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("Close").OnBindEventClick(ButtonClick);

        BtnClick = GetElement<UIButtonDot2>("BtnClick");
        BtnClick.OnBindEventClick(ButtonClick);

        DailyList.Add(GetElement<UIImageBoxDot>("Weekdays/DailyItem1"));
        DailyList.Add(GetElement<UIImageBoxDot>("Weekdays/DailyItem2"));
        DailyList.Add(GetElement<UIImageBoxDot>("Weekdays/DailyItem3"));
        DailyList.Add(GetElement<UIImageBoxDot>("Weekdays/DailyItem4"));
        DailyList.Add(GetElement<UIImageBoxDot>("Weekdays/DailyItem5"));
        DailyList.Add(GetElement<UIImageBoxDot>("Weekdays/DailyItem6"));
        // The seventh slot is fetched as UIImageBoxListDot but stored in the same list, in
        // position 6.
        DailyList.Add(GetElement<UIImageBoxListDot>("Weekdays/DailyItem7"));
    }

    protected override void OnShow()
    {
        base.OnShow();
		AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        // The sign-in guide is started only until guide First_10 is recorded as finished.
        if (!DataCenter.Instance.PlayerData.FinishedGuides.Contains((int)EnumDataDef.FinishedGuides.First_10))        //点击签到按钮
        {
            GuideManager.Instance.StartGuide(new GuidStep10SignDaily(BtnClick));
        }

        // A later day of the year or a later year counts as a new day. The year test covers the
        // new-year case, where the day of year drops back to 1.
        if (System.DateTime.Now.DayOfYear > DataCenter.Instance.PlayerData.GameDay || System.DateTime.Now.Year > DataCenter.Instance.PlayerData.GameYear)  //是否为第二天
        {
            // A new day gets the same button state and reflection material as the unclaimed branch
            // below.
            BtnClick.ShowAndHide(false);
            BtnClick.image.material = Resources.Load<Material>("Materials/UIShader/Reflection");
            
            // The seven-day progress is wiped only when both Seven and Cycle are set; otherwise
            // only today's claim flag is cleared.
            if (DataCenter.Instance.PlayerData.DailyStateCheck((int)EnumDataDef.Daily.Seven) && DataCenter.Instance.PlayerData.DailyStateCheck((int)EnumDataDef.Daily.Cycle))
            {
                DataCenter.Instance.PlayerData.DailySevenClean();
                DataCenter.Instance.PlayerData.DailyFlagClean();
            }
            else
            {
                DataCenter.Instance.PlayerData.DailyFlagClean();
            }

            // Today is stored and saved at once, so reopening the panel on the same day skips this
            // reset branch.
            DataCenter.Instance.PlayerData.GameDay = System.DateTime.Now.DayOfYear;
            DataCenter.Instance.PlayerData.GameYear = System.DateTime.Now.Year;
            DataCenter.Instance.PlayerData.SaveConfigData();
        }
        else if (DataCenter.Instance.PlayerData.DailyStateCheck((int)EnumDataDef.Daily.Flag))
        {
            BtnClick.ShowAndHide(true);
            BtnClick.image.material = null;
        }
        else
        {
            BtnClick.ShowAndHide(false);
            BtnClick.image.material = Resources.Load<Material>("Materials/UIShader/Reflection");
        }

        // Only the first six slots are filled here, and each shows just the first entry of its
        // day's reward dictionary because of the break.
        for (int i = 0; i < 6; i++)
        {
            Dictionary<int, int> dict = ConfigDataT<SDaysData>.dataMap[i + 1].reward;

            foreach (KeyValuePair<int, int> row in dict)
            {
                DailyList[i].InitInfo(row.Value, "Image/CommonIcon/" + row.Key.ToString(), DataCenter.Instance.PlayerData.DailyStateCheck(i), i, ConfigDataT<SDaysData>.dataMap[i + 1].tips, true);
                break;
            }
        }
        // The seventh slot gets a count of 0 and only the icon folder path, with day-7 tips.
        DailyList[6].InitInfo(0, "Image/CommonIcon/", DataCenter.Instance.PlayerData.DailyStateCheck(6), 6, ConfigDataT<SDaysData>.dataMap[7].tips, true);
    }

    protected override void OnHide()
    {
        base.OnHide();
        PlayerData pd = DataCenter.Instance.PlayerData;
        // The guide continues only if the first-start group is set, the second group has not
        // started, and the sign-in guide is done.
        if (pd.GuideGroup[(int)GuideGroup.FirstStart] != 0 && pd.GuideGroup[(int)GuideGroup.Second] == 0 && pd.FinishedGuides.Contains((int)EnumDataDef.FinishedGuides.First_10))
        {
            this.ShowPanel<RushModPanel>().CheckGuideStep();
        }
    }
    //界面上按钮设置
    public void ButtonClick(GameObject go)
    {
        if (go.name.Equals("Close"))
        {
			AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
            this.Hide();
        }
        else if (go.name.Equals("BtnClick"))
        {
            // Nothing happens if today's claim flag is already set.
            if (!DataCenter.Instance.PlayerData.DailyStateCheck((int)EnumDataDef.Daily.Flag))
            {
                foreach (UIImageBoxDot dailyItem in DailyList)
                {
                    // Only the first slot not already marked as claimed is taken, and the break
                    // below stops the loop after it.
                    if (!dailyItem.AlreadyGetFlag && !DataCenter.Instance.PlayerData.DailyStateCheck((int)EnumDataDef.Daily.Flag))      //奖励之前还没有领取
                    {
                        dailyItem.AlreadyGet(true);
                        Logger.Log("i.Index i=" + dailyItem.Index);

                        // The daily-state bit is the slot index, which is the same index OnShow
                        // passes to DailyStateCheck.
                        DataCenter.Instance.PlayerData.DailyStateAdd(dailyItem.Index);

                        DataCenter.Instance.PlayerData.DailyStateAdd((int)EnumDataDef.Daily.Flag);

                        // If the seven-day mark is already set, Cycle is added too. On the next
                        // new day in OnShow, that pair clears the seven-day progress.
                        if (DataCenter.Instance.PlayerData.DailyStateCheck((int)EnumDataDef.Daily.Seven))
                        {
                            DataCenter.Instance.PlayerData.DailyStateAdd((int)EnumDataDef.Daily.Cycle);
                        }

                        // Unlike the display, which shows one entry, every reward entry for the
                        // day is granted here.
                        Dictionary<int, int> itemList = ConfigDataT<SDaysData>.dataMap[dailyItem.Index + 1].reward;
                        foreach (KeyValuePair<int, int> row in itemList)
                        {
                            DataCenter.Instance.PlayerData.AllAdd(row.Key, row.Value);
                        }
                        //出获得界面
                        DataCenter.Instance.PlayerData.SaveConfigData();
                        GetPropContextInfo context = new GetPropContextInfo(itemList, "Image/CommonIcon/", "TitleTodayAward");
                        this.ShowPanel<GetPropPanel>(context);

                        // The button switches to the claimed state straight away.
                        BtnClick.ShowAndHide(true);
                        break;
                    }
                }
            }
        }
    }
}
