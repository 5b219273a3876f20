/*
 * Shows a prop icon, an "x"-prefixed count and a tip text read from the PropData config, and owns
 * a particle effect placed under the child named Effect. OnCreate caches the child components by
 * fixed names, so refresh only works after creation. Update steps the effect by hand with unscaled
 * time while the loaded level is GameScreen, so it keeps playing when the time scale changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIImageTextDot : UIImage
{
    //文本
    private const string TextName = "Text";
    public Image conImg;
    public Text tfText;
    public Text ImgText;
    public Transform ImgTextOb;
    public UIBoxBase uiBoxBase;
    public int EffectTfID = 0;

    public Transform EffectTf;

    public EffectSometing effSomething = new EffectSometing();


    protected override void OnCreate()
    {
        base.OnCreate();
        // transform.Find returns null for a missing child, so a prefab without conImg, Text, Img
        // or Img/ImgText throws here.
        conImg = transform.Find("conImg").GetComponent<Image>();
        tfText = transform.Find(TextName).GetComponent<Text>();
        ImgTextOb = transform.Find("Img");
        ImgText = ImgTextOb.Find("ImgText").GetComponent<Text>();
        EffectTf = transform.Find("Effect");
    }

    public void refresh(string pathImg, int propId, string count, bool showTxt = true, UIBoxBase boxBase = null)
    {
        // The sprite key is the path joined to the id, e.g. "Icon/" and 5 give "Icon/5".
        conImg.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(pathImg + propId.ToString());
        conImg.gameObject.SetActive(true);
        ImgTextOb.gameObject.SetActive(showTxt);
        tfText.text = "x" + count;
        ImgText.text = ConfigDataT<PropData>.dataMap[propId].tips.ToString();

        // Kept so StartMethod can pass it to PlayEffect as the effect's box.
        uiBoxBase = boxBase;
    }

    void Update()
    {
        if (Application.loadedLevelName == "GameScreen" && effSomething.pSystem != null)
        {
            // Simulate with restart false advances the system from its current state by the real
            // elapsed frame time.
            effSomething.pSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    IEnumerator StartMethod(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
        // Replaces effSomething, which Update then simulates.
        effSomething = MiscUIAnimationManager.Instance.PlayEffect(EffectTf, "Prefabs/Effects/40088", new Vector3(1, 1, 1),uiBoxBase,true,false);
        EffectTfID = effSomething.EffectID;
    }

}
