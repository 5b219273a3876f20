/*
 * The endless run (mode EndlessGame) in the game scene. When the scene is loaded the endless run
 * is built, the run music plays and the HUD (GamePanel, with its endless bars) shows. A battle
 * space switched in over it hides the HUD until the state comes back.
 */
using System.Collections;
using UnityEngine;

public class GSEndless : GameState
{
    public const string SCENE_NAME = "GameScreen";

    public GSEndless()
    {
        mGameState = EGameState.GSEndless;
        mGameMode = EGameMode.EndlessGame;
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
        CreateRun();
        AudioManager.Instance.PlayAudio(AudioNameDef.background_noend, DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.Music);
        CreateAndGetUIPage<GamePanel>().Show();
        GSLoading.OpenCurtain();
    }

    /// <summary>
    /// Builds the endless run: a random EndlessModeData row, its numbers (GameData, with the saved
    /// count of the current endless task), its first section and the role.
    /// </summary>
    void CreateRun()
    {
        CreateEndlessSectionManager sections = CreateEndlessSectionManager.Instance;
        sections.Init();
        GameData.NewRun(0, sections.pEndlessModeData.runRate);
        GameData.Instance.CurEndlessTaskCnt = DataCenter.Instance.PlayerData.CurEndlessTaskCnt;
        sections.CreateGameScene();
        SingletonNoMono<RoleService>.Instance.CreateRole(DataCenter.Instance.RoleDataHandle.curRoleID);
    }

    protected override void OnGameStateLateUpdate(float deltaTime)
    {
        base.OnGameStateLateUpdate(deltaTime);
        CreateEndlessSectionManager.Instance.LateUpdate(deltaTime);
    }

    /// <summary>
    /// The endless sections are put away while their pools still exist.
    /// </summary>
    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload();
        CreateEndlessSectionManager.Instance.ExitGameScene();
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        AudioManager.Instance.PlayAudio(AudioNameDef.background_noend, DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.Music);
        CreateAndGetUIPage<GamePanel>().Show();
    }

    protected override void OnDeactivity()
    {
        base.OnDeactivity();
        AudioManager.Instance.StopAudio(AudioNameDef.background_noend);
        CreateAndGetUIPage<GamePanel>().Hide();
    }
}
