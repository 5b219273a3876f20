/*
 * A level run (mode NormalGame) of PassData.curGamePass in the game scene. When the scene is
 * loaded the run is built, the run music plays, the HUD (GamePanel) shows and, while the first
 * guide group is not done, the tutorial's second step starts. A battle space switched in over it
 * hides the HUD until the state comes back.
 */
using System.Collections;
using UnityEngine;

public class GSGame : GameState
{
    public const string SCENE_NAME = "GameScreen";

    public GSGame()
    {
        mGameState = EGameState.GSGame;
        mGameMode = EGameMode.NormalGame;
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

        if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.FirstStart] == 0)
        {
            GuideManager.Instance.StartGuide(new GuidStep2Introduce());
        }
        GSLoading.OpenCurtain();
    }

    /// <summary>
    /// Builds the run of the current pass: its numbers (GameData), its sections and the role.
    /// </summary>
    protected virtual void CreateRun()
    {
        int pass = DataCenter.Instance.PassData.curGamePass;
        PassData passData = ConfigDataT<PassData>.dataMap[pass];
        GameData.NewRun(pass, passData.RunRate);
        CreateSectionManager.Instance.CreateGameScene(passData.MapId, passData.BattleSpaceId > 0);
        SingletonNoMono<RoleService>.Instance.CreateRole(DataCenter.Instance.RoleDataHandle.curRoleID);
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
