/*
 * Last step of group 3, which starts only after group 2 is complete. It points at the close button
 * and hides the GuidePanel when finished.
 */
using UnityEngine;

public class GuidStep13CloseThirdPass : GuideBase
{
    UIButton closeBtn;
    public GuidStep13CloseThirdPass(UIButton closeBtn)
    {
        GroupID = (int)GuideGroup.Third;
        GuideID = 13;
        NextGuideID = 14;
        IsEndNut = true;
        this.closeBtn = closeBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep13(closeBtn.gameObject);
        
    }

    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
    }
}
