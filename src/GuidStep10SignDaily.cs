/*
 * Standalone step, recorded by ID 10, that points the GuidePanel at the sign button and hides the
 * panel when finished.
 */
using UnityEngine;

public class GuidStep10SignDaily : GuideBase
{
    UIButton SingBtn;
    public GuidStep10SignDaily(UIButton BtnClick)
    {
        GroupID = 0;
        GuideID = 10;
        NextGuideID = 11;
        SingBtn = BtnClick;
    }

    public override void Start()
    {
        base.Start();
        ShowPanel<GuidePanel>().StartStep10(SingBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
    }
}
