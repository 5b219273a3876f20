/*
 * Group 1 step that keeps the default GuidePanel from Start. While Distance is below 118 it points
 * at the first skill button and pauses play. Finishing resumes play, hides the panel and announces step
 * 5.
 */
using UnityEngine;

public class GuidStep4ClickSkill : GuideBase
{
    UIButton SkillBtn;
    public GuidStep4ClickSkill(UIButton SkillBtn)
    {
        GuideID = 4;
        GroupID = (int)GuideGroup.FirstStart;
        NextGuideID = 5;
        this.SkillBtn = SkillBtn;
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        // This runs every frame, so the prompt and the pause are applied again on each update
        // while the condition holds.
        if (GameData.Instance.Distance < 118)
        {
            ShowPanel<GuidePanel>().StartStep4(SkillBtn.gameObject);
            GameSceneManager.Instance.GameStop();
        }
    }

    public override void Finished()
    {
        base.Finished();
        GameSceneManager.Instance.GameContinue();
        this.HidePanel<GuidePanel>();
        SingletonNoMono<MessageCenter>.Instance.Run<object>(BindingDataBase.ClassType.GuideCheck.ToString(), NextGuideID);
    }
}
