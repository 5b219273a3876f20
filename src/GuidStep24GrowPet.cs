/*
 * Standalone step, recorded by ID 24, that points the GuidePanel at the pet's grow button.
 * Finishing hides the panel and has the pet panel check its next guide step.
 */
using UnityEngine;

public class GuidStep24GrowPet : GuideBase
{
    UIButton GrowUpBtn;
    public GuidStep24GrowPet(UIButton GrowUpBtn)
    {
        GroupID = 0;
        GuideID = 24;
        NextGuideID = 19;
        this.GrowUpBtn = GrowUpBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep24(GrowUpBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
        ShowPanel<PetPanel>().CheckGuideStep();
    }
}
