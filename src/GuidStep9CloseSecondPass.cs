/*
 * Last step of group 2. It points the GuidePanel at the close button, and finishing it marks group
 * 2 complete, so later launches start the main state with no command.
 */
using UnityEngine;

public class GuidStep9CloseSecondPass : GuideBase
{
    UIButton closeBtn;
    public GuidStep9CloseSecondPass(UIButton closeBtn)
    {
        GroupID = (int)GuideGroup.Second;
        GuideID = 9;
        NextGuideID = 10;
        IsEndNut = true;
        this.closeBtn = closeBtn;
    }


    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep9(closeBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
    }
}
