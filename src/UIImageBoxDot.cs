/*
 * A reward box showing an icon, a count and a received overlay, filled by InitInfo after Create.
 * Clicking the box, through the listener registered in OnCreate, shows the TipImg child for half a
 * second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class UIImageBoxDot : UIImage
{
    protected Image ContentsImg;
    protected Text Count;
    protected Transform BackImg;
    private bool BtnTipUse = true;

    protected Transform TipImg;
    protected Transform TipImgx;
    protected bool ButtonFlag;

    protected int index;
    protected bool alreadyGetFlag;
    protected int Contentcount;

    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public bool AlreadyGetFlag
    {
        get { return alreadyGetFlag; }
        set { alreadyGetFlag = value; }
    }


    const string ContentsName = "Contents";
    const string BackImgName = "Img";
    const string CountName = "Count";
    const string TipImgName = "TipImg";
    const string TipTxtName = "TipTxt";

    protected override void OnCreate()
    {
        base.OnCreate();

        // Activates the object, which StartCoroutine in ButtonClick needs.
        gameObject.SetActive(true);
        ContentsImg = base.transform.Find(ContentsName).GetComponent<Image>();
        Count = base.transform.Find(CountName).GetComponent<Text>();
        BackImg = base.transform.Find(BackImgName);

        TipImg = base.transform.Find(TipImgName);

        if (ContentsImg == null || Count == null || BackImg == null)
        {
            Debug.LogError("UIImageDot Havn't ContentsImg,Count,BackImg Name");
        }

        EventTriggerListener.Get(gameObject).onClick = ButtonClick;
    }

    /// <summary>
    /// The 'Img' child serves as the received overlay and is visible while flag is true.
    /// </summary>
    public virtual void AlreadyGet(bool flag)
    {
        AlreadyGetFlag = flag;
        if (BackImg != null)
        {
            BackImg.gameObject.SetActive(flag);
        }

    }

    public void BeginAnimation(float time, Vector3 fromPos, Vector3 toPos)
    {

    }

    /// <summary>
    /// TipText is not used here; passing btnTipUse false turns off the click tip.
    /// </summary>
    public virtual void InitInfo(int count, string contextImg, bool flag, int _index, string TipText = "", bool btnTipUse=true)
    {
        Contentcount = count;
        if (Contentcount >= 1000)
        {
            Count.text = Contentcount.ToString();
        }
        else
        {
            Count.text = Contentcount.ToString();
        }

        ContentsImg.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(contextImg);
        AlreadyGet(flag);
        Index = _index;
        BtnTipUse = btnTipUse;

    }

    /// <summary>
    /// ButtonFlag blocks further clicks until TipInfoHide clears it, so repeated taps within 0.5 s
    /// start no extra coroutines.
    /// </summary>
    public void ButtonClick(GameObject go)
    {
        if(BtnTipUse)
        {
            if (!ButtonFlag)
            {
                ButtonFlag = true;
                TipImg.gameObject.SetActive(true);
                StartCoroutine(TipInfoHide());
            }
        }
    }

    IEnumerator TipInfoHide()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 keeps the tip visible.
        yield return new WaitForSeconds(0.5f);
        TipImg.gameObject.SetActive(false);
        ButtonFlag = false;
    }
}
