/*
 * Stops and resumes the play of the scene: GameStop freezes scaled time, GameContinue lets it run
 * again. A level change resumes it, so no scene starts frozen.
 */
using UnityEngine;

public class GameSceneManager : SystemBase
{
    private static object mLock = new object();
    private static GameSceneManager mInstance = null;
    public static GameSceneManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new GameSceneManager();
                }
                return mInstance;
            }
        }
    }

    public void GameStop()
    {
        Time.timeScale = 0f;
    }

    public void GameContinue()
    {
        Time.timeScale = 1f;
    }

    protected override void OnSystemLevelGoingUnload()
    {
        base.OnSystemLevelGoingUnload();
        GameContinue();
    }
}
