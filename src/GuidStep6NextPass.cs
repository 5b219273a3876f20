/*
 * Last step of group 1. It points the GuidePanel at the next-pass button, and finishing it marks
 * group 1 complete, which unlocks group 2.
 */
using UnityEngine;

public class GuidStep6NextPass : GuideBase
{
    UIButton nextBtn;
    public GuidStep6NextPass(UIButton nextBtn)
    {
        GroupID = (int)GuideGroup.FirstStart;
        GuideID = 6;
        NextGuideID = 7;
        IsEndNut = true;
        this.nextBtn = nextBtn;
    }

    public override void Start()
    {
        base.Start();
        HidePanel<GuidePanel>();
        this.ShowPanel<GuidePanel>().StartStep6(nextBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
    }

}
