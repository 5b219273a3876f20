/*
 * Group 1 step that teaches a double jump with a timer and two clicks. After 4 seconds the popped
 * buttons are released. After 1.5 seconds more, the first jump prompt appears and play pauses. The
 * first click resumes play for 0.5 seconds, then the second prompt pauses play again. The second
 * click shows the closing content.
 */
using UnityEngine;
public class GuidStep5DoubleJump : GuideBase
{
    UIButton JumpBtn;
    /// <summary>
    /// Counts clicks on the jump button: 0 means the first prompt, 1 the second and 2 the end.
    /// </summary>
    int JumpStep;
    /// <summary>
    /// False during the opening 4-second wait; true once the timer has been set again for the
    /// prompts.
    /// </summary>
    bool checkStopJump;
    public GuidStep5DoubleJump(UIButton JumpBtn)
    {
        GuideID = 5;
        GroupID = (int)GuideGroup.FirstStart;
        NextGuideID = 22;
        JumpStep = 0;
        this.JumpBtn = JumpBtn;
    }

    public override void Start()
    {
        base.Start();
        checkStopJump = false;
        mTimer = Timer.CreateTimer(4, OnTimerFinish);
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (mTimer != null)
            mTimer.Update(deltaTime);
    }

    private void OnTimerFinish(ParamTable table)
    {
        //引导前完成
        if (!checkStopJump)
        {
            GetPanel<GuidePanel>().UnPopAllButton();
            this.checkStopJump = true;
            mTimer.SetTotalTime(1.5f);
            mTimer.Reset();
        }
        else
        {
            if (JumpStep == 0)
            {
                // Assigning onClick replaces any handler already on the jump button.
                EventTriggerListener.Get(JumpBtn.gameObject).onClick = OnClickDoubleJump;
                ShowPanel<GuidePanel>().StartStep5(JumpBtn.gameObject);
                GameSceneManager.Instance.GameStop();
            }
            else
            {
                ShowPanel<GuidePanel>().Step5DoubleJump(JumpBtn.gameObject);
                GameSceneManager.Instance.GameStop();
                EventTriggerListener.Get(JumpBtn.gameObject).onClick = OnClickDoubleJump;
            }
        }
    }

    private void OnClickDoubleJump(GameObject go)
    {
        JumpStep++;
        if (JumpStep < 2)
        {
            GetPanel<GuidePanel>().UnPopAllButton();
            GameSceneManager.Instance.GameContinue();
            mTimer.SetTotalTime(0.5f);
            mTimer.Reset();
            // Removing the handler means clicks during the 0.5-second run do not count. It is
            // attached again with the second prompt.
            EventTriggerListener.Get(JumpBtn.gameObject).onClick -= OnClickDoubleJump;
        }
        else
        {
            ShowPanel<GuidePanel>().EndStep5();
        }
    }

    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
        GameSceneManager.Instance.GameContinue();
        EventTriggerListener.Get(JumpBtn.gameObject).onClick -= OnClickDoubleJump;
    }
}
