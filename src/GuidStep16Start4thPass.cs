/*
 * Group 4 step that sets the current pass to 4 and the current role ID to 3101, then points the
 * GuidePanel at the start button. Finishing only raises the finished event.
 */
using UnityEngine;

public class GuidStep16Start4thPass : GuideBase
{
    UIButton startBtn;
    public GuidStep16Start4thPass(UIButton startBtn)
    {
        GroupID = (int)GuideGroup.Forth;
        GuideID = 16;
        NextGuideID = 17;
        this.startBtn = startBtn;
    }   

    public override void Start()
    {
        base.Start();
        DataCenter.Instance.PassData.curGamePass = 4;
        DataCenter.Instance.RoleDataHandle.curRoleID = 3101;
        this.ShowPanel<GuidePanel>().StartStep16(startBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
    }
}
