/*
 * Standalone step, recorded by ID 19, that points the GuidePanel at the button putting the pet on
 * board. Finishing hides the panel and has the pet panel check its next guide step.
 */
using UnityEngine;

public class GuidStep19GrowPet : GuideBase
{
    UIButton OnBoardBtn;
    public GuidStep19GrowPet(UIButton OnBoardBtn)
    {
        GroupID = 0;
        GuideID = 19;
        NextGuideID = 20;
        this.OnBoardBtn = OnBoardBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep19(OnBoardBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
        ShowPanel<PetPanel>().CheckGuideStep();
    }
}
