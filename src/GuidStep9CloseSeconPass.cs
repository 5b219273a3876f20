/*
 * Last step of group 2. It points the GuidePanel at the close button, and finishing it marks group
 * 2 complete, so later launches start the main state with no command.
 */
using UnityEngine;

public class GuidStep9CloseSeconPass : GuideBase
{
    UIButton closeBtn;
    public GuidStep9CloseSeconPass(UIButton closeBtn)
    {
        GroupID = 2;
        GuideID = 9;
        NextGuideID = 10;
        IsEndNut = true;
        this.closeBtn = closeBtn;
    }


    public override void Start()
    {
        base.Start();
        GuidePanel p = this.ShowPanel<GuidePanel>();
        p.StartStep9(closeBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
    }
}
