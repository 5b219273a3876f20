/*
 * The menus (mode UI) in their own scene. When the scene is loaded the menu music plays and
 * MainPanel shows; a command given at construction (jumpPageCommand and the like) then opens
 * the page it names.
 */
using System.Collections;
using UnityEngine;

public class GSMain : GameState
{
    public const string SCENE_NAME = "MainScreen";

    public GSMain()
    {
        SetUp();
    }

    public GSMain(ISceneCommand command) : base(command)
    {
        SetUp();
    }

    void SetUp()
    {
        mGameState = EGameState.GSMain;
        mGameMode = EGameMode.UI;
    }

    public override void JumpGS()
    {
        SystemManager.Instance.OnLevelGoingUnload();
        Application.LoadLevel(SCENE_NAME);
    }

    protected override void OnGameStateWasLoaded(int levelId)
    {
        base.OnGameStateWasLoaded(levelId);
        GameStateManager.Instance.PreloadingRes();
    }

    protected override IEnumerator OnPreloadingRes()
    {
        yield return base.OnPreloadingRes();
        if (GameStateManager.Instance.pCurrentGS == this)
        {
            GameStateManager.Instance.FinishLoadingScene();
        }
    }

    protected override void OnFinishLoadingScene()
    {
        base.OnFinishLoadingScene();
        AudioManager.Instance.PlayAudio(AudioNameDef.UI_main, DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.Music);

        CreateAndGetUIPage<MainPanel>().Show();
        if (Command != null)
        {
            Command.excute();
        }
        GSLoading.OpenCurtain();
    }
}
