/*
 * A full-screen effect (smoke, victory, injury, skill...) shown by ScreenEffectRoot for a fixed
 * time. When it ends it calls its finish callback and its root drops it.
 */
public class ScreenEffect
{
    const float EFFECT_TIME = 1f;

    private uint mEffectId;
    private Timer mTimer;
    private ScreenEffectRoot mParent;
    private OnEffectFinish mOnFinish;

    public ScreenEffect(uint effectId)
    {
        mEffectId = effectId;
    }

    public uint pEffectId
    {
        get { return mEffectId; }
    }

    public void CreateEffect()
    {
        mTimer = Timer.CreateTimer(EFFECT_TIME, OnTimerFinish);
    }

    public void SetParent(ScreenEffectRoot parent)
    {
        mParent = parent;
    }

    public void SetEffectFinish(OnEffectFinish onFinish)
    {
        mOnFinish = onFinish;
    }

    public void Update(float deltaTime)
    {
        if (mTimer != null)
            mTimer.Update(deltaTime);
    }

    private void OnTimerFinish(ParamTable table)
    {
        mTimer = null;
        if (mOnFinish != null)
        {
            mOnFinish();
        }
        if (mParent != null)
        {
            mParent.RemoveEffect(mEffectId);
        }
    }

    public void Release()
    {
        mTimer = null;
        mOnFinish = null;
        mParent = null;
    }
}
