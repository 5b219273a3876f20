/*
 * Base for tutorial steps that GuideManager starts, updates each frame and finishes. It holds the
 * step's ID, group, next ID and end-of-group flag. It opens and hides panels through the current
 * game state and can lift a button above the modal overlay.
 */
using UnityEngine;
public class GuideBase : IGuide
{
    private int guideID;    
    private int nextGuideID;
    private bool isEndGroupNut;
    protected Timer mTimer;

    public delegate void FinishedHandler(bool manual);

    public event FinishedHandler OnGuidFinished;

    public GuideBase()
    {

    }

    /// <summary>
    /// Explicit IGuide member that uses the same field as NextGuideID, so both names read and write
    /// one value.
    /// </summary>
    int IGuide.nextGuideID
    {
        get
        {
            return nextGuideID;
        }
        set
        {
            nextGuideID = value;
        }
    }
    /// <summary>
    /// 启动引导
    /// </summary>
    /// <returns>true 正式启动 false 启动条件错误</returns>
    public virtual bool Running()
    {
        return true;
    }

    public virtual void Start()
    {
        // The default start only shows the GuidePanel; a step that does not call base.Start shows
        // nothing here.
        ShowPanel<GuidePanel>();
    }

    public void Update(float deltaTime)
    {
        OnUpdate(deltaTime);
    }

    public virtual void Finished()
    {
        if (OnGuidFinished != null)
        {
            // The manual flag passed to listeners is always true.
            OnGuidFinished(true);
        }
    }

    public T ShowPanel<T>(object data = null,UIBoxBase prePanel = null) where T : UIBoxBase
    {
        T panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>(data, prePanel);
        panel.Show();
        return panel;
    }

    public T HidePanel<T>() where T : UIBoxBase
    {
        // CreateAndGetUIPage builds the panel if it does not exist, so hiding a panel that was
        // never shown still creates it.
        T panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>();
        panel.Hide();
        return panel;
    }

    public T GetPanel<T>(object data = null, UIBoxBase prePanel = null) where T : UIBoxBase
    {
        return GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<T>(data, prePanel);
    }

    public int GuideID
    {
        get
        {
            return guideID;
        }
        set
        {
            guideID = value;
        }
    }

    public int NextGuideID
    {
        get
        {
            return nextGuideID;
        }
        set
        {
            nextGuideID = value;
        }
    }

    protected void PopUpButton(UIButton btn)
    {
        // A Canvas with overrideSorting on the Modal layer at order 5 draws the button separately
        // from its parent canvas. The added GraphicRaycaster lets that canvas receive clicks.
        Canvas canvas = btn.gameObject.GetComponent<Canvas>();
        if (canvas == null)
        {
            canvas = btn.gameObject.AddComponent<Canvas>();
        }
        canvas.overrideSorting = true;
        canvas.sortingLayerName = "Modal";
        canvas.sortingOrder = 5;
        btn.gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
    }

    protected void UnPopButton(UIButton btn)
    {
        Canvas canvas = btn.gameObject.GetComponent<Canvas>();
        if (canvas != null)
        {
            // The Canvas and raycaster stay on the button; only the sorting override is turned
            // off.
            canvas.overrideSorting = false;
        }
    }

    /// <summary>
    /// A value of 0 marks a standalone step, recorded by ID in FinishedGuides. Any other value is a
    /// group, recorded in GuideGroup.
    /// </summary>
    public int GroupID{get;set;}

    public bool IsEndNut
    {
        get
        {
            return isEndGroupNut;
        }
        set
        {
            isEndGroupNut = value;
        }
    }

    protected virtual void OnUpdate(float deltaTime) { }
}
