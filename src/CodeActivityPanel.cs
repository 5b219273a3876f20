/*
 * Runs a code-exchange dialog. OnCreate looks up the confirm, close and input-area elements by
 * name and binds their click handlers. Tapping the input area activates the Unity InputField, and
 * close hides the panel. On confirm, the typed text is copied into a label, and the stored
 * codeResult state picks which tip dialog, if any, appears. Tips are built by TipDataShow, which
 * asks the current game state to create a TipPanel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class CodeActivityPanel : UIBoxBase
{
    /// <summary>
    /// Values are grouped by range: 1 means waiting, 11 to 14 are rejection reasons, and 21 and 22
    /// are success states.
    /// </summary>
    private enum CodeResult
    {
        None                 = 0,
        WaitingResult        = 1,
        AlreadyGotSamePrize  = 11,
        CodeUsed             = 12,
        InvalidCode          = 13,
        InvalidGiftSN        = 14,
        CanGetAward          = 21,
        AwardFetched         = 22,
    }
    
#region Fields
    private UIButton            AExchangeBtn;
    private UIText              AExchangeTxt;
    private InputField          AExchangeInputField;
    /// <summary>
    /// As an enum field this starts at None (0), so pressing confirm before any result is set shows
    /// no tip.
    /// </summary>
    private CodeResult          codeResult;

    UIButton CloseBtn;
    UIButton InputBtn;

    Text AExchangeInputText;
    #endregion
    
    #region MonoBehavior
    /// <summary>
    /// 创建时
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        AExchangeBtn = GetElement<UIButton>("SureBtn");
        // The same handler checks the sender's name, so it only acts for the object named
        // "SureBtn".
        AExchangeBtn.OnBindEventClick(ButtonExchangeClick);
        AExchangeTxt = GetElement<UIText>("ExchangeTxt");

        // This is found by transform path instead of GetElement because it needs the Unity
        // InputField component itself.
        AExchangeInputField = transform.Find("InputField").GetComponent<InputField>();
        AExchangeInputField.keyboardType = TouchScreenKeyboardType.Default;

        GetElement<UIButton>("CloseBtn").OnBindEventClick(UIClose);                           //关闭窗口按钮 绑定方法

        InputBtn = GetElement<UIButton>("InputField");
        InputBtn.OnBindEventClick(OnInputBtn);

        // This is the InputField's child Text, the one that displays the typed characters; confirm
        // reads the code from it.
        AExchangeInputText = transform.Find("InputField/Text").GetComponent<Text>();

    }
    /// <summary>
    /// 关闭时
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// 窗口打开
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
    #endregion

    #region Important function
    private void UIClose(GameObject go)
    {
        this.Hide();
    }

    private void OnInputBtn(GameObject go)
    {
        AExchangeInputField.gameObject.SetActive(true);
    }

    private void ButtonExchangeClick(GameObject go)
    {
        if (go.name.Equals("SureBtn"))
        {
            try
            {
                var exchangeCode = AExchangeInputText.text.ToString();

                AExchangeTxt.SetText(exchangeCode);

                // Each of the four rejection cases resets the state to None after showing its tip,
                // so pressing confirm again does not repeat the same message.
                switch (codeResult)
                {
                    case CodeResult.AlreadyGotSamePrize:
                        codeResult = CodeResult.None;
                        TipDataShow("已经领取过该奖励!");
                        break;
                    case CodeResult.CodeUsed:
                        codeResult = CodeResult.None;
                        TipDataShow("兑奖码已使用过!");
                        break;
                    case CodeResult.InvalidCode:
                        codeResult = CodeResult.None;
                        TipDataShow("无效的兑奖码!");
                        break;
                    case CodeResult.InvalidGiftSN:
                        codeResult = CodeResult.None;
                        TipDataShow("无效的奖品编号!");
                        break;
                    // CanGetAward, WaitingResult and None leave the state as it is and show
                    // nothing.
                    case CodeResult.CanGetAward:
                        break;
                    case CodeResult.WaitingResult:
                    default:
                        break;
                }
            }
            catch
            {
                // Any exception thrown while reading the text or handling the result falls through
                // to one generic tip.
                TipDataShow("验证码有误!");
            }
        }
    }

    void InputValueChange()
    {

    }

    void InputEndEdit()
    {
        
    }
    void TipDataShow(string tip)
    {
        // This is a Confirm-type tip with a null third argument, and it is shown straight after
        // being created.
        TipData tipData = new TipData(EnumDataDef.TipType.Confirm, tip, null);
        TipPanel tipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
        tipPanel.Show();
    }
    #endregion
}
