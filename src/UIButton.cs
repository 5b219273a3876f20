/*
 * Turns an image element into a button. Unity's EventSystem calls the pointer handlers, which
 * invoke the bound onDown, onUp and onClick delegates. When NeedAnimate is set, they also drive a
 * press tween: pressing plays the scale tween backward toward 0.9, and releasing or leaving plays
 * it forward to full size.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UGUI;
/// <summary>
/// Button 类型
/// </summary>
public class UIButton : UIImage, IEventSystemHandler, IPointerExitHandler,
                                        IPointerDownHandler,
                                        IPointerUpHandler,
                                        IPointerClickHandler
{
    /// <summary>
    /// 左键
    /// </summary>
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    private bool Animateinited;

    private bool _needAnimate = true;
    public bool NeedAnimate
    {
        get { return _needAnimate; }
        set { _needAnimate = value; }
    }

    protected override void OnCreate()
    {
        base.OnCreate();
    }
    /// <summary>
    /// Plays the tween forward once so the button starts at full size; this relies on Create having
    /// made the tween.
    /// </summary>
    protected override bool OnInit()
    {
        OnButtonUp();
        return base.OnInit();
    }

    /// <summary>
    /// NeedAnimate is read here during Create, so it must be set before Create to skip making the
    /// tween. Otherwise this builds a 0.2 s BackIn scale from 0.9 to 1.
    /// </summary>
    protected override UITweenerBase CreateDefaultTweener()
    {
        if (!NeedAnimate)
            return null;

        UITweenScale tween = gameObject.AddComponent(typeof(UITweenScale)) as UITweenScale;
        tween.duration = 0.2f;
        tween.from = new Vector3(0.9f, 0.9f, 1);
        tween.to = Vector3.one;
        tween.tweenGroup = -1;
        tween.method = UITweenerBase.Method.BackIn;

        tween.enabled = false;
        tween.ignoreTimeScale = true;

        return tween;
    }

    protected virtual void OnExit()
    {
        if (NeedAnimate)
            DefaultTweener.PlayForward();
    }

    protected virtual void OnButtonUp()
    {
        if (NeedAnimate)
            DefaultTweener.PlayForward();
    }

    protected virtual void OnButtonDown()
    {
        if (NeedAnimate)
           DefaultTweener.PlayReverse();
    }

    public override void PlayShowAnimation()
    {
        base.PlayShowAnimation();
    }

    #region event
    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
            onDown(gameObject);

        OnButtonDown();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
            onUp(gameObject);

        OnButtonUp();
    }

    /// <summary>
    /// A click only fires the delegate; the press animation is handled by down and up.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
            onClick(gameObject);

    }


    /// <summary>
    /// 鼠标离开区域
    /// </summary>
    /// <param name="eventData"></param>
    public virtual void OnPointerExit(PointerEventData eventData)
    {
        OnExit();
    }

    /// <summary>
    /// 绑定按钮点击事件
    /// </summary>
    /// <param name="vd"></param>
    public virtual void OnBindEventClick(VoidDelegate vd)
    {
        // Assignment replaces any handler bound before, and the Down and Up binders behave the
        // same way, so only the latest handler runs.
        onClick = vd;
    }

    /// <summary>
    /// 绑定按钮down事件
    /// </summary>
    /// <param name="vd"></param>
    public virtual void OnBindEventDown(VoidDelegate vd)
    {
        onDown = vd;
    }

    /// <summary>
    /// 绑定按钮up事件
    /// </summary>
    /// <param name="vd"></param>
    public virtual void OnBindEventUp(VoidDelegate vd)
    {
        onUp = vd;
    }

    #endregion
}
