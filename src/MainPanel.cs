using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UGUI;

/// <summary>
/// 主界面.
/// </summary>
public class MainPanel : UIBoxBase
{

    /// <summary>
    /// The arcade mode button.
    /// </summary>
    private UIButton RushModeBtn;

    /// <summary>
    /// The endless mode button.
    /// </summary>
    private UIButton EndlessModeBtn;

    /// <summary>
    /// The battle mode button.
    /// </summary>
    private UIButton BattleModeBtn;

    /// <summary>
    /// The joy mode button.
    /// </summary>
    private UIButton JoyModeBtn;

    /// <summary>
    /// The exit button.
    /// </summary>
    private UIButton ExitBtn;

    /// <summary>
    /// The tou shu button.
    /// </summary>
    private UIButton TouShuBtn;

    /// <summary>
    /// The activity game button.
    /// </summary>
    private UIButton ActivityGameBtn;

    /// <summary>
    /// The more game button.
    /// </summary>
    private UIButton MoreGameBtn;

    /// <summary>
    /// The log img.
    /// </summary>
    private UIImage IconImg;

    /// <summary>
    /// The Test show flag.
    /// </summary>
    private bool TestShow_Flag = false;

    /// <summary>
    /// The clip length.
    /// </summary>
    private float clipLength;

    /// <summary>
    /// The button list.
    /// </summary>
    private List<UIButton> BtnList = new List<UIButton>();

    /// <summary>
    /// 界面被创建的时候.
    /// </summary>
    protected override void OnCreate()
    {
        ExitBtn = GetElement<UIButton>("ExitBtn");
        ExitBtn.OnBindEventClick(OnExit);

        RushModeBtn = GetElement<UIButton>("RushModeBtn");
        RushModeBtn.OnBindEventClick(OnRushMode);

        IconImg = GetElement<UIImage>("BG/BG3");
    }
    /// <summary>
    /// Ons the return.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnReturn(GameObject go)
    {
        SingletonNoMono<SystemCaller>.Instance.QuitGame();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.Debug.LogError("quit game called!");
            if (UIManager.Instance.HasPopUps())
            {
                return;
            }
            OnReturn(null);
        }
    }

    /// <summary>
    /// Ons the system.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnSystem(GameObject go)
    {
        ShowPanel<SettingPanel>();
    }

    /// <summary>
    /// Ons the more game.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnMoreGame(GameObject go)
    {
        SingletonNoMono<SystemCaller>.Instance.MoreGameStart_Function();
    }

    /// <summary>
    /// Ons the tou shu button.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnTouShuBtn(GameObject go)
    {
        ShowPanel<TouShuPanel>();
    }

    /// <summary>
    /// Ons the activity game button.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnActivityGameBtn(GameObject go)
    {
        if (SingletonNoMono<SystemCaller>.Instance.GameAct_Function() == 1)
        {
            SingletonNoMono<SystemCaller>.Instance.GameActStart_Function();
        }
        else
        {
            ShowPanel<TipPanel>(new TipData(EnumDataDef.TipType.Activity, UILanguage.Activity, null));
        }
    }

    /// <summary>
    /// Ons the sign up.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnSignUp(GameObject go)
    {
        ShowPanel<DailyPanel>();
    }

    /// <summary>
    /// Ons the rush mode.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnRushMode(GameObject go)
    {
        Hide();
        ShowPanel<RushModPanel>().CheckGuideStepUsually((int)GuideGroup.Second);
    }

    /// <summary>
    /// Ons the exit.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnExit(GameObject go)
    {
        SingletonNoMono<SystemCaller>.Instance.QuitGame();

        Hide();
        ShowPanel<MainPanel>();
    }

    /// <summary>
    /// Ons the endless mode.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnEndlessMode(GameObject go)
    {
        if (!DataCenter.Instance.PlayerData.GameModeStateCheck((int)EnumDataDef.GameMode.Endless))
        {
            int level = SingletonNoMono<GameGlobalData>.Instance.endlessModelUnlock - 1;
            ShowPanel<TipPanel>(new TipData(EnumDataDef.TipType.EndlessMode, string.Format(UILanguage.EndlessInfo, level), null));
        }
        else
        {
            Hide();
            ShowPanel<EndlessPanel>();
        }
    }

    /// <summary>
    /// Ons the battle mode.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnBattleMode(GameObject go)
    {
        if (!DataCenter.Instance.PlayerData.GameModeStateCheck((int)EnumDataDef.GameMode.Battle))
        {
            ShowPanel<TipPanel>(new TipData(EnumDataDef.TipType.UnAwake, UILanguage.AwakeInfo, null));
        }
    }

    /// <summary>
    /// Ons the joy mode.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnJoyMode(GameObject go)
    {
        if (!DataCenter.Instance.PlayerData.GameModeStateCheck((int)EnumDataDef.GameMode.Joy))
        {
            ShowPanel<TipPanel>(new TipData(EnumDataDef.TipType.UnAwake, UILanguage.AwakeInfo, null));
        }
    }

    protected override void OnHide()
    {
        TestShow_Flag = false;

        StopCoroutine(StartMethod(clipLength));
    }

    protected override void OnShow()
    {
        base.OnShow();

        TestShow_Flag = false;

        IconImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/LogoIcon" + SingletonNoMono<SystemCaller>.Instance.V_Image_Function().ToString()));

        CommonPanel comPan = GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>();
        if (comPan != null)
        {
            comPan.Hide();
        }

        //同步更新界面显示
        new EffectLogic().GameModeLogic_init();
        for (int i = 0; i < BtnList.Count; i++)
        {
            if (!DataCenter.Instance.PlayerData.GameModeStateCheck(i))
            {
                BtnList[i].transform.Find("BackImg").gameObject.SetActive(true);
            }
            else
            {
                BtnList[i].transform.Find("BackImg").gameObject.SetActive(false);
                BtnList[i].GetComponent<Image>().material = Resources.Load<Material>("Materials/UIShader/Reflection");
            }
        }

        DataCenter.Instance.PlayerData.SaveConfigData();
    }

    /// <summary>
    /// Waits for the specified clipLength.
    /// </summary>
    /// <param name="clipLength">等待时长.</param>
    private IEnumerator StartMethod(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
    }

    private void ShowDailyPanel(float s)
    {
        //显示签到界面
        if (DateTime.Now.DayOfYear > DataCenter.Instance.PlayerData.LandGameDay || DateTime.Now.Year > DataCenter.Instance.PlayerData.LandGameYear)
        {
            DataCenter.Instance.PlayerData.DailyTasksClean();
            // 以下菜单题目编号为 52101~52122 之间的随机数.
            RandomLogic rl = new RandomLogic();
            DataCenter.Instance.PlayerData.DailyNum = rl.RandomArray(52101, 52122, 8);

            ShowPanel<DailyPanel>();

            DataCenter.Instance.PlayerData.LandGameDay = DateTime.Now.DayOfYear;
            DataCenter.Instance.PlayerData.LandGameYear = DateTime.Now.Year;
        }
    }

    /// <summary>
    /// Tests the init.
    /// </summary>
    private void TestInit()
    {

    }

    /// <summary>
    /// Ons the more game text.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnMoreGameText(GameObject go)
    {

    }

    public override void PlayShowAnimation()
    {

    }
}
