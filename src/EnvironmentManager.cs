/*
 * The scene's environment: CreateEnvironment puts the sky box material named by the level data
 * (a Resources path) on the scene; a level change lets it go.
 */
using UnityEngine;

public class EnvironmentManager : SystemBase
{
    private static object mLock = new object();
    private static EnvironmentManager mInstance = null;
    public static EnvironmentManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new EnvironmentManager();
                }
                return mInstance;
            }
        }
    }

    private ResMaterial mSkyBox = null;

    public void CreateEnvironment(string skyBox)
    {
        ReleaseSkyBox();
        mSkyBox = ObjectLoader.LoadMaterial(skyBox);
        RenderSettings.skybox = mSkyBox == null ? null : mSkyBox.pMaterial;
    }

    protected override void OnSystemLevelGoingUnload()
    {
        base.OnSystemLevelGoingUnload();
        ReleaseSkyBox();
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        ReleaseSkyBox();
    }

    void ReleaseSkyBox()
    {
        if (mSkyBox != null)
        {
            RenderSettings.skybox = null;
            mSkyBox.Destroy();
            mSkyBox = null;
        }
    }
}
