/*
 * Standalone step, recorded by ID 10, that points the GuidePanel at the sign button and hides the
 * panel when finished.
 */
using UnityEngine;

public class GuidStep10SignDaily : GuideBase
{
    UIButton SignBtn;
    public GuidStep10SignDaily(UIButton BtnClick)
    {
        GroupID = 0;
        GuideID = 10;
        NextGuideID = 11;
        SignBtn = BtnClick;
    }

    public override void Start()
    {
        base.Start();
        ShowPanel<GuidePanel>().StartStep10(SignBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
    }
}
