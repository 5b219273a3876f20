/*
 * Abstract base for game-wide systems. Each ObjectBase lifecycle override calls the base first,
 * then the matching OnSystem hook, so subclasses override only the empty hooks they need.
 * SystemManager delivers level unload and load notices through the two public methods. ShowPanel
 * and HidePanel reach panels through the current game state.
 */
using UnityEngine;

public abstract class SystemBase : ObjectBase
{
    protected SystemBase() { }
    
    protected override void OnInit()
    {
        base.OnInit();
        OnSystemInit();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        OnSystemDestroy();
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        OnSystemUpdate(deltaTime);
    }

    protected override void OnFixedUpdate(float deltaTime)
    {
        base.OnFixedUpdate(deltaTime);
        OnSystemFixedUpdate(deltaTime);
    }

    protected override void OnLateUpdate(float deltaTime)
    {
        base.OnLateUpdate(deltaTime);
        OnSystemLateUpdate(deltaTime);
    }

    /// <summary>
    /// Public entry points called by SystemManager; they only forward to the overridable hooks.
    /// </summary>
    public void OnLevelGoingUnload()
    {
        OnSystemLevelGoingUnload();
    }

    public void OnLevelWasLoaded(int levelId)
    {
        OnSystemLevelWasLoaded(levelId);
    }

	protected virtual void OnSystemInit() { }
	protected virtual void OnSystemDestroy() { }
	protected virtual void OnSystemUpdate(float deltaTime) { }
	protected virtual void OnSystemFixedUpdate(float deltaTime) { }
	protected virtual void OnSystemLateUpdate(float deltaTime) { }
	protected virtual void OnSystemLevelGoingUnload() { }
	protected virtual void OnSystemLevelWasLoaded(int levelId) { }

    public T ShowPanel<T>(object data = null,UIBoxBase prePanel = null) where T : UIBoxBase
    {
        // The page of type T comes from the current game state's CreateAndGetUIPage, with data and
        // prePanel, and is shown before it is returned.
        T t = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>(data,prePanel);
        t.Show();
        return t;
    }

    public T HidePanel<T>() where T : UIBoxBase
    {
        // Gets the page the same way, with null data and no previous panel, then hides it.
        T t = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>(null, null);
        t.Hide();
        return t;
    }
}
