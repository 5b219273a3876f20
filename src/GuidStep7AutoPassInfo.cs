/*
 * Group 2 step that opens the pass info panel with data 2 and, when finished, asks that same panel
 * to check its guide.
 */
using UnityEngine;

public class GuidStep7AutoPassInfo : GuideBase
{
    PassInfoPanel pi;
    public GuidStep7AutoPassInfo()
    {
        GroupID = 2;
        GuideID = 7;
        NextGuideID = 8;
    }

    public override void Start()
    {
        pi = ShowPanel<PassInfoPanel>(2);
    }

    public override void Finished()
    {
        base.Finished();
        pi.CheckGuide();
        pi = null;
    }
}
