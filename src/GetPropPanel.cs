/*
 * A reward popup that lists item icons and amounts taken from a GetPropContextInfo, pauses play in
 * the GameScreen scene while it is open, and chains into follow-up panels when closed.
 * SetStateData builds one UIImageTextDot per dictionary entry into ImageTextList, and OnHide
 * removes them and clears the list so the next fill starts at index 0. Closing by clicking BG runs
 * onConfirm, hides the panel, and may reopen a daily sign gift. On hide the game resumes unless
 * PausePanel or ReBornPanel is up, and GiftManager.giftState decides which gift or energy callback
 * runs. SaveGift stores a gift id that CheckGuideStep reads to pick the next guide panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UGUI;
using UnityEngine;
using UnityEngine.UI;

public class GetPropPanel : UIBoxBase
{
    public delegate void OnGetPropSure();

    /// <summary>
    /// Parent that receives the generated ContextInfo rows; found once in OnCreate.
    /// </summary>
    private Transform tfContext;
    public OnGetPropSure onConfirm;

    /// <summary>
    /// Gift id set by SaveGift and read by CheckGuideStep; it stays 0 until SaveGift is called, and
    /// ButtonClick sets it back to 0.
    /// </summary>
    private int thisgift;

    /// <summary>
    /// Rows added by SetStateData, in the same order as the dictionary entries.
    /// </summary>
    private readonly List<UIImageTextDot> ImageTextList = new List<UIImageTextDot>();

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BG").OnBindEventClick(ButtonClick);
        tfContext = transform.Find("BG/InfoList/ContextInfo");
    }

    protected override void OnHide()
    {
        RemoveDynamicElements();
        // Dropping the callback means a later showing does not fire a confirm handler bound for an
        // earlier one.
        onConfirm = null;

        if (ImageTextList != null)
        {
            ImageTextList.Clear();
        }

        if (Application.loadedLevelName == "GameScreen")
        {
            // When the pause or rebirth panel is showing, both branches stay empty and
            // GameContinue is not called, so play remains stopped.
            if (GameStateManager.Instance.pCurrentGS.GetUIPage<PausePanel>() &&
                GameStateManager.Instance.pCurrentGS.GetUIPage<PausePanel>().pIsShow)
            {
            }
            else if (GameStateManager.Instance.pCurrentGS.GetUIPage<ReBornPanel>() &&
                     GameStateManager.Instance.pCurrentGS.GetUIPage<ReBornPanel>().pIsShow)
            {
            }
            else
            {
                Logger.Log("GiftManager.Instance.giftState = " + GiftManager.Instance.giftState);
                if (GiftManager.Instance.giftState == EnumDataDef.GiftState.PassWinUnFreeGift)
                {
                    GiftManager.Instance.ExcuteGiftOverCallBack();
                }

                GameSceneManager.Instance.GameContinue();
            }
        }

        // This check runs in any scene, not only GameScreen.
        if (GiftManager.Instance.giftState == EnumDataDef.GiftState.EnterSecondPassGift)
        {
            EnergyManager.Instance.EneryPassInfoAction();
        }

        CheckGuideStep();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Only in the battle scene is the game stopped; OnHide resumes it there under the
        // conditions it checks.
        if (Application.loadedLevelName == "GameScreen")
        {
            GameSceneManager.Instance.GameStop();
        }

        AudioManager.Instance.PlayAudio("UI_levelup", DataCenter.Instance.PlayerData.UICameraTrans);
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // data must be a GetPropContextInfo, because the as-cast gives null for any other type and
        // the foreach then throws.
        var buyPropInfo = data as GetPropContextInfo;
        var index = 0;
        foreach (var item in buyPropInfo.dictionary)
        {
            // ImageTextList[index] points at the row just added only while the list started empty,
            // which OnHide ensures; rows are named ContextInfo0, ContextInfo1 and so on.
            ImageTextList.Add(AddElement<UIImageTextDot>(tfContext.gameObject, string.Format("ContextInfo{0}", index)));
            ImageTextList[index].gameObject.SetActive(true);
            // The key is passed with the icon path prefix, and the amount is shown as text.
            ImageTextList[index].refresh("Image/CommonIcon/", item.Key, item.Value.ToString(), true, this);
            index++;
        }
    }


    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("BG"))
        {
            if (onConfirm != null)
            {
                onConfirm();
            }

            Hide();
            // Because this reset comes after Hide(), a CheckGuideStep run synchronously during
            // hiding still reads the saved id.
            thisgift = 0; //弹出奖励了  那么就让他不弹第二个奖励
            //弹出第二个普通奖励面板
            if (GameStateManager.Instance.pCurrentGS.GetUIPage<DailyPanel>() != null)
            {
                GameStateManager.Instance.pCurrentGS.GetUIPage<DailyPanel>().Hide();
                // This check runs after the DailyPanel is hidden, and its result decides whether a
                // second daily sign gift is requested.
                var isPopSecondDailyGiftPanel = DataCenter.Instance.PlayerData.DailyDayCheck(0);
                if (isPopSecondDailyGiftPanel)
                {
                   GiftManager.Instance.GetDailyOrCharaUIFirstOpenGift(EnumDataDef.GiftState.DailySignGift);
                }
            }
        }
    }

    public void CheckGuideStep()
    {
        var playerData = DataCenter.Instance.PlayerData;
        // For these saved ids, the guide check goes to SkillGiftPanel, and only when the current
        // state is in UI mode.
        if (thisgift == 42 || thisgift == 43 || thisgift == 45)
        {
            if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.UI)
            {
                GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<SkillGiftPanel>(null).CheckGuideStep();
            }
        }
        else if (playerData.GuideGroup[(int)GuideGroup.Second] == 0)
        {
            if (playerData.FinishedGuides.Contains(20))
            {
                if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.UI)
                {
                    ShowPanel<RushModPanel>(null).CheckGuideStep();
                }
            }
        }
    }


    public void SaveGift(int gift)
    {
        thisgift = gift;
    }

    public void PopGift()
    {
        // Shows SkillGiftPanel with 46 as its state data.
        ShowPanel<SkillGiftPanel>(46);
    }
}
