/*
 * Base for the UI pages and elements here. It runs a two-step lifecycle: Create runs OnCreate,
 * which caches the RectTransform and finds or builds a scale tween, and Init runs OnInit, whose
 * result becomes pInit. Show and Hide switch the GameObject on or off and then run OnShow or
 * OnHide. Those play or rewind the default tween, and OnHide also discards dynamically added
 * elements. Child widgets are wrapped through GetElement and the AddElement overloads. Each adds
 * the component if it is missing, records it in mElementList, then calls Create and Init on it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UGUI;
using Object = UnityEngine.Object;

public abstract class UIBase : MonoBehaviour
{
    protected string mPageName = string.Empty;
    /// <summary>
    /// Every element wrapped by GetElement or AddElement, in registration order;
    /// RemoveDynamicElements takes the dynamic ones back out.
    /// </summary>
    protected List<UIElement> mElementList;
    /// <summary>
    /// 动态创建的列表元素
    /// </summary>
    protected List<UIElement> dynamicElements;

    protected bool mInit;
    /// <summary>
    /// Read by RemoveDynamicElements: a dynamic element flagged this way is unregistered but its
    /// GameObject is not destroyed.
    /// </summary>
    bool _isSample;

    public bool IsSample { get { return _isSample; } set { _isSample = value; } }

    public bool pInit
    {
        get { return mInit; }
    }

    protected bool mIsShow;

    public bool pIsShow
    {
        get { return mIsShow; }
        // Reacts only to an actual change, and the new value is stored before Show or Hide is
        // called.
        set
        {
            if (mIsShow != value)
            {
                mIsShow = value;

                if (mIsShow)
                {
                    Show();
                }
                else
                {
                    Hide();
                }
            }
        }
    }
    public RectTransform rectTransform { get; set; }

    /// <summary>
    /// Runs when Unity constructs the component, so mElementList exists before Create;
    /// dynamicElements is created lazily by the AddElement overloads.
    /// </summary>
    public UIBase()
    {
        mElementList = new List<UIElement>();
    }
    /// <summary>
    /// 界面显示动画
    /// </summary>
    protected UITweenerBase _defaultTween;

    public abstract void Back();

    /// <summary>
    /// Scans the UITweenerBase components on this object on every read and returns the first whose
    /// tweenGroup is -1, or null. CreateDefaultTweener tags its tween with -1, so a later read
    /// finds it.
    /// </summary>
    public UITweenerBase DefaultTweener
    {
        get
        {
            UITweenerBase[] tweeners = GetComponents<UITweenerBase>();
            if (tweeners != null && tweeners.Length > 0)
            {
                for (int i = 0; i < tweeners.Length; ++i)
                {
                    if (tweeners[i].tweenGroup == -1)
                        return tweeners[i];
                }
            }
            return null;
        }
    }

    public string pPageName
    {
        get
        {
            return mPageName;
        }
        set
        {
            mPageName = value;
        }
    }
    /// <summary>
    /// Create must come before Init and Show, because OnCreate sets rectTransform and the
    /// _defaultTween that PlayShowAnimation and PlayHideAnimation use.
    /// </summary>
    public void Create()
    {
        OnCreate();
    }


    public void Init()
    {
        mInit = OnInit();
    }

    /// <summary>
    /// Returns early only when the object is both flagged shown and active; otherwise it activates
    /// the object and runs OnShow, which by default plays the show tween.
    /// </summary>
    public virtual void Show()
    {
        if (mIsShow && gameObject.activeSelf)
            return;

        mIsShow = true;
        gameObject.SetActive(mIsShow);
        OnShow();
    }

    /// <summary>
    /// Returns early only when the object is both flagged hidden and inactive, so a mismatch
    /// between flag and active state is resolved by deactivating and running OnHide.
    /// </summary>
    public virtual void Hide()
    {
        if (!mIsShow && !gameObject.activeSelf)
            return;

        mIsShow = false;
        gameObject.SetActive(mIsShow);

        OnHide();
    }

    /// <summary>
    /// Hides first so the OnHide cleanup (tween rewind, dynamic element removal) runs before the
    /// OnDestroyUI hook; nothing here destroys the GameObject.
    /// </summary>
    public void DestroyUI()
    {
        Hide();
        OnDestroyUI();
    }

    protected virtual void OnCreate()
    {
        rectTransform = GetComponent(typeof(RectTransform)) as RectTransform;

        _defaultTween = DefaultTweener;
        if (_defaultTween == null)
        {
            _defaultTween = CreateDefaultTweener();
        }
    }
    /// <summary>
    /// Fallback used only when no tween with tweenGroup -1 exists: a 0.2 s linear scale from 0.01
    /// to 1, disabled until PlayTweener enables it, and unaffected by timeScale.
    /// </summary>
    protected virtual UITweenerBase CreateDefaultTweener()
    {
        UITweenScale tween = gameObject.AddComponent(typeof(UITweenScale)) as UITweenScale;
        tween.duration = 0.2f;
        tween.from = new Vector3(0.01f, 0.01f, 0.01f);
        tween.to = Vector3.one;
        tween.tweenGroup = -1;
        tween.enabled = false;
        tween.ignoreTimeScale = true;
        tween.withoutCurve = true;
        tween.method = UITweenerBase.Method.Linear;
        return tween;
    }
    protected virtual bool OnInit()
    {
        return true;
    }

    protected virtual void OnShow()
    {
        PlayShowAnimation();
    }

    protected virtual void OnHide()
    {
        PlayHideAnimation();

        RemoveDynamicElements();
    }

    protected virtual void OnDestroyUI()
    {

    }

    public virtual void StartNumFlash()
    {

    }

    /// <summary>
    /// Resolves childNode as a path relative to this transform, and a missing child gives null.
    /// Otherwise the T component is reused or added, registered, and given Create and Init.
    /// </summary>
    public T GetElement<T>(string childNode) where T : UIElement
    {
        Transform child = gameObject.transform.Find(childNode);
        if (null == child)
        {
            return default(T);
        }

        T com = gameObject.transform.Find(childNode).gameObject.GetComponent(typeof(T)) as T;
        if (com == null)
        {
            com = gameObject.transform.Find(childNode).gameObject.AddComponent(typeof(T)) as T;
        }

        com.Root = gameObject.transform.Find(childNode);
        mElementList.Add(com);
        com.Create();
        com.Init();

        return com;
    }

    /// <summary>
    /// Clones the child at childNode and places the clone beside it. A path with no '/' parents the
    /// clone to this transform, while 'List/Item' parents it to the 'List' child. Unlike
    /// GetElement, the clone is tracked in dynamicElements, so the next Hide destroys it.
    /// </summary>
    public T AddElement<T>(string childNode, string name) where T : UIElement
    {
        T com = null;


        Transform parent;
        GameObject obj = gameObject.transform.Find(childNode).gameObject;

        int index = childNode.IndexOf('/');
        if (index < 0)
            parent = transform;
        else
            parent = gameObject.transform.Find(childNode.Substring(0, childNode.LastIndexOf('/')));

        GameObject go = Instantiate(obj, Vector3.zero, Quaternion.identity);

        if (parent != null)
            go.transform.SetParent(parent, false);

        go.name = name;

        // reset local
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        com = go.GetComponent(typeof(T)) as T;

        if (com == null)
        {
            com = go.AddComponent(typeof(T)) as T;
        }

        mElementList.Add(com);

        if (dynamicElements == null)
        {
            dynamicElements = new List<UIElement>();
        }

        dynamicElements.Add(com);

        com.Root = go.transform;
        com.Create();
        com.Init();

        return com;
    }

    /// <summary>
    /// Returns an already added dynamic element whose GameObject name equals name instead of
    /// creating another. A name with '/' takes its parent from that path under this transform and
    /// names the object after the last segment: 'Grid/Cell3' gives parent 'Grid' and name 'Cell3'.
    /// Otherwise the template's own parent is used. When the template already carries the name, the
    /// template itself is wrapped rather than cloned.
    /// </summary>
    public T AddElement<T>(GameObject childNode, string name) where T : UIElement
    {
        if (dynamicElements != null && dynamicElements.Count > 0)
        {
            foreach (UIElement element in dynamicElements)
            {
                if (element.name == name)
                {
                    return element as T;
                }
            }
        }
        T com = null;

        Transform parent;
        GameObject go;

        int index = name.IndexOf('/');
        if (index < 0)
            parent = childNode.transform.parent;
        else
            parent = transform.Find(name.Substring(0, name.LastIndexOf('/')));

        if (childNode.name == name)
            go = childNode;
        else
            go = Instantiate(childNode, Vector3.zero, Quaternion.identity);

        if (parent != null)
            go.transform.SetParent(parent, false);

        go.name = index < 0 ? name : name.Substring(name.LastIndexOf('/') + 1, (name.Length - name.LastIndexOf('/') - 1));

        // reset local
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        com = go.GetComponent(typeof(T)) as T;

        if (com == null)
        {
            com = go.AddComponent(typeof(T)) as T;
        }

        mElementList.Add(com);

        if (dynamicElements == null)
        {
            dynamicElements = new List<UIElement>();
        }

        dynamicElements.Add(com);

        com.Root = go.transform;
        com.Create();
        com.Init();

        return com;
    }

    /// <summary>
    /// Gets the T page from the current game state, passing data and the previous panel along, then
    /// shows it.
    /// </summary>
    public T ShowPanel<T>(object data = null, UIBoxBase prePanel = null) where T : UIBoxBase
    {
        T uibasePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>(data, prePanel);
        uibasePanel.Show();
        return uibasePanel;
    }

    public T HidePanel<T>() where T : UIBoxBase
    {
        T uibasePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>(null);
        uibasePanel.Hide();
        return uibasePanel;
    }

    /// <summary>
    /// Unregisters each dynamic element and destroys its GameObject. Entries flagged _isSample are
    /// kept, and so is the entry at index 0 unless deleteAll is true. With three entries and
    /// deleteAll false, the first survives and the other two are destroyed; the list is then
    /// cleared.
    /// </summary>
    public virtual void RemoveDynamicElements(bool deleteAll = false)
    {
        if (dynamicElements == null || dynamicElements.Count == 0)
        {
            return;
        }

        for (int i = 0; i < dynamicElements.Count; i++)
        {
            if (!mElementList.Contains(dynamicElements[i]))
            {
                return;
            }

            mElementList.Remove(dynamicElements[i]);
            if ((i == 0 && !deleteAll) || dynamicElements[i]._isSample)
            {
                continue;
            }
            Destroy(dynamicElements[i].gameObject);
        }

        dynamicElements.Clear();
    }

    public virtual void PlayShowAnimation()
    {
        if (null != _defaultTween)
        {
            PlayTweener(_defaultTween);
        }
    }

    /// <summary>
    /// Enables the tween before rewinding and playing it, because CreateDefaultTweener leaves it
    /// disabled.
    /// </summary>
    protected void PlayTweener(UITweenerBase tb)
    {
        if (null != tb)
        {
            tb.enabled = true;
            tb.ResetToBeginning();
            tb.PlayForward();
        }
    }

    /// <summary>
    /// Only rewinds the tween to its start scale; no reverse animation is played on hide.
    /// </summary>
    public virtual void PlayHideAnimation()
    {
        if (_defaultTween != null)
        {
            _defaultTween.ResetToBeginning();
        }


    }

    /// <summary>
    /// Uses MonoBehaviour.Invoke, so methodname must name a method on this component and time is in
    /// seconds.
    /// </summary>
    protected void WaitMethod(string methodname, float time)
    {
        Invoke(methodname, time);
    }
}
