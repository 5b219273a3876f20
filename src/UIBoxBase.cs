/*
 * Extends UIBase for full panels. On hide, instead of deactivating, it turns off the UI Graphics
 * underneath, shifts the panel 10000 units right and unregisters it from UIManager. Show reverses
 * that and moves the panel to the last sibling so it draws on top. OnInit must run before Show or
 * Hide: it creates the graphics list and caches the child renderers that the sorting properties
 * update along with the Canvas. The class also offers number shortening for labels and a helper
 * that plays the shared loading panel's closing animation.
 */
using UnityEngine;
using UGUI;
using System;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class UIBoxBase : UIBase
{
    protected UIInterface mInterface;
    private LoadingCanvas thisloadcanvas;
    /// <summary>
    /// use for on/off the ui graphic
    /// </summary>
    private List<Graphic> graphics;

    public override void Back()
    {
    }

    public UIInterface pInterface
    {
        get
        {
            return mInterface;
        }
    }

    /// <summary>
    /// 运营活动类界面，礼品领取完毕，需要关闭界面
    /// </summary>
    bool isGiftFinished = false;






    public bool IsGiftFinished
    {
        get { return isGiftFinished; }
        set { isGiftFinished = value; }
    }

    private bool needBlackBG = true;

    public bool NeedBlackBG
    {
        get { return needBlackBG; }
        set { needBlackBG = value;  }
    }

    protected UIBoxBase prePanel = null;

    protected UIBoxBase PrePanel
    {
        get
        {
            return prePanel;
        }
        set
        {
            prePanel = value;
        }
    }

    /// <summary>
    /// Writes the layer to the Canvas and to each Renderer collected in OnInit, so non-UI renderers
    /// in the panel sort with it; renderers added later are not covered.
    /// </summary>
    public string pSortingLayerName
    {
        get { return pCanvas.sortingLayerName; }
        set
        {
            pCanvas.sortingLayerName = value;
            for (int i = 0; i < mUIRendererList.Count; i++)
            {
                mUIRendererList[i].sortingLayerName = value;
            }
        }
    }

    public int pSortingOrder
    {
        get
        {
            return pCanvas.sortingOrder;
        }
        set
        {
            pCanvas.sortingOrder = value;
            for (int i = 0; i < mUIRendererList.Count; i++)
            {
                mUIRendererList[i].sortingOrder = value;
            }
        }
    }

    protected Canvas mCanvas;
    protected GraphicRaycaster mGraphicRaycaster;

    /// <summary>
    /// Adds the Canvas through AddMissingComponent on first use and caches it; both sorting
    /// properties go through here.
    /// </summary>
    public Canvas pCanvas
    {
        get
        {
            if (null == mCanvas)
            {
                mCanvas = gameObject.AddMissingComponent<Canvas>();
            }
            return mCanvas;
        }
    }

    public GraphicRaycaster pGraphicRaycaster
    {
        get
        {
            if (null == mGraphicRaycaster)
            {
                mGraphicRaycaster = gameObject.AddMissingComponent<GraphicRaycaster>();
            }
            return mGraphicRaycaster;
        }
    }

    /// <summary>
    /// Filled in OnInit from the child Renderers.
    /// </summary>
    protected List<Renderer> mUIRendererList = new List<Renderer>();

    /// <summary>
    /// Must run before Show or Hide, since SetGraphics fills the list created here.
    /// </summary>
    protected override bool OnInit()
    {
        mInterface = gameObject.AddMissingComponent<UIInterface>();
        graphics = new List<Graphic>();
        mUIRendererList.AddRange(gameObject.GetComponentsInChildren<Renderer>());

        return true;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
    }

    /// <summary>
    /// Checks only the flag, not activeSelf, because a hidden panel stays active and is just moved
    /// away.
    /// </summary>
    public override void Show()
    {
        if (mIsShow)
            return;

        ///每次show都保证该界面在最上层
        transform.SetAsLastSibling();

        ///每次show都保证该界面在原始位置
        if (!mIsShow)
        {
            transform.localPosition = Vector3.zero;
        }

        mIsShow = true;


///首次show会执行 gameObject.SetActive(true);
///打乱排序。故使用最上面的方式解决
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        // Re-enables the graphics that Hide disabled; the list is re-read each time, so children
        // added while hidden are included.
        SetGraphics(true);

        UIManager.Instance.RegisterPage(this);

        OnShow();
    }

    private void CacheGraphics()
    {
        // The list overload clears the list and refills it with the Graphics found under this
        // object.
        GetComponentsInChildren<UnityEngine.UI.Graphic>(graphics);
    }

    private void SetGraphics(bool visible)
    {
        CacheGraphics();
        for (int i = 0; i < graphics.Count; ++i)
            graphics[i].enabled = visible;
    }

    public override void Hide()
    {
        if (!mIsShow)
            return;

        mIsShow = false;
        SetGraphics(false);

        // Moves the panel far off-screen rather than deactivating it; Show puts it back at the
        // local origin.
        transform.localPosition += Vector3.right * 10000f;

        UIManager.Instance.UnregisterPage(this);

        OnHide();
    }

    protected override void OnShow()
    {
        base.OnShow();
    }


    protected virtual void ShowAnimation()
    { 
    
    
    }

    protected virtual void HideAnimation()
    { 
    
    
    }

    /// <summary>
    /// Deactivates the panel outright; Show's activeInHierarchy check turns it back on.
    /// </summary>
    protected virtual void HideSelf()
    {

        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }



    protected override void OnHide()
    {
        base.OnHide();
    }



    protected virtual void OnButtonClick(GameObject go)
    {
    }

    protected virtual void OnButtonDown(GameObject go)
    {
    }

    /// <summary>
    /// The base ignores data and keeps the earlier PrePanel when prePanel is null.
    /// </summary>
    public virtual void SetStateData(object data, UIBoxBase prePanel = null)
    {
        if (prePanel != null)
        {
            PrePanel = prePanel;
        }
    }

    /// <summary>
    /// With ThousandFlag, values of 1000 or more are shown in whole thousands with 'k', capped at
    /// Digit nines: with Digit 2, 12345 becomes '12k' and 250000 becomes '99k'. Without it, Digit 0
    /// prints num as is, and any other Digit caps at that many nines, so Digit 3 turns 5000 into
    /// '999'. Negative numbers print unchanged.
    /// </summary>
    public string LocalNum(int num, int Digit, bool ThousandFlag)
    {
        string result = string.Empty;
        if (ThousandFlag)
        {
            if (num >= Mathf.Pow(10, Digit + kDigit))
            {
                result = (Mathf.Pow(10, Digit) - 1).ToString() + "k";
            }
            else if (num >= Mathf.Pow(10, kDigit))
            {
                result = ((int)(num / Mathf.Pow(10, kDigit))).ToString() + "k";
            }
            else
            {
                result = num.ToString();
            }
        }
        else
        {
            if (Digit == 0)
            {
                result = num.ToString();
            }
            else
            {
                if (num >= Mathf.Pow(10, Digit))
                {
                    result = (Mathf.Pow(10, Digit) - 1).ToString();
                }
                else
                {
                    result = num.ToString();
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Power of ten for the 'k' unit in LocalNum.
    /// </summary>
    private int kDigit = 3;

    public virtual void OnGiftFinished()
    {
        IsGiftFinished = true;
    }

    public override void StartNumFlash()
    {
        base.StartNumFlash();
    }

    /// <summary>
    /// Reuses the object tagged Loading or instantiates the loading prefab from Resources. It then
    /// plays the close animation on the LoadingCanvas of that object's first child and keeps the
    /// object across scene loads. isAutoClose is passed straight to PlayCloseAnimation.
    /// </summary>
    protected void ShowAnimationPlay(bool isAutoClose=false)
    {
        GameObject loadingObj;
        if (GameObject.FindGameObjectWithTag("Loading") != null)
        {
            loadingObj = GameObject.FindGameObjectWithTag("Loading");
        }
        else
        {
            loadingObj = GameObject.Instantiate<GameObject>(Resources.Load("Prefabs/UI/UIPlane/LoadingPanel/Loading") as GameObject);
            loadingObj.name = "Loading";
        }
        thisloadcanvas = loadingObj.transform.GetChild(0).GetComponent<LoadingCanvas>();
        InputFeedback.Instance.ClearmList();  //强制关闭防止卡WAIT的现象
        loadingObj.transform.GetChild(0).GetComponent<LoadingCanvas>().PlayCloseAnimation(isAutoClose);
        UnityEngine.Object.DontDestroyOnLoad(loadingObj);
    }
}
