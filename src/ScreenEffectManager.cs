/*
 * Owns the ScreenEffectRoot and starts screen effects by id (EScreenEffectType). Effects run in
 * unscaled time, since some play while the game is stopped and resume it when they end.
 */
using UnityEngine;

public class ScreenEffectManager : SystemBase
{
    private static object mLock = new object();
    private static ScreenEffectManager mInstance = null;
    public static ScreenEffectManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new ScreenEffectManager();
                }
                return mInstance;
            }
        }
    }

    private ScreenEffectRoot mRoot = null;

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        mRoot = new ScreenEffectRoot();
        mRoot.Init();
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        if (mRoot != null)
        {
            mRoot.Destroy();
            mRoot = null;
        }
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (mRoot != null)
        {
            mRoot.Update(Time.unscaledDeltaTime);
        }
    }

    /// <summary>
    /// Starts the effect; one of the same id that is still running is replaced. Null before the
    /// system is initialised.
    /// </summary>
    public ScreenEffect CreateScreenEffect(uint effectId)
    {
        if (mRoot == null)
            return null;

        ScreenEffect se = new ScreenEffect(effectId);
        mRoot.CreateScreenEffect(se);
        return se;
    }
}
