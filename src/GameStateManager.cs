/*
 * Lazily created singleton that owns the current game state and changes states in two ways.
 * ChangeGS queues a GSLoading state and then the target in the jump list, and asks the loading
 * state to jump. On each level unload the current state is destroyed and the front of the jump
 * list becomes current, so the loading state comes first and the target next. SwitchGS keeps the
 * outgoing state alive in a second list so that PopSwitchGS can return to it. Frame updates reach
 * only the current state.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameStateManager : SystemBase {
    /// <summary>
    /// Pending states, in the order they become current on the next level unloads. PopGS takes them
    /// from index 0.
    /// </summary>
    protected List<GameState> mJumpGSList = null;
    /// <summary>
    /// States left through SwitchGS, deactivated but not destroyed. New entries go at the end and
    /// PopSwitchGS takes them from the end.
    /// </summary>
    protected List<GameState> mSwitchGSList = null;

    private GameState mCurrentGS = null;

	public GameStateManager () {
		mJumpGSList = new List<GameState>();
		mSwitchGSList = new List<GameState> ();
	}

    #region 单例模式
    private static object mLock = new object();
    private static GameStateManager mInstance = null;
    
    public static GameStateManager Instance{
        get{
            lock(mLock){
                if(mInstance == null){
                    mInstance = new GameStateManager ();
                }				
					
                return mInstance;
            }			
        }
    }
    #endregion

    public GameState pCurrentGS {
        get { return mCurrentGS; }
    }

    ///!!!慎用此方法，在OnLevelGoingUnload中新生成的Script和MonoBehaviour不会去调用自身的Init方法
    ///!!!新生成的Script，如果直接调用将与他相关联的Script的中的方法，例如 MonoBehaviour，直接挂到一个新生成的GameObject上！！！
    ///!!!而不是等到MonoBehaviour的OnLevelGoingUnload方法调用时候才会去调用MonoBehaviour的Init方法
    ///!!!在OnLevelGoingUnload中不要直接生成与MonoBehaviour相关的东西，要生成可以使用loadLevel的方式去生成GS，不然会出问题
	/// <summary>
	/// 切换游戏状态 如果存在当前的GS会进行OnLevelGoingUnload 并调用OnLevelWasLoaded 如果不存在则直接切换到下一个GS
	/// </summary>
	/// <typeparam name="T">要切换到的GameState</typeparam>
	public void ChangeGS<T>() where T : GameState, new() {
		GSLoading loadingGS = new GSLoading ();
		mJumpGSList.Add (loadingGS);
		mJumpGSList.Add (new T());
		loadingGS.JumpGS ();
	}

    /// <summary>
    /// same as ChangeGS<T>, but the GameState is not the same instance!!!!!
    /// because music and cartoon can not be played when ChangeGS, so I need this function
    /// </summary>
    /// <param name="state"></param>
    public void ChangeGS(GameState state)
    {
        GSLoading loadingGS = new GSLoading();
        mJumpGSList.Add(loadingGS);
        mJumpGSList.Add(state);
        loadingGS.JumpGS();
    }

    /// <summary>
    /// 切换游戏状态 验证传入的游戏状态合法性
    /// </summary>
    /// <param name="gs">要切换到的游戏状态</param>
    public void SwitchGS(GameState gs) {
		// The outgoing state keeps its pages and data; it only stops being current and receiving
		// updates.
		if(mCurrentGS != null) {
			mCurrentGS.Deactivity();
			mSwitchGSList.Add (mCurrentGS);
		}
		mCurrentGS = gs;
		mCurrentGS.SwitchGS();
		mCurrentGS.Activity();
    }

    /// <summary>
    /// 切换到上级游戏状态
    /// </summary>
    public void PopSwitchGS() {
		if(mCurrentGS != null) {
			mCurrentGS.Deactivity();
		}
		GameState tempGS = null;
		// The last saved state comes back: after switching A to B to C the list holds A and B, and
		// a pop destroys C and makes B current. When the list is empty, the error is logged and the
		// state that was just deactivated stays current.
		if(mSwitchGSList.Count > 0) {
			tempGS = mSwitchGSList[mSwitchGSList.Count - 1];
			mSwitchGSList.RemoveAt(mSwitchGSList.Count - 1);
		}
		else {
            Logger.Error("operation Error!!!!!SwitchGSList is 0");
			return;
		}
		if(mCurrentGS != null) {
			mCurrentGS.Destroy();
		}
		mCurrentGS = tempGS;
		mCurrentGS.SwitchGS();
		mCurrentGS.Activity();
    }

    /// <summary>
    /// 清除栈 清除缓存中的游戏状态
    /// </summary>
    public void ClearSwitchGS() {
		for(int i=0; i < mSwitchGSList.Count; ++i) {
			mSwitchGSList[i].Deactivity();
			mSwitchGSList[i].Destroy();
		}
		mSwitchGSList.Clear();
    }

	/// <summary>
	/// 跳到待跳转列表中的下一个GS
	/// </summary>
	public void JmpToGS(){
		if (mJumpGSList.Count > 0) {
			// The front state is asked to jump but stays in the list; PopGS removes it later, at
			// level unload.
			mJumpGSList [0].JumpGS ();
		}
	}

	protected override void OnSystemInit() {
		base.OnSystemInit();

        // If group 1 is not finished, the first tutorial step runs, and that step changes to the
        // game state itself. If group 1 is done but group 2 is not, the main state gets a command
        // that opens the level-select page. Otherwise the main state starts with no command.
        if(DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.FirstStart] == 0)
        {
            GuideManager.Instance.StartGuide(new GuidStep1Start());
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Second] == 0)
        {
            Instance.ChangeGS(new GSMain(new jumpPageCommand()));
        }
        else 
            this.ChangeGS<GSMain> ();
    }

    /// <summary>
    /// 销毁系统时 释放所有的 游戏状态
    /// </summary>
    protected override void OnSystemDestroy() {
		base.OnSystemDestroy();

		if(mCurrentGS != null) {
			mCurrentGS.Destroy();
		}
		for(int i=0; i < mJumpGSList.Count; ++i) {
			mJumpGSList[i].Destroy();
        }
        for (int i = 0; i < mSwitchGSList.Count; ++i)
        {
            mSwitchGSList[i].Destroy();
        }

		mJumpGSList.Clear();
		mSwitchGSList.Clear();
    }

	protected override void OnSystemUpdate(float deltaTime){
		base.OnSystemUpdate(deltaTime);
		if(mCurrentGS != null) {
			mCurrentGS.Update(deltaTime);
		}
	}

	protected override void OnSystemFixedUpdate(float deltaTime) {
		base.OnSystemFixedUpdate(deltaTime);
		if(mCurrentGS != null) {
			mCurrentGS.FixedUpdate(deltaTime);
		}
	}

	protected override void OnSystemLateUpdate(float deltaTime) {
		base.OnSystemLateUpdate(deltaTime);
		if(mCurrentGS != null) {
			mCurrentGS.LateUpdate(deltaTime);
		}
	}

	protected override void OnSystemLevelGoingUnload() {
		base.OnSystemLevelGoingUnload();

		if(mCurrentGS != null) {
			mCurrentGS.OnLevelGoingUnload();
			// The old state is destroyed before the next one is initialised, and each unload takes
			// only the front of the jump list.
			mCurrentGS.Destroy();
			mCurrentGS = null;
		}

		mCurrentGS = PopGS();
		if(mCurrentGS != null) {
			mCurrentGS.Init();
		}
	}

	protected override void OnSystemLevelWasLoaded(int levelId){
		base.OnSystemLevelWasLoaded(levelId);

		if(mCurrentGS != null) {
			mCurrentGS.OnLevelWasLoaded(levelId);
		}
	}

	/// <summary>
	/// 预加载资源
	/// </summary>
	public void PreloadingRes() {
		if(mCurrentGS != null) {
			mCurrentGS.PreloadingRes();
		}
	}

	/// <summary>
	/// 结束从中间Scene过来的加载
	/// </summary>
	public void FinishLoadingScene() {
		if(mCurrentGS != null) {
			mCurrentGS.FinishLoadingScene();
		}
	}

	public GameState PopGS() {
		if(mJumpGSList.Count > 0) {
			GameState tempGS = mJumpGSList[0];
			mJumpGSList.RemoveAt(0);
			return tempGS;
		}
		return null;
	}

	public void PushGS(GameState gs) {
		mJumpGSList.Add(gs);
	}


}
