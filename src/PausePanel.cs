/*
 * Pauses play while this panel is open and routes its three buttons to continue, restart or return
 * to the map. OnShow plays a sound, stops the game scene and records a pause event. ButtonClick
 * records a resume event, then picks the branch from the clicked object's name and the current
 * game state. Restarting in normal or battle-space play first checks energy, while endless play
 * saves its data and re-enters GSEndless; leaving to the map goes to GSMain.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PausePanel : UIBoxBase
{
    protected override void OnCreate()
    {
        base.OnCreate();
        // All three buttons share ButtonClick, which tells them apart by GameObject name, so
        // renaming a button object in the hierarchy breaks its routing.
        this.GetElement<UIButton>("InfoList/ContinueBtn").OnBindEventClick(ButtonClick);
        this.GetElement<UIButton>("InfoList/RestartBtn").OnBindEventClick(ButtonClick);
        this.GetElement<UIButton>("InfoList/BackMapBtn").OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        AudioManager.Instance.PlayAudio("UI_pause", transform, false, true, EnumDataDef.AudioType.Sound, 1);
        // Of the exit paths in this class, only RestartGSEndless and BackMapGame call
        // GameContinue.
        GameSceneManager.Instance.GameStop();
        //事件埋点
        SingletonNoMono<SystemCaller>.Instance.OnEvent("interrupt", "pause", "1");
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
    private void ButtonClick(GameObject go)
    {
        base.OnButtonClick(go);
        //事件埋点
        SingletonNoMono<SystemCaller>.Instance.OnEvent("interrupt", "resume", "1");
        // The button sound is attached to the UI camera transform, while the pause sound uses this
        // panel's transform.
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1);
        // GSGame and GSEndless reopen GamePanel, GSBattleSpace reopens BattleSpacePanel, and any
        // other state leaves the panel open and does nothing.
        if (go.name.Equals("ContinueBtn"))
        {
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
            {
                ContinueGame<GamePanel>();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
            {
                ContinueGame<BattleSpacePanel>();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
            {
                ContinueGame<GamePanel>();
            }

        }
        else if (go.name.Equals("RestartBtn"))
        {
            WaitRestart();
        }
        else if (go.name.Equals("BackMapBtn"))
        {
            // The hide animation starts first, and then "WaitBackMap" goes to WaitMethod by name
            // with 0.3f, so that string must match the method name.
            ShowAnimationPlay(false);
            WaitMethod("WaitBackMap", 0.3f);
        }
    }
    void WaitRestart()
    {
        // The first branch tests the game mode and the other two test the game state. Normal and
        // battle-space restarts report the current level as failed before RestartGame. Endless
        // play saves its data and passes RestartGSEndless to WaitMethod by name, like WaitBackMap.
        if(GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
        {
            SingletonNoMono<SystemCaller>.Instance.FailLevel(DataCenter.Instance.PassData.curGamePass.ToString());
            RestartGame();
        }
        else if(GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
        {
            SingletonNoMono<SystemCaller>.Instance.FailLevel(DataCenter.Instance.PassData.curGamePass.ToString());
            RestartGame();
        }
        else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
        {
            EndlessTaskManager.Instance.SaveEndlessData();
            ShowAnimationPlay(false);
            WaitMethod("RestartGSEndless", 0.3f);
        }
    }
    void RestartGSEndless()
    {
        Hide();
        GameSceneManager.Instance.GameContinue();
        // Re-entering the GSEndless state starts the endless run again.
        GameStateManager.Instance.ChangeGS<GSEndless>();
    }
    void WaitBackMap()
    {
        // Level states report the current level as failed and leave through BackMapGame. Endless
        // play saves its data and switches to a plain GSMain without a jumpPageCommand.
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
        {
            SingletonNoMono<SystemCaller>.Instance.FailLevel(DataCenter.Instance.PassData.curGamePass.ToString());
            BackMapGame();
        }
        else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
        {
            SingletonNoMono<SystemCaller>.Instance.FailLevel(DataCenter.Instance.PassData.curGamePass.ToString());
            BackMapGame();
        }
        else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
        {
            EndlessTaskManager.Instance.SaveEndlessData();
            Hide();
            GameSceneManager.Instance.GameContinue();
            GameStateManager.Instance.ChangeGS<GSMain>();
        }
    }
    public void ContinueGame<T>() where T : UIBoxBase
    {
        Hide();
        ShowPanel<T>();//打开游戏界面
        // After showing T, the same page is fetched from UIManager so StartNumFlash runs on the
        // instance that is now shown.
        UIManager.Instance.GetUIPage<T>().StartNumFlash();
    }
    public void RestartGame()
    {
        // The battle-space state is reset to CommonMonster before the energy check, so the reset
        // happens even when energy is short.
        DataCenter.Instance.PlayerData.GameBattleSpaceStateChange((int)EnumDataDef.GameBattleSpaceInfo.CommonMonster);
        // With enough energy, the panel animates out and EneryEnough is passed to WaitMethod by
        // name. Otherwise a confirm tip opens with tip.JumpShopPhysic as its confirm handler, and
        // this panel stays open.
        if (EnergyManager.Instance.EneryEnough())
        {
            ShowAnimationPlay(false);
            WaitMethod("EneryEnough", 0.3f);
        }
        else
        {
            TipData tipData = new TipData(EnumDataDef.TipType.Confirm, UILanguage.Engerylacking);
            TipPanel tip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
            tip.OnTipConfirm = tip.JumpShopPhysic;
            tip.Show();
        }
    }
    void OnGameInsideQuitConfirm(GameObject go)
    {
        EnergyManager.Instance.EnergyPackageShow();
    }
    void EneryEnough()
    {
        Hide();
        EnergyManager.Instance.EneryPauseAction();
    }
    public void BackMapGame()
    {
        Hide();
        GameSceneManager.Instance.GameContinue();
        // Unlike the endless exit, GSMain is built here with a jumpPageCommand.
        GameStateManager.Instance.ChangeGS(new GSMain(new jumpPageCommand()));
    }
}
