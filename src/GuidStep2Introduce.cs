/*
 * Group 1 step that shows the GuidePanel and, one second later, its step-2 content if the distance
 * is nonzero. Finishing hides the panel and announces step 3 through a GuideCheck message.
 */
using UnityEngine;

public class GuidStep2Introduce : GuideBase
{
    public GuidStep2Introduce()
    {
        GuideID = 2;
        GroupID = (int)GuideGroup.FirstStart;
        NextGuideID = 3;
    }

    public override void Start()
    {
        base.Start();
        mTimer = Timer.CreateTimer(1, OnTimerFinish);
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        // The timer advances only here, and GuideManager calls this each frame while the step is
        // current.
        if(mTimer != null)
            mTimer.Update(deltaTime); 
    }

    private void OnTimerFinish(ParamTable table)
    {
        if (GameData.Instance.Distance != 0)
        {
            ShowPanel<GuidePanel>().StartStep2();
        }
    }


    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
        SingletonNoMono<MessageCenter>.Instance.Run<object>(BindingDataBase.ClassType.GuideCheck.ToString(), NextGuideID);
    }
}
