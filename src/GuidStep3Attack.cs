/*
 * Group 1 step that, 2.5 seconds after it starts, points the GuidePanel at the attack button and
 * pauses play. Finishing resumes play, hides the panel and announces step 4.
 */
using UnityEngine;

public class GuidStep3Attack : GuideBase
{
    UIButton AtkButton;
    public GuidStep3Attack(UIButton AtkButton)
    {
        GuideID = 3;
        GroupID = (int)GuideGroup.FirstStart;
        NextGuideID = 4;
        this.AtkButton = AtkButton;
    }

    public override void Start()
    {
        base.Start();
        ShowPanel<GuidePanel>();
        mTimer = Timer.CreateTimer(2.5f, OnTimerFinish);

    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        // The timer advances only through this per-frame hook.
        if (mTimer != null)
            mTimer.Update(deltaTime);
    }

    private void OnTimerFinish(ParamTable table)
    {
        ShowPanel<GuidePanel>().StartStep3(AtkButton.gameObject);
        // Play stays stopped until Finished calls GameContinue.
        GameSceneManager.Instance.GameStop();
    }

    public override void Finished()
    {
        base.Finished();
        GameSceneManager.Instance.GameContinue();
        this.HidePanel<GuidePanel>();
        SingletonNoMono<MessageCenter>.Instance.Run<object>(BindingDataBase.ClassType.GuideCheck.ToString(), NextGuideID);
    }
}
