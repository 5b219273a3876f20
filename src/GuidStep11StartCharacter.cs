/*
 * Standalone step, recorded by ID 11, that points the GuidePanel at the character button.
 * Finishing leaves the panel shown.
 */
using UnityEngine;

public class GuidStep11StartCharacter : GuideBase
{
    UIButton CharaBtn;
    public GuidStep11StartCharacter(UIButton CharaBtn)
    {
        GroupID = 0;
        GuideID = 11;
        NextGuideID = 12;
        this.CharaBtn = CharaBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep11(CharaBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
    }
}
