/*
 * Standalone step, recorded by ID 20, that points the GuidePanel at a close button. Clicking it
 * offers gift 42, whose answer leads on to the role guide; finishing hides the panel.
 */
using UnityEngine;

public class GuidStep20ClosePet : GuideBase
{
    UIButton closeBtn;
    public GuidStep20ClosePet(UIButton closeBtn)
    {
        GroupID = 0;
        GuideID = 20;
        NextGuideID = 14;
        this.closeBtn = closeBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep20(closeBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
    }
}
