/*
 * Group 2 step that selects pass 2 in the pass data and points the GuidePanel at the start button.
 * Finishing only raises the finished event.
 */
using UnityEngine;

public class GuidStep8StartSecondPass : GuideBase
{
    UIButton startBtn;
    public GuidStep8StartSecondPass(UIButton startBtn)
    {
        GroupID = (int)GuideGroup.Second;
        GuideID = 8;
        NextGuideID = 9;
        this.startBtn = startBtn;
    }

    public override void Start()
    {
        base.Start();
        DataCenter.Instance.PassData.curGamePass = 2;
        this.ShowPanel<GuidePanel>().StartStep8(startBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
    }
}
