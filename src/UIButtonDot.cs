/*
 * A button with an 'Img' child image and its own Image as background. Refresh sets the child's
 * sprite from a path and picks a yellow or blue background by mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonDot : UIButton
{
    public Transform ChildImg;
    public Image ImgSpirte;
    public Image BGSprite;
    public UIButtonDotMode ButtonMode { get; set; }
    const string ImgName = "Img";

    protected override void OnCreate()
    {
        base.OnCreate();

        // Missing children only log errors; Refresh checks ChildImg and ImgSpirte before using
        // them.
        ChildImg = base.transform.Find(ImgName);
        BGSprite = base.transform.GetComponent<Image>();

        if (ChildImg == null)
        {
            Debug.LogError("UIImageDot Havn't Img Name");
        }

        ImgSpirte = ChildImg != null ? ChildImg.GetComponent(typeof(Image)) as Image : null;

        if (ImgSpirte == null)
        {
            Debug.LogError("UIImageDot Havn't Image Component");
        }
    }

    protected override bool OnInit()
    {
        return base.OnInit();
    }

    public override void PlayShowAnimation()
    {
        base.PlayShowAnimation();
    }

    /// <summary>
    /// Sprites load through ObjectLoader.GetSpriteBySpriteHolder, and a null sprite leaves the
    /// current icon. UIButtonDotMode.Get selects the yellow background; any other mode selects the
    /// blue one.
    /// </summary>
    public void Refresh(string str_path, UIButtonDotMode mode = UIButtonDotMode.Using)
    {
        ButtonMode = mode;
        Sprite sprite = ObjectLoader.GetSpriteBySpriteHolder(str_path);
        if (ChildImg != null && ImgSpirte != null && sprite != null)
        {
            ImgSpirte.overrideSprite = sprite;
        }

        if (mode == UIButtonDotMode.Get)
        {
            BGSprite.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/btnBgYellow");
        }
        else
        {
            BGSprite.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/btnBgBlue");
        }
    }
}
