/*
 * Goal row image that shows a description text and switches between a reached marker and a
 * not-reached marker, both found under its root at creation.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictoryGoalItem : UIImage
{
    private GameObject             OkTip;
    private GameObject             NotOkTip;
    private Text                   GoalText;
    private Text                   ValueText;

    protected override void OnCreate()
    {
        base.OnCreate();

        OkTip = Root.Find("OkTip").gameObject;
        NotOkTip = Root.Find("NotOkTip").gameObject;
        ValueText = Root.Find("ValueText").GetComponent(typeof(Text)) as Text;
    }

    public void SetInfo(string dsc)
    {
        ValueText.text = dsc;
    }

    public void SetGoalReach(bool isReached)
    {
        // Exactly one of the two markers is active after each call.
        OkTip.SetActive(isReached);
        NotOkTip.SetActive(!isReached);
    }
}
