/*
 * Group 2 step that opens the pass info panel with data 2 and, when finished, asks that same panel
 * to check its guide.
 */
using UnityEngine;

public class GuidStep7AutoPassInfo : GuideBase
{
    PassInfoPanel passInfoPanel;
    public GuidStep7AutoPassInfo()
    {
        GroupID = (int)GuideGroup.Second;
        GuideID = 7;
        NextGuideID = 8;
    }

    public override void Start()
    {
        passInfoPanel = ShowPanel<PassInfoPanel>(2);
    }

    public override void Finished()
    {
        base.Finished();
        passInfoPanel.CheckGuide();
        passInfoPanel = null;
    }
}
