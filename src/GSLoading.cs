/*
 * The state between two others. ChangeGS queues it in front of the target and asks it to jump:
 * the level going away is unloaded (the old state is destroyed, this one becomes current) and the
 * loading scene is loaded. Once that load is done it asks the manager, once, to jump on to the
 * target, which unloads this state and loads the target's scene.
 */
using UnityEngine;

public class GSLoading : GameState
{
    public const string SCENE_NAME = "LoadingScreen";

    private bool mJumped = false;

    public GSLoading()
    {
        mGameState = EGameState.GSLoading;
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
        if (mJumped)
            return;
        mJumped = true;
        GameStateManager.Instance.JmpToGS();
    }

    /// <summary>
    /// The next state calls this once its pages are up. A curtain closed to be opened by hand
    /// (ShowAnimationPlay(false)) opens here; one that opens by itself is left to its timers.
    /// </summary>
    public static void OpenCurtain()
    {
        GameObject loading = GameObject.FindGameObjectWithTag("Loading");
        if (loading == null)
            return;

        LoadingCanvas curtain = loading.transform.GetChild(0).GetComponent<LoadingCanvas>();
        if (curtain.gameObject.activeSelf && !curtain.IsInvoking("PlayOpenAnimation"))
        {
            curtain.PlayOpenAnimation();
            curtain.DestroyAnimation();
        }
    }
}
