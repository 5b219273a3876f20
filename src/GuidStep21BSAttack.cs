/*
 * Standalone step, recorded by ID 21, for the boss battle: it points the GuidePanel at the attack
 * button and pauses play until it is pressed. Finishing resumes play and hides the panel.
 */
using UnityEngine;

public class GuidStep21BSAttack : GuideBase
{
    UIButton AtkButton;
    public GuidStep21BSAttack(UIButton AtkButton)
    {
        GroupID = 0;
        GuideID = 21;
        NextGuideID = 6;
        this.AtkButton = AtkButton;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep21(AtkButton.gameObject);
        GameSceneManager.Instance.GameStop();
    }

    public override void Finished()
    {
        base.Finished();
        GameSceneManager.Instance.GameContinue();
        this.HidePanel<GuidePanel>();
    }
}
