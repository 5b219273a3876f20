/*
 * Settings panel that ties three toggles, an about button and a redemption-code sub-panel to
 * shared click handlers. OnCreate binds every button to ButtonClick except Confirm, which goes to
 * ConfirmClick. OnShow closes the code sub-panel, shows the about button only when a SystemCaller
 * flag returns 1, and sets each toggle from PlayerData's game-control state at the same index.
 * Toggle clicks set or clear that state, and RecordPlayerData turns states 0 and 1 into the music
 * and sound flags. A matching code grants its reward once, and the grant is recorded in
 * PlayerData.CDkeyNum.
 */
using System;
using System.Collections.Generic;
using UGUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class SettingPanel : UIBoxBase
{
    private UIButtonToggleDot Toggle1;
    private UIButtonToggleDot Toggle2;
    private UIButtonToggleDot Toggle3;

    //关于我们
    private UIButton AboutBtn;

    //兑换码部分
    private string[] CDkey = new string[] { "4gas8f79", "y5sg9sy5", "fg47gf65", "lsrk21y1", "f2a3jgx6" };

    private UIButton CDkeyBtn;
    private UIButton CDkeyConfirm;
    private UIButton CDkeyCancel;
    private GameObject CDkeyPanel;
    private Text TipText;
    private Text CDkeyText;

    /// <summary>
    /// The list order matches the game-control state index, so position i is read with
    /// GameCtlStateCheck(i) in OnShow.
    /// </summary>
    private List<UIButtonToggleDot> TogList = new List<UIButtonToggleDot>();

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("Close").OnBindEventClick(ButtonClick);

        AboutBtn = GetElement<UIButton>("AboutBtn");
        AboutBtn.OnBindEventClick(ButtonClick);

        CDkeyPanel = transform.FindChild("CDkeyPanel").gameObject;
        CDkeyBtn = GetElement<UIButton>("CDkeyBtn");
        CDkeyBtn.OnBindEventClick(ButtonClick);
        CDkeyConfirm = GetElement<UIButton>("CDkeyPanel/Confirm");
        CDkeyConfirm.OnBindEventClick(ConfirmClick);
        CDkeyCancel = GetElement<UIButton>("CDkeyPanel/Cancel");
        CDkeyCancel.OnBindEventClick(ButtonClick);
        TipText = CDkeyPanel.transform.FindChild("Title").GetComponent<Text>();
        CDkeyText = CDkeyPanel.transform.FindChild("CDkey/Text").GetComponent<Text>();

        Toggle1 = GetElement<UIButtonToggleDot>("ToggleItem1");
        Toggle1.OnBindEventClick(ButtonClick);

        Toggle2 = GetElement<UIButtonToggleDot>("ToggleItem2");
        Toggle2.OnBindEventClick(ButtonClick);

        Toggle3 = GetElement<UIButtonToggleDot>("ToggleItem3");
        Toggle3.OnBindEventClick(ButtonClick);

        TogList.Add(Toggle1);
        TogList.Add(Toggle2);
        TogList.Add(Toggle3);
    }

    protected override void OnShow()
    {
        base.OnShow();
        AudioManager.Instance.PlayAudio("UI_common_open");
        // Each opening starts with the code sub-panel closed, even if it was left open when the
        // panel was hidden.
        CDkeyPanel.SetActive(false);

        if (SystemCaller.Instance.AboutInfoShow_Function() == 1)
            AboutBtn.gameObject.SetActive(true);
        else
            AboutBtn.gameObject.SetActive(false);

        for (int i = 0; i < TogList.Count; i++)
            TogList[i].RefreshToggle(DataCenter.Instance.PlayerData.GameCtlStateCheck(i));
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Applies the music state again on close, so background music follows the final toggle
        // state.
        RecordPlayerData();
    }

    /// <summary>
    /// Dispatches on the clicked object's name after playing the click sound. While the code
    /// sub-panel is active, the toggles, About and CDkeyBtn are ignored, and only Close and Cancel
    /// still act.
    /// </summary>
    public void ButtonClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("UI_common_button");

        if (go.name.Equals("Close"))
        {
            Hide();
        }
        else if (go.name.Equals("ToggleItem1") && !CDkeyPanel.activeSelf)
        {
            // The value ToggleClick returns is taken as the new state: true adds control state 0
            // and false removes it. RecordPlayerData then applies the music change at once.
            if (go.GetComponent<UIButtonToggleDot>().ToggleClick())
                DataCenter.Instance.PlayerData.GameCtlStateAdd(0);
            else
                DataCenter.Instance.PlayerData.GameCtlStateMin(0);

            RecordPlayerData();
        }
        else if (go.name.Equals("ToggleItem2") && !CDkeyPanel.activeSelf)
        {
            if (go.GetComponent<UIButtonToggleDot>().ToggleClick())
                DataCenter.Instance.PlayerData.GameCtlStateAdd(1);
            else
                DataCenter.Instance.PlayerData.GameCtlStateMin(1);

            RecordPlayerData();
        }
        else if (go.name.Equals("ToggleItem3") && !CDkeyPanel.activeSelf)
        {
            if (go.GetComponent<UIButtonToggleDot>().ToggleClick())
                DataCenter.Instance.PlayerData.GameCtlStateAdd(2);
            else
                DataCenter.Instance.PlayerData.GameCtlStateMin(2);
        }
        else if (go.name.Equals("AboutBtn") && !CDkeyPanel.activeSelf)
        {
            Hide();
            ShowPanel<AboutUSPanel>();
        }
        else if (go.name.Equals("CDkeyBtn") && !CDkeyPanel.activeSelf)
        {
            // Restarts the scale tween from its beginning so the pop-in plays every time, then
            // resets the prompt and clears the earlier input.
            CDkeyPanel.SetActive(true);
            CDkeyPanel.GetComponent<UITweenScale>().ResetToBeginning();
            CDkeyPanel.GetComponent<UITweenScale>().PlayForward();

            TipText.text = "请输入兑换码";
            CDkeyText.transform.parent.GetComponent<InputField>().text = string.Empty;
        }
        else if (go.name.Equals("Cancel"))
        {
            CDkeyPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Compares the typed text with each code, ignoring case, so a code typed in capitals still
    /// matches. The loop stops at the first match, and correctNum stays -1 when nothing matches.
    /// </summary>
    public void ConfirmClick(GameObject go)
    {
        if (go.name.Equals("Confirm"))
        {
            bool isCorrect = false;
            int correctNum = -1;
            for (int i = 0; i < CDkey.Length; i++)
            {
                if (CDkeyText.text.Equals(CDkey[i], StringComparison.OrdinalIgnoreCase))
                {
                    isCorrect = true;
                    correctNum = i;
                    break;
                }
            }

            if (isCorrect)
            {
                TipText.text = "兑换码正确";
                GetCDkeyProp(correctNum);
            }
            else
            {
                TipText.text = "兑换码错误";
            }
        }
    }

    /// <summary>
    /// Grants the reward for code index thisNumber only once. A value of 1 in CDkeyNum means the
    /// code is used, and then only the tip changes while the sub-panel stays open. Otherwise the
    /// method builds prop-id/amount pairs, adds each with AllAdd, marks the slot used, writes the
    /// data back and shows GetPropPanel with the same pairs. For example, index 2 adds 300 gold, 5
    /// diamonds and 10 energy.
    /// </summary>
    private void GetCDkeyProp(int thisNumber)
    {
        Dictionary<int, int> getProps = new Dictionary<int, int>();
        PetDataHandle petData = DataCenter.Instance.PetDataHandle;
        PlayerData playerData = DataCenter.Instance.PlayerData;

        if (playerData.CDkeyNum[thisNumber] == 1)
        {
            TipText.text = "兑换码已使用";
            return;
        }

        switch (thisNumber)
        {
            case 0:
                getProps.Add((int)EnumDataDef.PropDataName.OwnGold, 500);
                getProps.Add((int)EnumDataDef.PropDataName.OwnEnergy, 10);
                break;
            case 1:
                getProps.Add((int)EnumDataDef.PropDataName.OwnDiamond, 10);
                getProps.Add((int)EnumDataDef.PropDataName.OwnEnergy, 10);
                break;
            case 2:
                getProps.Add((int)EnumDataDef.PropDataName.OwnGold, 300);
                getProps.Add((int)EnumDataDef.PropDataName.OwnDiamond, 5);
                getProps.Add((int)EnumDataDef.PropDataName.OwnEnergy, 10);
                break;
            case 3:
                getProps.Add((int)EnumDataDef.PropDataName.OwnMagnet, 10);
                getProps.Add((int)EnumDataDef.PropDataName.OwnEnergy, 10);
                break;
            case 4:
                getProps.Add((int)EnumDataDef.PropDataName.OwnShield, 10);
                getProps.Add((int)EnumDataDef.PropDataName.OwnEnergy, 10);
                break;
        }

        foreach (var getProp in getProps)
            playerData.AllAdd(getProp.Key, getProp.Value);

        playerData.CDkeyNum[thisNumber] = 1;

        DataCenter.Instance.PlayerData = playerData;
        DataCenter.Instance.PetDataHandle = petData;
        var cinfo = new GetPropContextInfo(getProps, "Image/CommonIcon/", "TitleCongratulationsGet");
        ShowPanel<GetPropPanel>(cinfo);
        CDkeyPanel.SetActive(false);
    }

    /// <summary>
    /// Music is on when control state 0 is set and sound when state 1 is set. With music on,
    /// "UI_main" starts looping as background music only if it is not already playing, so repeated
    /// calls never restart it. With music off, it is stopped.
    /// </summary>
    private void RecordPlayerData()
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        data.IsMusicOpen = data.GameCtlStateCheck(0);
        data.IsSoundOpen = data.GameCtlStateCheck(1);

        if (data.IsMusicOpen)
        {
            if (!AudioManager.Instance.IsAudioPlaying("UI_main"))
                AudioManager.Instance.PlayAudio("UI_main", DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.BgMusic);
        }
        else
            AudioManager.Instance.StopAudio("UI_main");
    }
}
