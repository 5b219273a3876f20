/*
 * First tutorial step of group 1. It sets the current pass to 1, changes to the game state and
 * finishes itself at once, without showing the GuidePanel.
 */
using UnityEngine;

public class GuidStep1Start : GuideBase
{
    public GuidStep1Start()
    {
        GuideID = 1;
        GroupID = (int)GuideGroup.FirstStart;
        NextGuideID = 2;
    }

    public override void Start()
    {
        PassDataHandle passdata = DataCenter.Instance.PassData;
        DataCenter.Instance.PassData.curGamePass = 1;
        DataCenter.Instance.PassData = passdata;
        GameStateManager.Instance.ChangeGS<GSGame>();
        GuideManager.Instance.FinishGuide(GuideID);
    }    
    public override void Finished()
    {
        base.Finished();
    }
}
