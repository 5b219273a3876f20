/*
 * Extends the reward box to three icon and count slots. They are filled from the reward map of one
 * config entry instead of from InitInfo's count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIImageBoxListDot : UIImageBoxDot
{
    private Image ContentsImg2;
    private Text Count2;
    private Image ContentsImg3;
    private Text Count3;
    private List<Image> ContextImg = new List<Image>();
    private List<Text> ContextCount = new List<Text>();


    const string ContentsName = "Contents";
    const string CountName = "Count";
    const string ContentsName2 = "Contents2";
    const string CountName2 = "Count2";
    const string ContentsName3 = "Contents3";
    const string CountName3 = "Count3";
    const string BackImgName = "Img";

    /// <summary>
    /// Runs after the base lookups and records the slots in order: slot 0 is Contents/Count, 1 is
    /// Contents2/Count2 and 2 is Contents3/Count3.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        ContentsImg = base.transform.Find(ContentsName).GetComponent<Image>();
        Count = base.transform.Find(CountName).GetComponent<Text>();
        ContextImg.Add(ContentsImg);
        ContextCount.Add(Count);

        ContentsImg2 = base.transform.Find(ContentsName2).GetComponent<Image>();
        Count2 = base.transform.Find(CountName2).GetComponent<Text>();
        ContextImg.Add(ContentsImg2);
        ContextCount.Add(Count2);


        ContentsImg3 = base.transform.Find(ContentsName3).GetComponent<Image>();
        Count3 = base.transform.Find(CountName3).GetComponent<Text>();
        ContextImg.Add(ContentsImg3);
        ContextCount.Add(Count3);

        BackImg = base.transform.Find(BackImgName);
    }

    public override void AlreadyGet(bool flag)
    {
        AlreadyGetFlag = flag;
        if (BackImg != null)
        {
            BackImg.gameObject.SetActive(flag);
        }
    }

    /// <summary>
    /// Reads the reward map of SDaysData entry 7 and fills the slots in the dictionary's
    /// enumeration order. Each icon path is pathImg plus the reward key, so pathImg 'Icon/' and key
    /// 101 give 'Icon/101'. It stops after three rewards, and with fewer the remaining slots keep
    /// what they had. count, tip and btnTip are ignored.
    /// </summary>
    public override void InitInfo(int count,string pathImg, bool flag, int _index,string tip="",bool btnTip=true)
    {

        Dictionary<int, int> rewards = ConfigDataT<SDaysData>.dataMap[7].reward;
        int slot = 0;
        foreach (KeyValuePair<int, int> p in rewards)
        {
            ContextImg[slot].overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(pathImg + p.Key.ToString());
            if (p.Value >= 1000)
            {
                ContextCount[slot].text = p.Value.ToString();
            }
            else
            {
                ContextCount[slot].text = p.Value.ToString();
            }
            slot++;

            if(slot==3)
                break;
        }
        AlreadyGet(flag);
        Index = _index;
    }
}
