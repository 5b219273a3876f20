/*
 * Group 4 step, unlocked once group 3 is complete, that opens the pass info panel with data 4 and
 * shows the GuidePanel's step-7 content.
 */
using UnityEngine;

public class GuidStep15AutoPassInfo : GuideBase
{
    public GuidStep15AutoPassInfo()
    {
        GroupID = (int)GuideGroup.Forth;
        GuideID = 15;
        NextGuideID = 16;
    }

    public override void Start()
    {
        base.Start();
        ShowPanel<PassInfoPanel>(4);
        this.ShowPanel<GuidePanel>().StartStep7();
    }

    public override void Finished()
    {
        base.Finished();
    }
}
