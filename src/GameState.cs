/*
 * Base for every game state. It forwards the SystemBase lifecycle hooks to overridable OnGameState
 * methods and keeps a list of the UI pages it opened, so those pages are hidden and deleted when
 * the state is destroyed. GameStateManager drives Activity, Deactivity, PreloadingRes and
 * FinishLoadingScene, and also calls SwitchGS and JumpGS. An ISceneCommand passed at construction
 * is kept for subclasses to run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GameState的基类
/// 需要注意的是GameState类不是单件
/// </summary>
public abstract class GameState : SystemBase
{
	public const string SCENE_TAG = "SCENE_NAME";

	protected EGameState mGameState;
	protected EGameMode mGameMode;
    /// <summary>
    /// Pages opened through this state. Only the CreateAndGetUIPage overloads add to it, and
    /// OnSystemDestroy empties it.
    /// </summary>
    protected List<UIBoxBase> mGSUIPage = new List<UIBoxBase>();

	/// <summary>
	/// Command given by the creator, such as the jumpPageCommand that GameStateManager passes to
	/// GSMain. It stays null when the parameterless constructor is used.
	/// </summary>
	protected ISceneCommand Command{set;get;}

	public GameState(){}

	public GameState(ISceneCommand Command){
		this.Command = Command;
	}

	public EGameState pGameState {
		get { return mGameState; }
	}

	public EGameMode pGameMode {
		get { return mGameMode; }
	}

    public T CreateAndGetUIPage<T>(object data = null, UIBoxBase prePanel = null) where T : UIBoxBase
    {
        var page = UIManager.Instance.CreateAndGetUIPage<T>(data, prePanel);
        if (null == page)
            return null;

        // The manager may return a page that already exists, so the Contains check keeps each page
        // in the list only once.
        if (!mGSUIPage.Contains(page))
        {
            mGSUIPage.Add(page);
        }
        return page;
    }

    public T GetUIPage<T>() where T : UIBoxBase
    {
        // Matches only the exact type among the pages this state opened. Any other lookup goes to
        // UIManager, and the page it returns is not added to this state's list.
        for (int i = 0; i < mGSUIPage.Count; ++i)
        {
            if (mGSUIPage[i].GetType() == typeof(T))
            {
                return mGSUIPage[i] as T;
            }
        }
        return UIManager.Instance.GetUIPage<T>();
    }

    public UIBoxBase CreateAndGetUIPage(System.Type type, object data = null, UIBoxBase prePanel = null)
    {
        var page = UIManager.Instance.CreateAndGetUIPage(type, data, prePanel);
        if (null == page)
            return null;

        if (!mGSUIPage.Contains(page))
        {
            mGSUIPage.Add(page);
        }
        return page;
    }

    public UIBoxBase GetUIPage(System.Type type)
    {
        for (int i = 0; i < mGSUIPage.Count; ++i)
        {
            if (mGSUIPage[i].GetType() == type)
            {
                return mGSUIPage[i];
            }
        }
        return UIManager.Instance.GetUIPage(type);
    }

	/// <summary>
	/// 激活该GameState
	/// </summary>
	public void Activity(){
		OnActivity();
	}

	/// <summary>
	/// 使Gamestate处于非激活状态
	/// </summary>
	public void Deactivity(){
		OnDeactivity();
	}

	/// <summary>
	/// 开始预加载Res
	/// </summary>
	public void PreloadingRes() {
		// StartCoroutine is called on GameInterface.Instance, so that object hosts the subclass's
		// OnPreloadingRes coroutine.
		GameInterface.Instance.StartCoroutine(OnPreloadingRes());
	}

	/// <summary>
	/// 此方法在预加载资源结束后被调用
	/// </summary>
	public void FinishLoadingScene(){
		OnFinishLoadingScene();
	}

	#region The Methods Of SystemBase Class
	protected override void OnSystemInit(){
		OnGameStateInit();
	}

	protected override void OnSystemDestroy(){
		// Subclass cleanup runs first, while the pages still exist. Each tracked page is then
		// hidden and deleted from UIManager.
		OnGameStateDestroy();

        for (int i = 0; i < mGSUIPage.Count; ++i)
        {
            mGSUIPage[i].Hide();
            UIManager.Instance.DeleteUI(mGSUIPage[i]);
        }

        mGSUIPage.Clear();
	}

	protected override void OnSystemUpdate(float deltaTime){
		OnGameStateUpdate(deltaTime);
	}

	protected override void OnSystemFixedUpdate(float deltaTime) {
		OnGameStateFixedUpdate(deltaTime);
	}

	protected override void OnSystemLateUpdate(float deltaTime) {
		OnGameStateLateUpdate(deltaTime);
	}

	protected override void OnSystemLevelGoingUnload(){
		OnGameStateGoingUnload();
	}

	protected override void OnSystemLevelWasLoaded(int levelId){
		OnGameStateWasLoaded(levelId);
	}
	#endregion

	#region The Methods Of GameState Class
	protected virtual void OnGameStateInit(){}

	protected virtual void OnGameStateDestroy(){}

	protected virtual void OnGameStateUpdate(float deltaTime){}

	protected virtual void OnGameStateFixedUpdate(float deltaTime){}

	protected virtual void OnGameStateLateUpdate(float deltaTime){}

	protected virtual void OnGameStateGoingUnload(){}

	protected virtual void OnGameStateWasLoaded(int levelId){}

	protected virtual void OnActivity(){}

	protected virtual void OnDeactivity(){}

	public virtual void JumpGS(){}

	public virtual void SwitchGS(){}

	/// <summary>
	/// The default preload waits for one end-of-frame and then ends.
	/// </summary>
	protected virtual IEnumerator OnPreloadingRes() {yield return new WaitForEndOfFrame ();}

	protected virtual void OnFinishLoadingScene(){}
	#endregion
}
