/*
 * A button whose 'Img' child, looked up in OnCreate, can be shown or hidden with ShowAndHide; a
 * missing child logs an error and makes ShowAndHide do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonDot2 : UIButton
{
    public Transform ChildImg;
    public Image ImgSpirte;

    const string ImgName = "Img";
    protected override void OnCreate()
    {
        base.OnCreate();

        ChildImg = base.transform.Find(ImgName);

        if (ChildImg == null)
        {
            Debug.LogError("UIImageDot Havn't Img Name");
        }
    }

    protected override bool OnInit()
    {
        return base.OnInit();
    }

    public void ShowAndHide(bool flag)
    {
        if (ChildImg != null)
        {
            this.ChildImg.gameObject.SetActive(flag); 
        }
    }

}
