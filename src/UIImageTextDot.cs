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
    public Transform TmgTextOb;
    public UIBoxBase uiBoxBase;
    public int EffectTfID = 0;

    public Transform EffectTf;

    public EffectSometing effSomething1 = new EffectSometing();


    protected override void OnCreate()
    {
        base.OnCreate();
        conImg = transform.Find("conImg").GetComponent<Image>();
        tfText = transform.Find(TextName).GetComponent<Text>();
        TmgTextOb = transform.Find("Img");
        ImgText = TmgTextOb.Find("ImgText").GetComponent<Text>();
        EffectTf = transform.Find("Effect");
    }

    public void refresh(string pathImg, int ImgName, string count, bool showTxt = true, UIBoxBase xBoxBase = null)
    {
        conImg.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(pathImg + ImgName.ToString());
        conImg.gameObject.SetActive(true);
        TmgTextOb.gameObject.SetActive(showTxt);
        tfText.text = "x" + count;
        ImgText.text = ConfigDataT<PropData>.dataMap[ImgName].tips.ToString();

        uiBoxBase = xBoxBase;
    }

    void Update()
    {
        if (Application.loadedLevelName == "GameScreen" && effSomething1.pSystem != null)
        {
            effSomething1.pSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    IEnumerator StartMethod(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
        effSomething1 = MiscUIAnimationManager.Instance.PlayEffect(EffectTf, "Prefabs/Effects/40088", new Vector3(1, 1, 1),uiBoxBase,true,false);
        EffectTfID = effSomething1.EffectID;
    }

}
