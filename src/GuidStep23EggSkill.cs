/*
 * Standalone step, recorded by ID 23, for the second pass: 2.5 seconds into the run it fills the
 * egg power, points the GuidePanel at the egg skill button and pauses play. Finishing resumes play
 * and hides the panel.
 */
using UnityEngine;

public class GuidStep23EggSkill : GuideBase
{
    UIButton EggButton;
    public GuidStep23EggSkill(UIButton EggButton)
    {
        GroupID = 0;
        GuideID = 23;
        NextGuideID = 9;
        this.EggButton = EggButton;
    }

    public override void Start()
    {
        base.Start();
        mTimer = Timer.CreateTimer(2.5f, OnTimerFinish);
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (mTimer != null)
            mTimer.Update(deltaTime);
    }

    private void OnTimerFinish(ParamTable table)
    {
        ShowPanel<GuidePanel>().StartStep23(EggButton.gameObject);
        GameSceneManager.Instance.GameStop();
    }

    public override void Finished()
    {
        base.Finished();
        GameSceneManager.Instance.GameContinue();
        this.HidePanel<GuidePanel>();
    }
}
