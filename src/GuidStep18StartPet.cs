/*
 * Standalone step, recorded by ID 18, that points the GuidePanel at the pet button. Finishing hides
 * the panel, shows the pet panel and has that panel check its guide step.
 */
using UnityEngine;

public class GuidStep18StartPet : GuideBase
{
    UIButton PetBtn;
    public GuidStep18StartPet(UIButton PetBtn)
    {
        GroupID = 0;
        GuideID = 18;
        NextGuideID = 24;
        this.PetBtn = PetBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep18(PetBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
        ShowPanel<PetPanel>().CheckGuideStep();
    }
}
