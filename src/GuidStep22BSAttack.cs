/*
 * Standalone step, recorded by ID 22, for the boss battle: it points the GuidePanel at the special
 * skill button and pauses play. Finishing resumes play, hides the panel and announces step 21.
 */
using UnityEngine;

public class GuidStep22BSAttack : GuideBase
{
    UIButton SkillBtn;
    public GuidStep22BSAttack(UIButton SkillBtn)
    {
        GroupID = 0;
        GuideID = 22;
        NextGuideID = 21;
        this.SkillBtn = SkillBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep22(SkillBtn.gameObject);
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
