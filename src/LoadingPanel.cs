/*
 * Shows loading progress as text and a slider, and can create the separate Loading curtain object
 * once. SetLoadingPercentage takes a value from 0 to 100: for 45, the text reads "45%" and the
 * slider gets 0.45, matching the Slider's default 0 to 1 range. OnShow resets the stored progress.
 * CreateLoadingPanel instantiates the Loading prefab only when no object tagged "Loading" exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : UIBoxBase
{
    private Slider ProcessSlider;
    private UIText mText;

    private string remindSb;
    private float initialProcess = 0;
    private float processNum;

    protected override void OnCreate()
    {
        base.OnCreate();
        ProcessSlider = transform.Find("ProcessSlider").GetComponent<Slider>();
        mText = GetElement<UIText>("Process");
    }

    protected override void OnShow()
    {
        base.OnShow();
        initialProcess = 0;
        processNum = 0;
    }

    public void SetLoadingPercentage(float process)
    {
        mText.SetText(process + "%");
        processNum = process * 0.01f;
        ProcessSlider.value = processNum;
    }


    /// <summary>
    /// The empty override skips the base show animation, so the panel appears at once.
    /// </summary>
    public override void PlayShowAnimation()
    {
    }

    public void CreateLoadingPanel()
    {
        if (GameObject.FindGameObjectWithTag("Loading") == null)
        {
            var uiTemp = Instantiate<GameObject>(Resources.Load("Prefabs/UI/UIPlane/LoadingPanel/Loading") as GameObject);
            uiTemp.name = "Loading";
            // The first child starts inactive.
            uiTemp.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
