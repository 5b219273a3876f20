/*
 * The endless run (mode EndlessGame) in the game scene: a GSGame whose run is the endless one.
 * When the scene is loaded the endless run is built, the run music plays and the HUD (GamePanel,
 * with its endless bars) shows. A battle space switched in over it hides the HUD until the state
 * comes back.
 */
public class GSEndless : GSGame
{
    public GSEndless()
    {
        mGameState = EGameState.GSEndless;
        mGameMode = EGameMode.EndlessGame;
    }

    /// <summary>
    /// Builds the endless run: a random EndlessModeData row, its numbers (GameData, with the saved
    /// count of the current endless task), its first section and the role.
    /// </summary>
    protected override void CreateRun()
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
}
