/*
 * A full-screen effect (smoke, victory, injury, skill...) shown by ScreenEffectRoot for a fixed
 * time. When it ends it calls its finish callback and its root drops it.
 */
public class ScreenEffect
{
    const float EFFECT_TIME = 1f;

    private uint mEffectId;
    private float mTimeLeft;
    private bool mPlaying;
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
        mTimeLeft = EFFECT_TIME;
        mPlaying = true;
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
        if (!mPlaying)
            return;

        mTimeLeft -= deltaTime;
        if (mTimeLeft > 0)
            return;

        mPlaying = false;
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
        mPlaying = false;
        mOnFinish = null;
        mParent = null;
    }
}
