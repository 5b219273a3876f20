/*
 * Standalone step, recorded by ID 12, that points at the grow button and waits for one click on
 * it. Finishing hides the GuidePanel, shows the character panel and has that panel check its guide
 * step.
 */
using UnityEngine;

public class GuidStep12GrowCharacter : GuideBase
{
    UIButton GrowBtn;
    public GuidStep12GrowCharacter(UIButton GrowBtn)
    {
        GroupID = 0;
        GuideID = 12;
        NextGuideID = 13;
        this.GrowBtn = GrowBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep12(GrowBtn.gameObject);
        EventTriggerListener.Get(GrowBtn.gameObject).onClick = OnGrowFinished;
    }

    private void OnGrowFinished(GameObject go)
    {
        this.GetPanel<GuidePanel>().EndStep12(GrowBtn.gameObject);
        // Setting onClick to null removes every handler on the button, not only this one.
        EventTriggerListener.Get(GrowBtn.gameObject).onClick = null;
    }

    public override void Finished()
    {
        base.Finished();
        this.HidePanel<GuidePanel>();
        ShowPanel<CharacterPanel>().CheckGuideStep();
        
    }
}
