/*
 * Shows a purchase offer for a Shopdata row chosen by an integer id, filling its title, artwork
 * and cost hint from that row. SetStateData must run before the panel shows, because OnShow reads
 * the stored id to decide whether the offer is still available. When the player record says it
 * isn't, the panel resumes the game, schedules the cancel callback and hides itself. Confirm
 * starts a payment and hides after a short delay; cancel opens a second tip whose confirm also
 * pays and whose cancel records the gift as declined. Every hide clears both callbacks and drops
 * the payment-success subscription.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class SkillGiftPanel : UIBoxBase {

    public delegate void OnHideDelegate();
    public delegate void VoidDelegate();

    /// <summary>
    /// Shopdata key passed to SetStateData, reused as the payment id and as the key for the
    /// player's gift record.
    /// </summary>
    int id;

    UIButton ConfirmBtn;
    UIButton CancelBtn;

    UIImage Title;
    UIImage Content;
    UIImage PayInfo;

    GameObject Dsc;
    GameObject Tip;

    public VoidDelegate OnGiftConfirm;
    public VoidDelegate OnGiftCancel;
    public VoidDelegate SaveOnGiftEvent;

    int costId;

    public OnHideDelegate OnPanelHide;

    protected override void OnCreate()
    {
        base.OnCreate();
        ConfirmBtn = GetElement<UIButton>("ConfirmBtn");
        ConfirmBtn.OnBindEventClick(SureButtonClick);
        CancelBtn = GetElement<UIButton>("CancelBtn");
        CancelBtn.OnBindEventClick(CancelButtonClick);

        Title = GetElement<UIImage>("Content/Title");
        Content = GetElement<UIImage>("Content/Gift");
        PayInfo = GetElement<UIImage>("Content/PayInfo");

        Dsc = transform.FindChild("Dsc").gameObject;
        Tip = transform.FindChild("Tip").gameObject;
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // data must be a boxed int; any other type makes this unboxing cast throw.
        id = (int)data;

        // Both optional blocks start hidden so a reused panel keeps nothing from an earlier id,
        // and each branch below re-enables only what it fills.
        Dsc.SetActive(false);
        Tip.SetActive(false);

        // Only ids 52 and 54 get fixed artwork, and ids below 51 take art from their Shopdata row.
        // Any other id keeps whatever Content sprite it already had.
        if (id == 52)
        {
            Content.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/10044"));

            Dsc.SetActive(true);
            Dsc.transform.FindChild("Value").GetComponent<Text>().text = "+2";
            GetElement<UIImage>("Dsc/Type").SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/10044"));
        }
        else if (id == 54)
        {
            Tip.SetActive(true);
            Tip.GetComponent<Text>().text = "是否购买一键20级";
            Content.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/TaskPanel/52001"));
        }
        else if (id < 51)
        {
            if (id == (int)EnumDataDef.SkillGiftPage.BigDiamond || id == (int)EnumDataDef.SkillGiftPage.SuperDiamond)
            {
                if(GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.UI)
                {
                    // Only in UI game mode is cancel redirected to the diamond shop page,
                    // overwriting any cancel callback assigned before this call.
                    OnGiftCancel = JumpShopDiamond;
                }

                Tip.SetActive(true);
                Tip.GetComponent<Text>().text = "钻石不足\n是否购买补充包";
                Dsc.SetActive(true);
                // If getItem holds several entries, each one overwrites the Value text, so only
                // the last one enumerated is shown.
                foreach (KeyValuePair<int, int> valuePair in ConfigDataT<Shopdata>.dataMap[id].getItem)
                {
                    Dsc.transform.FindChild("Value").GetComponent<Text>().text = "+" + valuePair.Value;
                }
            }
            
            StringBuilder artPath = new StringBuilder();
            artPath.AppendFormat("Image/ShopPanel/{0}", ConfigDataT<Shopdata>.dataMap[id].artId);
            Content.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(artPath.ToString()));
        }

        // Title and cost hint are read for every id, so any id passed in needs a Shopdata row.
        StringBuilder titlePath = new StringBuilder();
        titlePath.AppendFormat("Image/CommonIcon/{0}", ConfigDataT<Shopdata>.dataMap[id].giftTitleId);
        Title.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(titlePath.ToString()));
        // Resizes the title's RectTransform to the new sprite's own dimensions.
        Title.transform.GetComponent<Image>().SetNativeSize();

        PayInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/ShopPanel/" + ConfigDataT<Shopdata>.dataMap[id].costHintId));

        // When GetGameMode returns false, the cost hint is forced to a fixed 140 by 75 size.
        if (!DataCenter.Instance.PlayerData.GetGameMode())
        {
            PayInfo.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(140f, 75f);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        PlayerData playerData = DataCenter.Instance.PlayerData;
        if (playerData.IsGiftShow(id))
        {
            AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        }
        else
        {
            GameSceneManager.Instance.GameContinue();
            // The cancel callback is copied into SaveOnGiftEvent before Hide, because OnHide nulls
            // OnGiftCancel. StartOnGiftEvent then runs the copy 0.1 seconds later.
            if (OnGiftCancel != null)
            {
                SaveOnGiftEvent = OnGiftCancel;
                Invoke("StartOnGiftEvent", 0.1f);
            }
            Hide();
        }
        // Subscribed on each show and removed in OnHide, so a payment-success event closes the
        // panel only while it is open.
        SDKHandler.Instance.OnGoodPaySucess += OnBuyGoodsSuceess;
        // Turns raycasts back on for each direct child of Content, and each child needs an Image
        // component for this to work.
        for (int i = 0; i < transform.FindChild("Content").childCount; i++)
        {
            transform.FindChild("Content").GetChild(i).GetComponent<Image>().raycastTarget = true;
        }
    }

    void OnBuyGoodsSuceess(int id)
    {
        Hide();
    }

    public void SureButtonClick(GameObject go)
    {
        // The confirm callback runs right after the payment request, without waiting for any
        // success event.
        SDKHandler.Instance.Pay(id);

        if (OnGiftConfirm != null)
        {
            OnGiftConfirm();
        }

        // Hide is delayed 0.2 seconds, and if the payment-success event arrives sooner,
        // OnBuyGoodsSuceess hides the panel first.
        Invoke("Hide", 0.2f);
    }

    public void CancelButtonClick(GameObject go)
    {
        // Cancelling does not close this panel: a TipPanel asks again. Its confirm reuses
        // SureButtonClick and its cancel goes to CancelPanel.
        TipData data = new TipData(EnumDataDef.TipType.GiftBackQuit, "该礼包超值优惠\n仅此一次!");

        TipPanel tip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(data);
        tip.OnTipConfirm = SureButtonClick;
        tip.OnTipCancel = CancelPanel;
        tip.Show();
    }

    public void CancelPanel(GameObject go)
    {
        GameSceneManager.Instance.GameContinue();
        // Stores false for this id through SaveGift before the cancel callback runs.
        DataCenter.Instance.PlayerData.SaveGift(id, false);
        if (OnGiftCancel != null)
        {
            OnGiftCancel();
        }
        AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        Hide();        
    }

    public override void Hide()
    {
        base.Hide();
    }

    protected override void OnHide()
    {
        base.OnHide();

        if (OnPanelHide != null)
        {
            OnPanelHide();
        }

        // Both callbacks must be assigned again for the next showing, while OnPanelHide stays set.
        OnGiftConfirm = null;
        OnGiftCancel = null;
        SDKHandler.Instance.OnGoodPaySucess -= OnBuyGoodsSuceess;
    }

    public override void PlayShowAnimation()
    {
        base.PlayShowAnimation();
    }

    public void JumpGiftMayorPackage()
    {
        // Shows a SkillGiftPanel with 46 as its state data.
        ShowPanel<SkillGiftPanel>(46);
    }

    public void JumpShopDiamond()
    {
        ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Diamond).RefreshUI();
    }
    //Guide
    public void CheckGuideStep()
    {
        // Only while the Second guide group's entry is 0 is RushModPanel shown and its guide step
        // checked.
        if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Second] == 0)
        {
            ShowPanel<RushModPanel>().CheckGuideStep();
        }
    }

    void StartOnGiftEvent()
    {
        // Clearing the field after the call makes each scheduled invoke run the saved callback at
        // most once.
        if(SaveOnGiftEvent != null)
        {
            SaveOnGiftEvent();
            SaveOnGiftEvent = null;
        }
    }
}
