/*
 * Group 2 step that guides the player through choosing a role. The player switches roles a set
 * number of times, presses the use-role button and then the begin button, and each click moves the
 * GuidePanel to the next prompt. Handlers are attached one at a time and removed as each click is
 * taken. Finishing resumes play and hides the panel.
 */
using UnityEngine;

public class GuidStep14StartCharacter : GuideBase
{
    UIButton Switch;
    UIButton UseRoleBtn;
    UIButton BeginBtn;
    int clickStep;
    /// <summary>
    /// Number of switch clicks needed before the use-role prompt; with a value of 3, the third
    /// click moves on.
    /// </summary>
    int needPressCnt;

    public GuidStep14StartCharacter(UIButton Switch, UIButton UseRoleBtn, UIButton BeginBtn, int needPressCnt)
    {
        GroupID = (int)GuideGroup.Second;
        GuideID = 14;
        NextGuideID = 15;
        clickStep = 0;
        this.Switch = Switch;
        this.needPressCnt = needPressCnt;
        this.UseRoleBtn = UseRoleBtn;
        this.BeginBtn = BeginBtn;
    }

    public override void Start()
    {
        base.Start();
        this.ShowPanel<GuidePanel>().StartStep14(BeginBtn.gameObject);
        
    }

    private void OnClickSwitch(GameObject go)
    {
        clickStep++;
        // The handler is removed only when the count is reached, so earlier clicks just add to
        // clickStep.
        if (clickStep >= needPressCnt)
        {
            EventTriggerListener.Get(go).onClick -= OnClickSwitch;
            StartUseRole(go);
        }
    }

    private void StartUseRole(GameObject go)
    {
        this.ShowPanel<GuidePanel>().Step14Switched(go, UseRoleBtn.gameObject);
        // Assigning onClick replaces any other click handler on the use-role button.
        EventTriggerListener.Get(UseRoleBtn.gameObject).onClick = OnClickUseRole;
    }

    private void OnClickUseRole(GameObject go)
    {
        this.GetPanel<GuidePanel>().Step14UseRoleFinished(UseRoleBtn.gameObject, BeginBtn.gameObject);
        EventTriggerListener.Get(BeginBtn.gameObject).onClick = OnClickStartGame;
        EventTriggerListener.Get(UseRoleBtn.gameObject).onClick -= OnClickUseRole;
    }

    private void OnClickStartGame(GameObject go)
    {
        EventTriggerListener.Get(BeginBtn.gameObject).onClick -= OnClickStartGame;
        this.GetPanel<GuidePanel>().Step14Finished(BeginBtn.gameObject);
    }

    public override void Finished()
    {
        base.Finished();
        GameSceneManager.Instance.GameContinue();
        this.HidePanel<GuidePanel>();
    }
}
