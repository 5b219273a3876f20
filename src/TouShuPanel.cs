/*
 * A pop-up with a close button and a button that dials the phone number shown in its own
 * "Phone/Text" label, pausing play while open in the GameScreen scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

/// <summary>
/// 游戏内投诉界面
/// </summary>
public class TouShuPanel : UIBoxBase
{
    private UIButton CloseBtn;           //关闭
    private UIButton TouShuUrlBtn;           //投诉链接

    /// <summary>
    /// Stays empty until OnCreate copies it from the label.
    /// </summary>
    private string PhoneNumber = string.Empty;  //客服电话

    protected override void OnCreate()
    {
        base.OnCreate();

        CloseBtn = GetElement<UIButton>("CloseBtn");
        CloseBtn.OnBindEventClick(BtnClick);
        TouShuUrlBtn = GetElement<UIButton>("TouShuUrlBtn");
        TouShuUrlBtn.OnBindEventClick(BtnClick);
        // The dialled number is whatever the prefab label displays, so changing that text changes
        // the call.
        PhoneNumber = transform.FindChild("Phone/Text").GetComponent<Text>().text;
    }

    protected override void OnShow()
    {
        base.OnShow();
        if (Application.loadedLevelName == "GameScreen")
        {
            GameSceneManager.Instance.GameStop();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Unlike TipPanel, play resumes here with no check for other open panels.
        if (Application.loadedLevelName == "GameScreen")
        {
            GameSceneManager.Instance.GameContinue();
        }
    }

    private void BtnClick(GameObject go)
    {
        // Both buttons share this handler and are told apart by GameObject name, so renaming them
        // in the prefab stops their clicks.
        if (go.name.Equals("CloseBtn"))
        {
            Hide();
        }
        else if (go.name.Equals("TouShuUrlBtn"))
        {
            SoldaTroInterface.Instance.OnCallNumber(PhoneNumber);
        }
    }


    public bool IsHandset(string str_handset)
    {
        // Anchored only at the start: the string must begin with a 1, then digits from 3 to 9,
        // then nine digits, so an 11-digit string starting "13" matches.
        return Regex.IsMatch(str_handset, @"^[1]+[3,4,5,6,7,8,9]+\d{9}");
    }
}
