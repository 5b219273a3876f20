/*
 * Runs the paid or free revive offer shown when the player dies, behind a countdown slider. OnShow
 * pauses the game, plays the lose sound, starts the buy-button effect, subscribes to the
 * payment-success event and arms the countdown. Update then drains the countdown in unscaled time
 * and steps the particle effect by hand. When time runs out or the close button is pressed, the
 * panel hides and opens ReBornPanel. A purchase, either a free prop or an SDK payment, ends in
 * BuyAction, which revives the role. OnHide undoes the subscription and resumes the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReBornPackPanel : UIBoxBase
{
    /// <summary>
    /// Starts as an empty instance so the pSystem check in Update works before the coroutine
    /// replaces it with the real effect.
    /// </summary>
    public EffectSometing effSomething_Btm = new EffectSometing();

    private int DistanceDigit = 5;

    /// <summary>
    /// Shows the fraction of countdown time left, from 1 down to 0.
    /// </summary>
    private Slider DistanceSlider;

    private bool TimeLimitFlag;

    /// <summary>
    /// True while an SDK payment is pending; it freezes the countdown so the panel cannot close
    /// mid-payment, and InfoRefresh clears it on each show.
    /// </summary>
    private bool BuySDK;
    private UIImage ButtonInfo;

    private UIImage BtnInfo;

    private Transform EffectTf_Btn;

    /// <summary>
    ///     复活特效ID
    /// </summary>
    public int EffectTfID_Btn;
    /// <summary>
    /// Denominator for the slider value; InfoRefresh sets it again on every show.
    /// </summary>
    private float timeMax = 5f;
    /// <summary>
    /// 1 means the buy button spends a free revive prop; any other value sends an SDK payment.
    /// </summary>
    private int StateID = 0;

    /// <summary>
    /// Gates the countdown in StartNumFlashToBorn; it is cleared on hide and on expiry so the
    /// expiry branch runs once.
    /// </summary>
    private bool Countdown_flag;

    /// <summary>
    /// Seconds remaining, counted down from timeMax.
    /// </summary>
    private float timecur;

    /// <summary>
    ///     构造方法
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        // Both buttons share ButtonClick, which tells them apart by GameObject name, so the names
        // in the hierarchy must stay "BuyBtn" and "CloseBtn".
        GetElement<UIButton>("PackInfo/BuyBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("DistanceTip/CloseBtn").OnBindEventClick(ButtonClick);
        DistanceSlider = transform.Find("DistanceSlider").GetComponent<Slider>();
        ButtonInfo = GetElement<UIImage>("PackInfo/BuyBtn/Img");
        BtnInfo = GetElement<UIImage>("PackInfo/BtnInfo");
        EffectTf_Btn = transform.Find("PackInfo/BuyBtn/Effect");
    }

    protected override void OnHide()
    {
        base.OnHide();
        Countdown_flag = false;
        StopEffect();
        // Matches the += in OnShow so a hidden panel ignores later payments and repeated shows do
        // not stack handlers.
        SDKHandler.Instance.OnGoodPaySucess -= OnBuyGoodsSuceess;
        GameSceneManager.Instance.GameContinue();
    }

    protected override void OnShow()
    {
        base.OnShow();
        StartEffect();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("showshop", "ReBorn", "1");
        // OnShow resets the state to 0, so SetStateData(1) only takes effect if it is called after
        // the panel is shown.
        StateID = 0;
        InfoAndButtonControl();
        // Game time is paused from here on, which is why the countdown and effect use unscaled
        // delta time.
        GameSceneManager.Instance.GameStop();
        InfoRefresh();
        AudioManager.Instance.PlayAudio("lose", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        SDKHandler.Instance.OnGoodPaySucess += OnBuyGoodsSuceess;
    }

    /// <summary>
    ///     开启UI特效
    /// </summary>
    public void StartEffect()
    {
        // The coroutine runs on GameInterface rather than on this panel.
        GameInterface.Instance.StartCoroutine(StartMethod_Btn(0));
    }

    /// <summary>
    ///     关闭UI特效
    /// </summary>
    public void StopEffect()
    {
        if (EffectTfID_Btn != 0)
        {
            MiscUIAnimationManager.Instance.StopEffect(EffectTfID_Btn);
        }
    }

    private IEnumerator StartMethod_Btn(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
        // The returned effect is kept so Update can simulate its particle system and StopEffect
        // can stop it by ID.
        effSomething_Btm = MiscUIAnimationManager.Instance.PlayEffect(EffectTf_Btn, "Prefabs/Effects/libao_04", new Vector3(1f, 1f, 1f), this, true, false);
        EffectTfID_Btn = effSomething_Btm.EffectID;
    }

    private void Update()
    {
        StartNumFlashToBorn();

        // The particle system is advanced manually with unscaled time so it animates at its own
        // pace whatever the time scale is.
        if (effSomething_Btm.pSystem != null)
        {
            effSomething_Btm.pSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    /// <summary>
    ///     开始数字跳动
    /// </summary>
    public void StartNumFlashToBorn()
    {
        if (Countdown_flag)
        {
            if (BuySDK == false)
            {
                // With timeMax 10, after 2.5 s timecur is 7.5 and the slider reads 0.75.
                timecur -= Time.unscaledDeltaTime;
            }
            if (timecur >= 0)
            {
                DistanceSlider.value = timecur > 0 ? timecur / timeMax : 0;
            }
            else
            {
                // The flag is cleared before hiding so the next frame does not hide the panel and
                // open ReBornPanel again.
                Countdown_flag = false;
                Hide();
                //整个reborn流程结束
                this.ShowPanel<ReBornPanel>();
            }
        }
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("BuyBtn"))
        {
            // Free revive: takes one of prop 10043, writes the player data back to DataCenter and
            // revives into the panel matching the current game state.
            if (StateID == 1)
            {
                PlayerData player = DataCenter.Instance.PlayerData;
                player.MinusProp(10043, 1);
                DataCenter.Instance.PlayerData = player;
                if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
                    BuyAction<BattleSpacePanel>();
                else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
                    BuyAction<GamePanel>();
                else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
                    BuyAction<GamePanel>();
            }
            else
            {
                // Freezes the countdown; the revive follows only when OnBuyGoodsSuceess receives
                // id 51.
                BuySDK = true;
                SDKHandler.Instance.Pay(51);
            }
        }
        else if (go.name.Equals("CloseBtn"))
        {
            Hide();
            //整个reborn流程结束
            this.ShowPanel<ReBornPanel>();
        }
    }

    //外部传参
    /// <summary>
    ///     设置状态数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="box"></param>
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // Convert.ToInt32 turns a null argument into 0, so null selects the paid state.
        StateID = Convert.ToInt32(data);
        if (StateID == 1)
        {
            // Free state swaps the button to the free sprite at its native size and hides the info
            // badge.
            ButtonInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/Freebtn"));
            ButtonInfo.transform.GetComponent<Image>().SetNativeSize();
            BtnInfo.gameObject.SetActive(false);
        }
        else if (StateID == 0)
        {
            InfoAndButtonControl();
        }
    }

    /// <summary>
    /// 免费复活数据控制
    /// </summary>
    public void InfoAndButtonControl()
    {
		// The info badge and revive sprite appear only when ShowTip_Function returns 1; the badge
		// is resized only when GetGameMode is false.
		if (SingletonNoMono<SystemCaller>.Instance.ShowTip_Function()==1)
        {
            BtnInfo.gameObject.SetActive(true);
            if (DataCenter.Instance.PlayerData.GetGameMode() == false)
            {
                BtnInfo.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(160f, 75f);
            }
            ButtonInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/ReBornbtn"));
            ButtonInfo.transform.GetComponent<Image>().SetNativeSize();
        }
        else
        {
            BtnInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    ///     刷新信息
    /// </summary>
    private void InfoRefresh()
    {
        if (SingletonNoMono<GameGlobalData>.Instance.resurgenceUiClose == 1)
        {
            TimeLimitFlag = false;
        }
        else
        {
            TimeLimitFlag = true;
        }
        // Arms a fresh countdown and clears any pending-payment flag left from an earlier show.
        Countdown_flag = true;
        timeMax = SingletonNoMono<GameGlobalData>.Instance.resurgenceUiCloseTime;
        timeMax = 10;
        timecur = timeMax;
        BuySDK = false;
    }

    //t includes GamePanel, BattleSpacePanel

    /// <summary>
    ///     复活购买事件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public void BuyAction<T>() where T : UIBoxBase
    {
        // Hide runs OnHide first, which unsubscribes, stops the effect and resumes the game before
        // the role is revived at full HP and T is shown.
        Hide();
        SingletonNoMono<RoleService>.Instance.GetRunningRole().Reborn(true);
        GameData.Instance.CurHp = GameData.Instance.MaxHp;
        this.ShowPanel<T>();
    }

    private void OnBuyGoodsSuceess(int id)
    {
        // Only product 51 revives, into the panel for the current state.
        if (id != 51)
            return;
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
            BuyAction<BattleSpacePanel>();
        else
            BuyAction<GamePanel>();
    }


    //背包按钮调用
    public void onPurchaseSuccessed(int type)
    {
        // Only type 1 counts as success; it reports the package purchase and revives into the
        // panel for the current state.
        if (type == 1)
        {
            Logger.Log("Successed SendGoods");
            SingletonNoMono<SystemCaller>.Instance.PackageBuy_Click();
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
                BuyAction<BattleSpacePanel>();
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
                BuyAction<GamePanel>();
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
                BuyAction<GamePanel>();
        }
    }

    public void onPurchaseFailed()
    {

    }
}
