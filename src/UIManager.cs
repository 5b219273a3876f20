/*
 * Holds the UI: one root object "Canvas" (kept across level loads) with every page as a child
 * named after its type, and the UI camera that UI sounds play on. Each page type has one
 * instance, built on first demand from Prefabs/UI/UIPlane/<Type>/<Type>: it starts hidden, gets
 * Create, then Init, and SetStateData only when data or a previous panel is given. Shown pages
 * register themselves; HasPopUps tells whether one of them is a modal or tip page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : SystemBase
{
    const string UI_ROOT_NAME = "Canvas";
    const string UI_CAMERA_NAME = "UICamera";
    const string UI_PAGE_PATH = "Prefabs/UI/UIPlane/{0}/{0}";

    private static object mLock = new object();
    private static UIManager mInstance = null;
    public static UIManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new UIManager();
                }
                return mInstance;
            }
        }
    }

    private Transform mRoot = null;
    private Dictionary<Type, UIBoxBase> mPages = new Dictionary<Type, UIBoxBase>();
    private List<UIBoxBase> mShownPages = new List<UIBoxBase>();

    protected override void OnSystemInit()
    {
        base.OnSystemInit();

        GameObject root = new GameObject(UI_ROOT_NAME);
        root.AddComponent<Canvas>();
        CanvasScaler scaler = root.AddComponent<CanvasScaler>();
        scaler.referenceResolution = new Vector2(GameParam.DEFAULT_SCREEN_WIDTH, GameParam.DEFAULT_SCREEN_HEIGHT);
        root.AddComponent<GraphicRaycaster>();
        UnityEngine.Object.DontDestroyOnLoad(root);
        mRoot = root.transform;

        GameObject uiCamera = new GameObject(UI_CAMERA_NAME);
        uiCamera.AddComponent<Camera>();
        UnityEngine.Object.DontDestroyOnLoad(uiCamera);
        DataCenter.Instance.PlayerData.UICameraTrans = uiCamera.transform;
    }

    public T CreateAndGetUIPage<T>(object data = null, UIBoxBase prePanel = null) where T : UIBoxBase
    {
        return CreateAndGetUIPage(typeof(T), data, prePanel) as T;
    }

    public UIBoxBase CreateAndGetUIPage(Type type, object data = null, UIBoxBase prePanel = null)
    {
        UIBoxBase page = GetUIPage(type);
        if (page == null)
        {
            page = CreatePage(type);
            if (page == null)
                return null;
        }

        if (data != null || prePanel != null)
        {
            page.SetStateData(data, prePanel);
        }
        return page;
    }

    public T GetUIPage<T>() where T : UIBoxBase
    {
        return GetUIPage(typeof(T)) as T;
    }

    public UIBoxBase GetUIPage(Type type)
    {
        UIBoxBase page;
        if (mPages.TryGetValue(type, out page) && page != null)
        {
            return page;
        }
        return null;
    }

    public void DeleteUI(UIBoxBase page)
    {
        mShownPages.Remove(page);
        UIBoxBase cached;
        if (mPages.TryGetValue(page.GetType(), out cached) && cached == page)
        {
            mPages.Remove(page.GetType());
        }
        UnityEngine.Object.Destroy(page.gameObject);
    }

    public void RegisterPage(UIBoxBase page)
    {
        if (!mShownPages.Contains(page))
        {
            mShownPages.Add(page);
        }
    }

    public void UnregisterPage(UIBoxBase page)
    {
        mShownPages.Remove(page);
    }

    /// <summary>
    /// True while a shown page is a modal or tip page (UIInterface type other than Normal).
    /// </summary>
    public bool HasPopUps()
    {
        for (int i = 0; i < mShownPages.Count; ++i)
        {
            UIInterface ui = mShownPages[i].pInterface;
            if (ui != null && ui.mUIType != EnumDataDef.EUI_TYPE.Normal)
            {
                return true;
            }
        }
        return false;
    }

    UIBoxBase CreatePage(Type type)
    {
        string path = string.Format(UI_PAGE_PATH, type.Name);
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Logger.Error("Missing UI page at " + path);
            return null;
        }

        GameObject go = UnityEngine.Object.Instantiate(prefab);
        go.name = type.Name;
        // Pages start hidden; their first Show activates them.
        go.SetActive(false);
        go.transform.SetParent(mRoot, false);

        UIBoxBase page = go.GetComponent(type) as UIBoxBase;
        if (page == null)
        {
            page = go.AddComponent(type) as UIBoxBase;
        }
        page.pPageName = type.Name;
        mPages[type] = page;

        page.Create();
        page.Init();
        return page;
    }
}
