/*
 * A modal tip dialog with a confirm button and an optional cancel button, whose text and button
 * sprites come from a TipData passed to SetStateData. OnShow reads the stored content and type,
 * sets the text, picks sprites through RefreshUI and pauses play when the GameScreen scene is
 * loaded. Clicking either button plays a sound, runs the matching optional callback, then hides
 * the panel. OnHide clears all callbacks and resumes play unless the mode is UI or another listed
 * panel is still open. The public Jump methods fit the callback signature and open shop, gift or
 * endless pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : UIBoxBase {
    /// <summary>
    /// Handlers receive the GameObject of the button that was clicked.
    /// </summary>
    public delegate void VoidDelegate(GameObject go);
    
    
    /// <summary>
    /// Callbacks last for one showing only, because OnHide resets all three to null.
    /// </summary>
    public VoidDelegate OnTipConfirm;
    
    public VoidDelegate OnTipCancel;
    
    public VoidDelegate OnGiftContinue;
    
    /// <summary>
    /// False after OnCreate and each OnShow; the first LateUpdate that follows flips it to true.
    /// </summary>
    private bool MaskFixed;
    
    private string TipContent;
    
    /// <summary>
    /// Keeps its previous value when SetStateData receives something that is not a TipData.
    /// </summary>
    private EnumDataDef.TipType tipType = EnumDataDef.TipType.ConfirmCancle;
    
    private UIBoxBase intentPanel;
    
    /// <summary>
    /// Inspector-assigned sprites; RefreshUI chooses which pair the two buttons display.
    /// </summary>
    [SerializeField]
    private Sprite ConfirmSp;
    
    [SerializeField]
    private Sprite CancleSp;
    
    [SerializeField]
    private Sprite ContinueSp;
    
    [SerializeField]
    private Sprite QuitSp;
    
    [SerializeField]
    private Sprite ContinueBuy;
    
    [SerializeField]
    private Sprite ContinueQuit;
    
    private UIButton Confirm;
    
    private UIButton Cancle;
    
    private UIImage ConfirmImg;
    
    private UIImage CancleImg;
    
    private UIText TipTxt;
    
    /// <summary>
    /// Child paths must match the prefab hierarchy; each button's picture is its child named "Img".
    /// </summary>
    protected override void OnCreate() {
        base.OnCreate();
        MaskFixed = false;
        Confirm = this.GetElement<UIButton>("ButtonContain/Confirm");
        Confirm.OnBindEventClick(OnConfirm);
        ConfirmImg = Confirm.GetElement<UIImage>("Img");
        Cancle = this.GetElement<UIButton>("ButtonContain/Cancle");
        Cancle.OnBindEventClick(OnCancle);
        CancleImg = Cancle.GetElement<UIImage>("Img");
        TipTxt = this.GetElement<UIText>("Text");
    }
    
    /// <summary>
    /// The box argument is ignored, and null or non-TipData input returns early, so the old content
    /// and type stay in place.
    /// </summary>
    public override void SetStateData(object data, UIBoxBase box = null) {
        TipData _data = data as TipData;
        if (_data == null) {
            return;
        }
        tipType = _data.type;
        TipContent = _data.Content;
        intentPanel = _data.intentBox;
    }
    
    protected override void OnShow() {
        base.OnShow();
        MaskFixed = false;
        // Text is set before RefreshUI, so resizing the buttons does not depend on the message.
        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        TipTxt.SetText(TipContent);
        RefreshUI();
        if (Application.loadedLevelName == "GameScreen") {
            GameSceneManager.Instance.GameStop();
        }
    }
    
    public void LateUpdate() {
        if (MaskFixed == false) {
            MaskFixed = true;
        }
    }
    
    protected override void OnHide() {
        base.OnHide();
        OnTipConfirm = null;
        OnTipCancel = null;
        OnGiftContinue = null;
        if (Application.loadedLevelName == "GameScreen") {
            // In UI mode nothing is resumed. Otherwise each check below returns early while that
            // panel is showing, so closing the tip does not restart play underneath another open
            // panel.
            if (GameStateManager.Instance.pCurrentGS.pGameMode != EGameMode.UI) {
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<PausePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<PausePanel>().pIsShow) {
                    return;
                }
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<SkillGiftPanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<SkillGiftPanel>().pIsShow) {
                    return;
                }
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<ReBornPackPanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<ReBornPackPanel>().pIsShow) {
                    return;
                }
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<ReBornPanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<ReBornPanel>().pIsShow) {
                    return;
                }
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<RolePackagePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<RolePackagePanel>().pIsShow) {
                    return;
                }
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<GameFinishPackagePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<GameFinishPackagePanel>().pIsShow) {
                    return;
                }
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<FreePackagePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<FreePackagePanel>().pIsShow) {
                    return;
                }
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<GetPropPanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<GetPropPanel>().pIsShow) {
                    return;
                }
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<TouShuPanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<TouShuPanel>().pIsShow) {
                    return;
                }
                if (GameStateManager.Instance.pCurrentGS.GetUIPage<FirePackagePanel>() && GameStateManager.Instance.pCurrentGS.GetUIPage<FirePackagePanel>().pIsShow) {
                    return;
                }
                // Reached only when none of the ten listed panels exists and is showing.
                GameSceneManager.Instance.GameContinue();
            }
        }
    }
    
    /// <summary>
    /// The confirm button is always visible; cancel is hidden for Confirm, Cancle and any unlisted
    /// type.
    /// </summary>
    private void RefreshUI() {
        switch (tipType) {
            case EnumDataDef.TipType.ConfirmCancle:
                Cancle.Show();
                CancleImg.SetSprit(CancleSp);
                ConfirmImg.SetSprit(ConfirmSp);
                break;
            case EnumDataDef.TipType.Confirm:
                Cancle.Hide();
                CancleImg.SetSprit(CancleSp);
                ConfirmImg.SetSprit(ConfirmSp);
                break;
            case EnumDataDef.TipType.Cancle:
                Cancle.Hide();
                CancleImg.SetSprit(CancleSp);
                ConfirmImg.SetSprit(ConfirmSp);
                break;
            // Quit puts the quit sprite on cancel and continue on confirm, so confirming keeps
            // going.
            case EnumDataDef.TipType.Quit:
                Cancle.Show();
                CancleImg.SetSprit(QuitSp);
                ConfirmImg.SetSprit(ContinueSp);
                break;
            // The reverse of Quit: here confirm carries the quit sprite and cancel carries
            // continue.
            case EnumDataDef.TipType.GameInsideBackQuit:
                Cancle.Show();
                CancleImg.SetSprit(ContinueSp);
                ConfirmImg.SetSprit(QuitSp);
                break;
            case EnumDataDef.TipType.GiftBackQuit:
                Cancle.Show();
                CancleImg.SetSprit(ContinueQuit);
                ConfirmImg.SetSprit(ContinueBuy);
                break;
            default:
                CancleImg.SetSprit(CancleSp);
                ConfirmImg.SetSprit(ConfirmSp);
                Cancle.Hide();
                break;
        }
        // Sizes each image to its newly chosen sprite, since the sprite pairs differ between tip
        // types.
        ConfirmImg.image.SetNativeSize();
        CancleImg.image.SetNativeSize();
    }
    
    private void OnConfirm(GameObject go) {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        // The callback runs while the panel is still shown; Hide comes after it and its OnHide
        // then nulls every callback.
        if (OnTipConfirm != null) {
            OnTipConfirm(go);
        }
        this.Hide();
    }
    
    private void OnCancle(GameObject go) {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        if (OnTipCancel != null) {
            OnTipCancel(go);
        }
        this.Hide();
    }
    
    /// <summary>
    /// These handlers match VoidDelegate, so they can be assigned to a tip callback; each shop
    /// variant refreshes the page after showing it.
    /// </summary>
    public void JumpShopDiamond(GameObject go) {
        this.ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Diamond).RefreshUI();
    }
    
    public void JumpShopGold(GameObject go) {
        this.ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Gold).RefreshUI();
    }
    
    public void JumpShopPhysic(GameObject go) {
        this.ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Physic).RefreshUI();
    }
    
    public void JumpShopGift(GameObject go) {
        this.ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Gift).RefreshUI();
    }
    
    public void JumpGiftBigDiamond(GameObject go) {
        this.ShowPanel<SkillGiftPanel>(EnumDataDef.SkillGiftPage.BigDiamond);
    }
    
    public void JumpGiftSuperDiamond(GameObject go) {
        this.ShowPanel<SkillGiftPanel>(EnumDataDef.SkillGiftPage.SuperDiamond);
    }
    
    /// <summary>
    /// Outside UI mode the jump is deferred: ShowAnimationPlay(false) runs, then the method named
    /// by the string is invoked after 0.3 seconds, so renaming JumpGameToEndlessPanel breaks the
    /// call.
    /// </summary>
    public void JumpEndlessPanel(GameObject go) {
        if (GameStateManager.Instance.pCurrentGS.pGameMode != EGameMode.UI) {
            ShowAnimationPlay(false);
            WaitMethod("JumpGameToEndlessPanel", 0.3f);
        }
        else {
            // In UI mode the pages on the way to the endless page are hidden before EndlessPanel
            // is shown.
            RushModPanel _rushModePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<RushModPanel>();
            if (_rushModePanel != null) {
                _rushModePanel.Hide();
            }
            CommonPanel _commonPanelModel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CommonPanel>(null);
            if (_commonPanelModel != null) {
                _commonPanelModel.Hide();
            }
            PassInfoPanel _passInfoPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<PassInfoPanel>(null);
            if (_passInfoPanel != null) {
                _passInfoPanel.Hide();
            }
            PassSelectPanel _passSelectPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<PassSelectPanel>(null);
            if (_passSelectPanel != null) {
                _passSelectPanel.Hide();
            }
            GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<EndlessPanel>(null).Show();
        }
    }
    
    public void JumpGameToEndlessPanel() {
        // The panel is hidden before the state change, so OnHide runs while the current game state
        // still exists.
        this.Hide();
        GSMain _gsMain = new GSMain(new jumpPageEndless());
        // Endless runs save their progress before leaving, while any other mode reports a failure
        // for the current pass number (as text) before the same state change.
        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame) {
            EndlessTaskManager.Instance.SaveEndlessData();
            GameStateManager.Instance.ChangeGS(_gsMain);
        }
        else {
            SingletonNoMono<SystemCaller>.Instance.FailLevel(DataCenter.Instance.PassData.curGamePass.ToString());
            GameStateManager.Instance.ChangeGS(_gsMain);
        }
    }
}
