/*
 * Owns the ordered list of game systems and fans every lifecycle call out to them in list order.
 * Initialize applies screen and frame settings, loads global game data, fills the list in
 * CreateSystem, then initialises every system in that same order. On level unload every system is
 * notified first, then all pools are released. Destroy destroys each system and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemManager : SingletonNoMono<SystemManager>
{
    List<SystemBase> mSystemList;

    public SystemManager()
    {
        mSystemList = new List<SystemBase>();
    }

    public void Initialize()
    {
        SetResolution();

        // Global game data is loaded before any system is created or initialised.
        GameCommand.GetGameGlobalData();
        CreateSystem();
        InitSystem();
    }

	public void Destroy()
	{
		DestroySystem();
	}

	public void Update(float deltaTime)
	{
		UpdateSystem(deltaTime);
	}

	public void FixedUpdate(float deltaTime)
	{
		FixedUpdateSystem(deltaTime);
	}

	public void LateUpdate(float deltaTime)
	{
		LateUpdateSystem(deltaTime);
	}

	public void OnLevelGoingUnload()
	{
		SystemLevelGoingUnload();
	}

	public void OnLevelWasLoaded(int levelId)
	{
		SystemLevelWasLoaded(levelId);
	}

	void InitSystem()
	{
		for (int i = 0; i < mSystemList.Count; ++i)
		{
			mSystemList[i].Init();
		}
	}

	void DestroySystem()
	{
		for (int i = 0; i < mSystemList.Count; ++i)
		{
			mSystemList[i].Destroy();
		}

		ClearSystemBase();
	}

	void UpdateSystem(float deltaTime)
	{
		for (int i = 0; i < mSystemList.Count; ++i)
		{
			mSystemList[i].Update(deltaTime);
		}
	}

	void FixedUpdateSystem(float deltaTime)
	{
		for (int i = 0; i < mSystemList.Count; ++i)
		{
			mSystemList[i].FixedUpdate(deltaTime);
		}
	}

	void LateUpdateSystem(float deltaTime)
	{
		for (int i = 0; i < mSystemList.Count; ++i)
		{
			mSystemList[i].LateUpdate(deltaTime);
		}
	}

	void SystemLevelGoingUnload()
	{
		for (int i = 0; i < mSystemList.Count; ++i)
		{
			mSystemList[i].OnLevelGoingUnload();	
		}
		// Runs after every system has handled the unload, so systems such as SpawnManager clear
		// their resources before the pools go away. Pool handles must then be fetched again on
		// level load.
		PoolsManager.Instance.ReleasePools();
	}

	void SystemLevelWasLoaded(int levelId)
	{
		for (int i = 0; i < mSystemList.Count; ++i)
		{
			mSystemList[i].OnLevelWasLoaded(levelId);
		}
	}

    /// <summary>
    /// The order of these calls is the order of init, update, unload and destroy for all systems.
    /// </summary>
    void CreateSystem()
    {
        //首先加载的部分
        AddSystemBase(SDKHandler.Instance);

        AddSystemBase(AudioManager.Instance);

        AddSystemBase(RenderTextureManager.Instance);

        AddSystemBase(UIManager.Instance);

        AddSystemBase(SpawnManager.Instance);

        AddSystemBase(GuideManager.Instance);

		AddSystemBase(CfgCollectorManager.Instance);

        AddSystemBase(TutorialManager.Instance);

		AddSystemBase(GameSceneManager.Instance);

		AddSystemBase(GameStateManager.Instance);

        AddSystemBase(EnvironmentManager.Instance);

        AddSystemBase(ScreenEffectManager.Instance);

        AddSystemBase(QualityHelper.Instance);

        AddSystemBase(PurchaseManager.Instance);

        AddSystemBase(EnergyManager.Instance);

        AddSystemBase(InputFeedback.Instance);
    }

    void AddSystemBase(SystemBase sb)
    {
        // Duplicates are ignored, so each system appears once and keeps its first position.
        if (!mSystemList.Contains(sb))
        {
            mSystemList.Add(sb);
        }
    }

	/// <summary>
	/// A system already listed is removed and inserted again at the front. The recursion ends after
	/// one step, because the second call no longer finds it.
	/// </summary>
	void InsertSystemBaseAtTop(SystemBase sb)
	{
		if (!mSystemList.Contains(sb))
		{
			mSystemList.Insert(0, sb);
		}
		else
		{
			RemoveSystemBase(sb);
			InsertSystemBaseAtTop(sb);
		}
	}

	void RemoveSystemBase(SystemBase sb)
	{
		if (mSystemList.Contains(sb))
		{
			mSystemList.Remove(sb);
		}
	}

	void ClearSystemBase()
	{
		mSystemList.Clear();
	}

    void SetResolution()
    {
        // -1 is SleepTimeout.NeverSleep, which keeps the screen awake.
        Screen.sleepTimeout = -1;

        Screen.autorotateToLandscapeLeft = false;

        Screen.autorotateToLandscapeRight = false;

        Screen.autorotateToPortrait = false;

        Screen.autorotateToPortraitUpsideDown = false;

        // Locked to landscape left with all auto-rotation off; the frame rate is capped at 30.
        Screen.orientation =  ScreenOrientation.LandscapeLeft;

        Application.targetFrameRate = 30;
    }
}
