/*
 * Collects a postal address, a name and a phone number to claim an exchange gift, submits them
 * through ActivityOnlineCtl, and grants the gift locally on success. SetStateData supplies the
 * gift's prop id and amount. OnShow clears the three fields and the busy flag, and BtnClick
 * validates the input in order before submitting. The online callback hides the panel in both
 * outcomes and calls GetGiftProp only on success.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

/// <summary>
/// Gift to exchange. Key is a prop id and also names its icon under Image/CommonIcon, and Value is
/// the amount.
/// </summary>
public class ExchangeGiftData
{
    public ExchangeGiftData(int _key, int _value, UIBoxBase _intentBox = null)
    {
        Key = _key;
        Value = _value;
        intentBox = _intentBox;
    }

    public int Key { get; set; }
    public int Value { get; set; }
    public UIBoxBase intentBox { get; set; }
}

public class ExchangeGiftPanel : UIBoxBase
{
    //关闭按钮
    private UIButton CloseBtn;
    //兑换领取按钮
    private UIButton ExchangeUrlBtn;
    //兑换物品的地址
    private InputField AddressInputField;
    //兑换用户的姓名
    private InputField ExchangePlayer;
    //兑换用户的电话
    private InputField ExchangePlayerPhone;
    //兑换物品的模板
    private UIImageBoxDot ExchangeImageDot;
    //兑换物品的key value
    private ExchangeGiftData ExchangeData;
    //正在兑换中
    private bool InActionPlay;

    protected override void OnCreate()
    {
        base.OnCreate();
        CloseBtn = GetElement<UIButton>("CloseBtn");
        CloseBtn.OnBindEventClick(BtnClick);

        ExchangeUrlBtn = GetElement<UIButton>("ExchangeUrlBtn");
        ExchangeUrlBtn.OnBindEventClick(BtnClick);

        ExchangeImageDot = GetElement<UIImageBoxDot>("ExchangeChild");

        AddressInputField = this.transform.Find("ExchangeInputField").GetComponent<InputField>();
        ExchangePlayer = this.transform.Find("ExchangePlayer").GetComponent<InputField>();
        ExchangePlayerPhone = this.transform.Find("ExchangePlayerPhone").GetComponent<InputField>();
    }

    protected override void OnHide()
    {
        base.OnHide();

    }

    protected override void OnShow()
    {
        base.OnShow();
        AddressInputField.text = string.Empty;
        ExchangePlayer.text = string.Empty;
        ExchangePlayerPhone.text = string.Empty;
        InActionPlay = false;
    }

    /// <summary>
    /// data must be an ExchangeGiftData; any other object casts to null and the next line throws.
    /// The icon is shown together with the amount Value.
    /// </summary>
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        ExchangeGiftData temp = data as ExchangeGiftData;
        this.ExchangeData = temp;
        ExchangeImageDot.InitInfo(temp.Value, "Image/CommonIcon/" + temp.Key.ToString(),false, 0);
    }

    /// <summary>
    /// Buttons are told apart by GameObject name, so the names CloseBtn and ExchangeUrlBtn must
    /// stay as they are. While a submission is pending, every click is ignored, including close.
    /// </summary>
    private void BtnClick(GameObject go)
    {
        if (InActionPlay)
        {
            return;
        }

        if (go.name.Equals("CloseBtn"))
        {
            Hide();
        }
        else if(go.name.Equals("ExchangeUrlBtn"))
        {
            // Checks run in the order address, name, phone, and only the first failing check shows
            // a tip.
            if(AddressInputField.text.Equals(string.Empty))
            {
                TipData TipInfo = new TipData(EnumDataDef.TipType.Confirm, "请输入地址的信息!");
                TipPanel pTipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(TipInfo);
                pTipPanel.Show();
            }
            else if(ExchangePlayer.text.Equals(string.Empty))
            {
                TipData TipInfo = new TipData(EnumDataDef.TipType.Confirm, "请输入用户名!");
                TipPanel pTipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(TipInfo);
                pTipPanel.Show();
            }
            else if (ExchangePlayerPhone.text.Equals(string.Empty) || !IsHandset(ExchangePlayerPhone.text))
            {
                TipData TipInfo = new TipData(EnumDataDef.TipType.Confirm, "请输入有效的联系电话!");
                TipPanel pTipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(TipInfo);
                pTipPanel.Show();
            }
            else
            {
                // Set before the request and reset only by OnShow, so the panel accepts one
                // submission per show.
                InActionPlay = true;
                MonoSingleton<ActivityOnlineCtl>.Instance.CubeZhuanPanContextInfo(ExchangePlayerPhone.text, ExchangePlayer.text, AddressInputField.text);
                // The contact details are passed first, then the action is started. Its callback
                // reads b_Successful, hides the panel in both cases, and grants the gift only on
                // success.
                MonoSingleton<ActivityOnlineCtl>.Instance.CubeZhuanPanAction(string.Empty, () =>
                {
                    if (MonoSingleton<ActivityOnlineCtl>.Instance.b_Successful)
                    {
                        Hide();
                        GetGiftProp(new KeyValuePair<int, int>(ExchangeData.Key, ExchangeData.Value));
                    }
                    else
                    {
                        Hide();
                        TipData TipInfo = new TipData(EnumDataDef.TipType.Confirm, "兑换失败!");
                        TipPanel pTipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(TipInfo);
                        pTipPanel.Show();
                    }
                });
            }
        }
    }

    public bool IsHandset(string str_handset)
    {
        // Accepts exactly eleven digits, where the first is 1 and the second is 3 to 9. A number
        // starting 13 passes, while one starting 12 or containing spaces fails.
        return Regex.IsMatch(str_handset, @"^1[3-9]\d{9}$");
    }

    //获取当前ExchangeDate对应的道具内容
    private void GetGiftProp(KeyValuePair<int, int> reward)
    {
        // Prop ids 11011..11021 grant the contents of their linked shop entry's getItem. This
        // happens only when the prop has a non-zero searchShopID and the amount is 1; otherwise
        // nothing is granted.
        if(CombinationPackage(reward.Key))
        {
            if (ConfigDataT<PropData>.dataMap[reward.Key].searchShopID != 0 && reward.Value == 1)
            {
                PlayerData pd = DataCenter.Instance.PlayerData;
                Dictionary<int, int> getItem = ConfigDataT<Shopdata>.dataMap[ConfigDataT<PropData>.dataMap[reward.Key].searchShopID].getItem;

                foreach (var item in getItem)
                {
                    pd.AllAdd(item.Key, item.Value);
                }
                GetPropContextInfo getPropInfo = new GetPropContextInfo(getItem, "Image/CommonIcon/", "TitleCongratulationsGet");
                ShowPanel<GetPropPanel>(getPropInfo);
            }
        }
        else if(BillPackage(reward.Key))
        {
            // Ids in the Bill10..Bill100 range grant nothing here.
            return;
        }
        else
        {
            // Any other id is granted as a single prop with the given amount and shown in
            // GetPropPanel.
            Dictionary<int, int> getItem = new Dictionary<int, int>();
            getItem.Add(reward.Key, reward.Value);
            PlayerData pd = DataCenter.Instance.PlayerData;
            foreach (var item in getItem)
            {
                pd.AllAdd(item.Key, item.Value);
            }
            GetPropContextInfo getPropInfo = new GetPropContextInfo(getItem, "Image/CommonIcon/", "TitleCongratulationsGet");
            ShowPanel<GetPropPanel>(getPropInfo);
        }

    }

    //是否是组合包的
    private bool CombinationPackage(int PropID)
    {
        // The range is inclusive, so both 11011 and 11021 count.
        if (PropID >= 11011 && PropID <= 11021)
        {
            return true;
        }

        return false;
    }

    private bool BillPackage(int PropID)
    {
        // The range is inclusive, between the integer values of Bill10 and Bill100.
        if (PropID >= (int)EnumDataDef.PropDataName.Bill10 && PropID <= (int)EnumDataDef.PropDataName.Bill100)
        {
            return true;
        }

        return false;
    }
}
