/*
 * Last step of group 4. It points the GuidePanel at the close button of the fourth pass's victory
 * page, and finishing it marks group 4 complete.
 */
using UnityEngine;

public class GuidStep17Close4thPass : GuideBase
{
    UIButton closeBtn;
    public GuidStep17Close4thPass(UIButton closeBtn)
    {
        GroupID = (int)GuideGroup.Forth;
        GuideID = 17;
        NextGuideID = 18;
        IsEndNut = true;
        this.closeBtn = closeBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep17(closeBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
    }
}
