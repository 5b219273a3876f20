/*
 * Base for child widgets wrapped by UIBase's GetElement and AddElement, which set Root before
 * calling Create. RequireComponent guarantees the RectTransform that OnCreate caches for
 * SetPosition.
 */
using UnityEngine;
using UGUI;

[RequireComponent(typeof(RectTransform))]
public class UIElement : UIBase
{
    private CanvasGroup canvasGroup;

    protected GameObject rootObj;
    protected string sPath;

    protected UIBoxBase tranParent;

    private bool exists;

    protected override void OnCreate()
    {
        base.OnCreate();
    }

    public Transform Root
    {
        get { return rootObj.transform; }
        set { rootObj = value.gameObject; }
    }

    /// <summary>
    /// Maps to CanvasGroup.blocksRaycasts on Root, adding a CanvasGroup when it is absent; true
    /// means the element catches raycasts.
    /// </summary>
    public bool Penetration
    {
        get
        {
            if (canvasGroup == null)
            {
                canvasGroup = Tools.AddMissingComponent<CanvasGroup>(rootObj);
            }
            return canvasGroup.blocksRaycasts;
        }
        set
        {
            CanvasGroup com = rootObj.GetComponent(typeof(CanvasGroup)) as CanvasGroup;
            if (com == null)
            {
                com = rootObj.AddComponent(typeof(CanvasGroup)) as CanvasGroup;
            }

            com.blocksRaycasts = value;
        }
    }

    /// <summary>
    /// Only x and y reach anchoredPosition; z is dropped.
    /// </summary>
    public virtual void SetPosition(Vector3 pos)
    {
        rectTransform.anchoredPosition = pos;
    }

    private void attachParent(UIBoxBase a)
    { 
    
    }

    public override void Back()
    {

    }
}
