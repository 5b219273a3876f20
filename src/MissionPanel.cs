/*
 * Screen whose only wired action is going back: OnCreate binds BackBtn to ButtonClick, which hides
 * the panel when the clicked object's name is BackBtn.
 */
using UnityEngine;

/// <summary>
/// 任务界面.
/// </summary>
public class MissionPanel : UIBoxBase
{

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BackBtn").OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    //返回
    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("BackBtn"))
        {
            Hide();
        }
    }
}
