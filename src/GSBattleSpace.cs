/*
 * A boss battle space, switched in over the run (GameStateManager.SwitchGS) and popped back out
 * (PopSwitchGS); it keeps the mode of the run it came from. While active it shows
 * BattleSpacePanel and plays the battle music; leaving it deletes its pages.
 */
public class GSBattleSpace : GameState
{
    public GSBattleSpace()
    {
        mGameState = EGameState.GSBattleSpace;
        mGameMode = GameStateManager.Instance.pCurrentGS.pGameMode;
    }

    public override void SwitchGS()
    {
        base.SwitchGS();
        CreateBattle();
    }

    /// <summary>
    /// Builds the battle space (its course and the boss).
    /// </summary>
    void CreateBattle()
    {
        CreateBattleSpaceManager.Instance.CreateBattleSpace();
    }

    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload();
        // The run this battle was switched in from ends with the level.
        GameStateManager.Instance.ClearSwitchGS();
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        AudioManager.Instance.PlayAudio(AudioNameDef.background_battle, DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.Music);
        CreateAndGetUIPage<BattleSpacePanel>().Show();
    }

    /// <summary>
    /// A battle space is left for good: PopSwitchGS then destroys it, and its pages go with it.
    /// </summary>
    protected override void OnDeactivity()
    {
        base.OnDeactivity();
        AudioManager.Instance.StopAudio(AudioNameDef.background_battle);
    }
}
