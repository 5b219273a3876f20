/*
 * Base of the obstacle and boss logics: each public lifecycle call forwards to its protected hook.
 */
public class LogicBase
{
    public void Init()
    {
        OnLogicInit();
    }

    public void Update(float deltaTime)
    {
        OnLogicUpdate(deltaTime);
    }

    public void FixedUpdate(float deltaTime)
    {
        OnLogicFixedUpdate(deltaTime);
    }

    public void LateUpdate(float deltaTime)
    {
    }

    public void Destroy()
    {
        OnLogicDestroy();
    }

    protected virtual void OnLogicInit() { }
    protected virtual void OnLogicUpdate(float deltaTime) { }
    protected virtual void OnLogicFixedUpdate(float deltaTime) { }
    protected virtual void OnLogicDestroy() { }
}
