/*
 * Shows the defeat screen once the revive offer is closed or expires. While it is visible the game
 * is paused, and it resumes on hide. Each button plays the closing animation and then calls a
 * private method by name after 0.3 s. Back and Character leave for the main state, saving endless
 * progress in endless mode and recording a level failure otherwise. Again retries, and in normal
 * mode only when there is enough energy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ReBornPanel : UIBoxBase
{
    /// <summary>
    ///     构造方法
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnList/BackBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BtnList/AgainBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BtnList/CharacterBtn").OnBindEventClick(ButtonClick);
    }

    protected override void OnHide()
    {
        base.OnHide();
        GameSceneManager.Instance.GameContinue();
    }

    protected override void OnShow()
    {
        base.OnShow();
        AudioManager.Instance.PlayAudio("UI_lose", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        GameSceneManager.Instance.GameStop();
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("BackBtn"))
        {
            ShowAnimationPlay(false);
            // WaitMethod takes the method name as a string, so it must match the private methods
            // below exactly.
            WaitMethod("WaitBack", 0.3f);
        }
        else if (go.name.Equals("CharacterBtn"))
        {
            ShowAnimationPlay(false);
            WaitMethod("WaitBackCharacter", 0.3f);
        }
        else if (go.name.Equals("AgainBtn"))
        {
            switch (GameStateManager.Instance.pCurrentGS.pGameMode)
            {
                case EGameMode.NormalGame:
                    // The failure is reported before the energy check, so it is recorded even when
                    // the retry is refused.
                    SingletonNoMono<SystemCaller>.Instance.FailLevel("" + DataCenter.Instance.PassData.curGamePass);
                    if (EnergyManager.Instance.EneryEnough())
                    {
                        ShowAnimationPlay(false);
                        WaitMethod("WaitAgain01", 0.3f);
                    }
                    else
                    {
                        TipData tipData = new TipData(EnumDataDef.TipType.Confirm, UILanguage.Engerylacking, null);
                        var tipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
                        // Confirming the low-energy tip sends the player to the energy shop.
                        tipPanel.OnTipConfirm = tipPanel.JumpShopPhysic;
                        tipPanel.Show();
                    }
                    break;
                case EGameMode.EndlessGame:
                    ShowAnimationPlay(false);
                    WaitMethod("WaitAgain02", 0.3f);
                    break;
            }
        }
    }

    private void WaitBack()
    {
        Hide();
        // Endless mode saves its progress and returns to plain GSMain; normal mode records the
        // failure and opens GSMain with jumpPageCommand.
        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
        {
            EndlessTaskManager.Instance.SaveEndlessData();
            GameStateManager.Instance.ChangeGS<GSMain>();
        }
        else
        {
            SingletonNoMono<SystemCaller>.Instance.FailLevel("" + DataCenter.Instance.PassData.curGamePass);
            GSMain gs = new GSMain(new jumpPageCommand());
            GameStateManager.Instance.ChangeGS(gs);
        }
    }

    private void WaitBackCharacter()
    {
        Hide();
        // Both branches switch to this same state; they differ only in saving endless data or
        // reporting the failed level.
        GSMain gs = new GSMain(new jumpPageCharacter());
        if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
        {
            EndlessTaskManager.Instance.SaveEndlessData();
            GameStateManager.Instance.ChangeGS(gs);
        }
        else
        {
            SingletonNoMono<SystemCaller>.Instance.FailLevel("" + DataCenter.Instance.PassData.curGamePass);
            GameStateManager.Instance.ChangeGS(gs);
        }
    }

    private void WaitAgain01()
    {
        Hide();
        // Hides first, then lets EnergyManager handle the energy-spending retry.
        EnergyManager.Instance.EneryPauseAction();
    }

    private void WaitAgain02()
    {
        // Does not call Hide; the state change to GSEndless restarts the run.
        EndlessTaskManager.Instance.SaveEndlessData();
        GameStateManager.Instance.ChangeGS<GSEndless>();
    }

    private void OnGameInsideQuitConfirm(GameObject go)
    {
        // The clicked GameObject is ignored; this only asks EnergyManager to show its energy
        // package.
        EnergyManager.Instance.EnergyPackageShow();
    }
}
