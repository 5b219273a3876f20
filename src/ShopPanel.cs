/*
 * Shop panel that lists the goods of the selected page type as cloned GoodsItem elements in a
 * horizontal scroll view. Opening the panel or changing page calls RefreshUI. RefreshUI highlights
 * the page button, filters PlayerData.GoodsIDList by type and flags, rebuilds the items and sizes
 * the content to decide whether scrolling and arrows are needed. Each item pays its cost from
 * player props or through SDKHandler.Pay, and each grant reports to OnBuyGoodsSuceess, which drops
 * goods that can't be bought again and rebuilds the list. The SDK success event is subscribed in
 * OnShow and removed in OnHide.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopPanel : UIBoxBase, IScrollHandler
{
    public Sprite pageOnSprite;
    public Sprite pageNormalSprite;
    private UIButton PhysicPage;
    private UIButton GoldPage;
    private UIButton DiamondPage;
    private UIButton GiftPage;
    private UIButton WeiXinPage;
    private List<UIButton> Pages;
    private GameObject LeftBtn;
    private GameObject RightBtn;
    /// <summary>
    /// Defaults to Diamond in OnCreate, and SetStateData may replace it before OnShow.
    /// </summary>
    private EnumDataDef.ShopPage onShowPage { get; set; }
    private List<int> onShowGoods;
    /// <summary>
    /// True when the content is wider than the viewport; it gates both arrow buttons and the
    /// per-frame arrow refresh.
    /// </summary>
    private bool needScroll;
    private ScrollRect ShopScroll;
    private GameObject GoodsSample;
    private float ScrollWidth;
    private float ItemWidth;
    private RectTransform Content;
    private HorizontalLayoutGroup contentLayout;

    /// <summary>
    /// Static so that GoodsItem.SetUI can read the value set by the latest OnShow.
    /// </summary>
    public static bool ShowBuyInfo;

    protected override void OnCreate()
    {
        needScroll = false;
        onShowGoods = new List<int>();
        Pages = new List<UIButton>();
        PhysicPage = GetElement<UIButton>("Board/PhysicPage");
        PhysicPage.OnBindEventClick(OnClickPage);
        GoldPage = GetElement<UIButton>("Board/GoldPage");
        GoldPage.OnBindEventClick(OnClickPage);
        DiamondPage = GetElement<UIButton>("Board/DiamondPage");
        DiamondPage.OnBindEventClick(OnClickPage);
        GiftPage = GetElement<UIButton>("Board/GiftPage");
        GiftPage.OnBindEventClick(OnClickPage);
        WeiXinPage = GetElement<UIButton>("Board/WeiXinPage");
        WeiXinPage.OnBindEventClick(OnClickPage);
        Pages.Add(PhysicPage);
        Pages.Add(GoldPage);
        Pages.Add(DiamondPage);
        Pages.Add(GiftPage);
        Pages.Add(WeiXinPage);
        LeftBtn = transform.Find("LeftBtn").gameObject;
        RightBtn = transform.Find("RightBtn").gameObject;

        GetElement<UIButton>("Board/CloseBtn").OnBindEventClick(OnClickClose);

        ShopScroll = transform.Find("Board/ShopScroll").GetComponent<ScrollRect>();
        // The viewport width and item width are read once here and reused by InitGoodsItem each
        // time it sizes the content.
        ScrollWidth = ShopScroll.GetComponent<RectTransform>().rect.width;
        Content = ShopScroll.transform.Find("Content").GetComponent<RectTransform>();
        contentLayout = Content.GetComponent<HorizontalLayoutGroup>();
        GoodsSample = Content.Find("GoodsItem").gameObject;
        ItemWidth = GoodsSample.GetComponent<LayoutElement>().minWidth;
        onShowPage = EnumDataDef.ShopPage.Diamond;
    }

    protected override void OnShow()
    {
        base.OnShow();

        if (SystemCaller.Instance.ShowTip_Function() == 1)
            ShowBuyInfo = true;
        else
            ShowBuyInfo = false;

        if (SystemCaller.Instance.WeixinShop_Function() == 1)
            WeiXinPage.gameObject.SetActive(true);
        else
            WeiXinPage.gameObject.SetActive(false);

        AudioManager.Instance.PlayAudio("UI_common_open");
        SystemCaller.Instance.OnEvent("showshop", "Shop", "1");

        // Paired with the removal in OnHide; otherwise every show would add one more handler and
        // one purchase would trigger several rebuilds.
        SDKHandler.Instance.OnGoodPaySucess += OnBuyGoodsSuceess;

        // Scrolls back to the left edge each time the panel opens.
        ShopScroll.horizontalNormalizedPosition = 0;
        RefreshUI();
    }

    /// <summary>
    /// data must be a boxed int holding a ShopPage value, because any other boxed type throws when
    /// unboxed. box is kept as prePanel and shown again in OnHide.
    /// </summary>
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        onShowPage = (EnumDataDef.ShopPage)(int)data;
        prePanel = box;
    }

    public void RefreshUI()
    {
        AudioManager.Instance.PlayAudio("UI_common_button");
        SetPages();
        CacheGoodsItems();
        SetLeftRightBtn();
    }

    /// <summary>
    /// The button at index i is highlighted when the page's numeric value equals i + 1. The Pages
    /// order (Physic, Gold, Diamond, Gift, WeiXin) therefore has to match the enum values counted
    /// from 1.
    /// </summary>
    private void SetPages()
    {
        for (int i = 0; i < Pages.Count; i++)
        {
            if ((i + 1) == (int)onShowPage)
                Pages[i].SetSprit(pageOnSprite);
            else
                Pages[i].SetSprit(pageNormalSprite);
        }
    }

    /// <summary>
    /// Arrows are refreshed only while the scroll has horizontal velocity and scrolling is
    /// possible.
    /// </summary>
    private void LateUpdate()
    {
        if (ShopScroll.velocity.x != 0 && needScroll)
        {
            SetLeftRightBtn();
        }
    }

    /// <summary>
    /// The normalized position is 0 at the left edge and 1 at the right. The left arrow shows once
    /// the view has moved off 0, the right arrow shows until 1 is reached, and both stay hidden
    /// when needScroll is false.
    /// </summary>
    private void SetLeftRightBtn()
    {
        float v = ShopScroll.horizontalNormalizedPosition;
        LeftBtn.SetActive(v > 0 && needScroll);
        RightBtn.SetActive(v < 1 && needScroll);
    }

    private void CacheGoodsItems()
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        onShowGoods.Clear();

        // Goods 113 is removed from the stored list itself, not just hidden, once it is present
        // and all three role checks pass.
        if (DataCenter.Instance.PlayerData.GoodsIDList.Contains(113) && 
            DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(3101) && 
            DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(4101) &&
            DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(5101))
        {
            DataCenter.Instance.PlayerData.GoodsIDList.Remove(113);
        }

        for (int i = 0; i < playerData.GoodsIDList.Count; i++)
        {
            int id = playerData.GoodsIDList[i];
            // Skips goods whose configured type is not the current page and goods marked hidden.
            // Every id must exist in dataMap, or the lookup throws.
            if (ConfigDataT<Shopdata>.dataMap[id].type != (int)onShowPage || ConfigDataT<Shopdata>.dataMap[id].hide)
                continue;

            // Also leaves out goods 48 and 47 when their SystemCaller flags return 0.
            if ((SystemCaller.Instance.LimitGift_Function() == 0 && id == 48) || (SystemCaller.Instance.RawPlayerGift_Function() == 0 && id == 47))
                continue;

            onShowGoods.Add(id);
        }

        InitGoodsItem(onShowGoods);
    }

    private void InitGoodsItem(List<int> idList)
    {
        // Removes the previous page's items before cloning GoodsSample once per id, naming each
        // clone after its id.
        RemoveDynamicElements(true);

        StringBuilder builder = new StringBuilder();

        for (int i = 0; i < idList.Count; i++)
        {
            builder.Length = 0;
            builder.AppendFormat("GoodsItem{0}", idList[i]);
            GoodsItem sample = AddElement<GoodsItem>(GoodsSample, builder.ToString());
            sample.SetUI(idList[i]);
            sample.OnGoodBuySucess = OnBuyGoodsSuceess;
            sample.Show();
        }

        // Width = left padding + right padding + count × ItemWidth + (count − 1) × spacing. For
        // example, padding 20 and 20 with four items of 200 and spacing 10 gives 40 + 800 + 30 =
        // 870; with ScrollWidth 800, needScroll becomes true. The height is fixed at 475.
        float newWidth = contentLayout.padding.left + contentLayout.padding.right +
            idList.Count * ItemWidth + (idList.Count - 1) * contentLayout.spacing;
        Content.sizeDelta = new Vector2(newWidth, 475);
        needScroll = Content.rect.width > ScrollWidth;
    }

    /// <summary>
    /// Goods with spill set stay listed after a purchase. Every other bought id is removed from
    /// GoodsIDList before the list is rebuilt. Called by each item's OnGoodBuySucess and by the SDK
    /// payment event.
    /// </summary>
    private void OnBuyGoodsSuceess(int ItemID)
    {
        bool spill = ConfigDataT<Shopdata>.dataMap[ItemID].spill;

        if (spill)
            return;

        PlayerData playerData = DataCenter.Instance.PlayerData;
        for (var i = 0; i < playerData.GoodsIDList.Count; i++)
        {
            if (playerData.GoodsIDList[i] == ItemID)
                playerData.GoodsIDList.RemoveAt(i);
        }

        DataCenter.Instance.PlayerData = playerData;
        RefreshUI();
    }

    /// <summary>
    /// Rebuilds only when a different page is picked; clicking the current page changes nothing.
    /// </summary>
    private void OnClickPage(GameObject go)
    {
        bool refresh = false;
        switch (go.name)
        {
            case "PhysicPage":
                {
                    if (onShowPage != EnumDataDef.ShopPage.Physic)
                    {
                        onShowPage = EnumDataDef.ShopPage.Physic;
                        refresh = true;
                    }
                }
                break;
            case "GoldPage":
                {
                    if (onShowPage != EnumDataDef.ShopPage.Gold)
                    {
                        onShowPage = EnumDataDef.ShopPage.Gold;
                        refresh = true;
                    }
                }
                break;
            case "DiamondPage":
                {
                    if (onShowPage != EnumDataDef.ShopPage.Diamond)
                    {
                        onShowPage = EnumDataDef.ShopPage.Diamond;
                        refresh = true;
                    }
                }
                break;
            case "GiftPage":
                {
                    if (onShowPage != EnumDataDef.ShopPage.Gift)
                    {
                        onShowPage = EnumDataDef.ShopPage.Gift;
                        refresh = true;
                    }
                }
                break;
            case "WeiXinPage":
                {
                    if (onShowPage != EnumDataDef.ShopPage.WeiXin)
                    {
                        onShowPage = EnumDataDef.ShopPage.WeiXin;
                        refresh = true;
                    }
                }
                break;

            default:
                break;
        }

        if (refresh)
            RefreshUI();
    }

    /// <summary>
    /// Closing the energy page while energy is 0 shows a tip that points to endless mode. In
    /// endless mode it is a confirm tip, in normal mode a back-quit tip, and both call
    /// JumpEndlessPanel on confirm. The shop hides in every case.
    /// </summary>
    private void OnClickClose(GameObject go)
    {
        //如果 玩家没获得 体力  并且显示的商店为 体力
        if ((DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnEnergy] == 0) && (onShowPage == EnumDataDef.ShopPage.Physic))
        {
            if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
            {
                TipData data = new TipData(EnumDataDef.TipType.Confirm, "无尽模式不消耗体力\n还可以赚取金币与钻石哦");
                var tip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(data);
                tip.OnTipConfirm = tip.JumpEndlessPanel;
                tip.Show();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
            {
                TipData data = new TipData(EnumDataDef.TipType.GameInsideBackQuit, "无尽模式不消耗体力\n还可以赚取金币与钻石哦\n是否跳转？");
                var tip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(data);
                tip.OnTipConfirm = tip.JumpEndlessPanel;
                tip.Show();
            }
        }

        AudioManager.Instance.PlayAudio("UI_common_close");
        Hide();
    }

    /// <summary>
    /// Removes the item clones while the panel is hidden, then shows prePanel again if SetStateData
    /// supplied one.
    /// </summary>
    protected override void OnHide()
    {
        RemoveDynamicElements(true);
        SDKHandler.Instance.OnGoodPaySucess -= OnBuyGoodsSuceess;

        if (prePanel != null)
            prePanel.Show();
    }

    public void OnScroll(PointerEventData eventData)
    {
    }

    /// <summary>
    /// One shop entry, filled by SetUI from the Shopdata row of its id; its cost button runs
    /// OnBuyGoodsClick.
    /// </summary>
    private class GoodsItem : UIElement
    {
        public delegate void GoodsDelegate(int goodsId);

        private const string ShopImagesPath = "Image/ShopPanel/{0}";

        private int id;

        public GoodsDelegate OnGoodBuySucess;

        private UIImage BG;
        private UIImage GainTitle;
        private UIText TitleText;
        public UIImage GainType;
        private UIText GainValue;
        private UIImage Content;
        private UIImage costHint;
        private UIButton CostBtn;
        private UIImage CostType;
        private UIText CostValue;
        private GameObject ExchangeImg;
        private UIImage BuyImg;

        private int costId;
        /// <summary>
        /// Local positions for the gain icon and gain value. SetUI uses the top pair when type is
        /// below 3 and the bottom pair when type is 3.
        /// </summary>
        private Vector3 topGain = new Vector3(-35f, 60, 0f);
        private Vector3 topValue = new Vector3(50, 70, 0f);
        private Vector3 bottomGain = new Vector3(-35f, 35, 0f);
        private Vector3 bottomValue = new Vector3(50, 45, 0f);

        protected override void OnCreate()
        {
            base.OnCreate();
            BG = GetElement<UIImage>("BG/BG");
            GainTitle = GetElement<UIImage>("GainTitle");
            TitleText = GainTitle.GetElement<UIText>("Text");
            GainType = GetElement<UIImage>("GainType");
            GainValue = GetElement<UIText>("GainValue");
            Content = GetElement<UIImage>("Content");
            costHint = GetElement<UIImage>("costHint");
            CostBtn = GetElement<UIButton>("CostBtn");
            CostBtn.OnBindEventClick(OnBuyGoodsClick);
            CostType = GetElement<UIImage>("CostBtn/CostType");
            CostValue = GetElement<UIText>("CostBtn/CostValue");
            ExchangeImg = transform.Find("CostBtn/ExchangeImg").gameObject;
            BuyImg = GetElement<UIImage>("CostBtn/BuyImg");
        }

        /// <summary>
        /// PayCost runs first. For cost item 10045 it reports success without deducting anything,
        /// and the goods are granted later via SDKHandler.Pay. For any other cost item, the goods
        /// are sent at once, but only if the deduction succeeded.
        /// </summary>
        private void OnBuyGoodsClick(GameObject go)
        {
            if (PayCost())
            {
                if (costId != 10045)
                    SendGoods();
                else
                    SDKHandler.Instance.Pay(id);
            }
        }

        /// <summary>
        /// The BuyItem report to SystemCaller is made before the deduction is tried. costId is
        /// stored in the field so OnBuyGoodsClick can choose between SendGoods and the SDK payment.
        /// </summary>
        private bool PayCost()
        {
            bool isSuccess = false;
            costId = ConfigDataT<Shopdata>.dataMap[id].costItem;
            float costNum = ConfigDataT<Shopdata>.dataMap[id].costValue;
            SystemCaller.Instance.BuyItem(ConfigDataT<Shopdata>.dataMap[id].name, ConfigDataT<Shopdata>.dataMap[id].type.ToString(), 1, (int)costNum, costId.ToString(), "shop");

            PlayerData playerData = DataCenter.Instance.PlayerData;
            if (costId != 10045)
            {
                isSuccess = playerData.MinusProp(costId, (int)costNum);
                DataCenter.Instance.PlayerData = playerData;
            }
            else
                isSuccess = true;

            return isSuccess;
        }

        //发购买的东西
        private void SendGoods()
        {
            var getItems = ConfigDataT<Shopdata>.dataMap[id].getItem;
            PetDataHandle petData = DataCenter.Instance.PetDataHandle;
            PlayerData playerData = DataCenter.Instance.PlayerData;

            foreach (var getItem in getItems)
                playerData.AllAdd(getItem.Key, getItem.Value);

            DataCenter.Instance.PlayerData = playerData;
            DataCenter.Instance.PetDataHandle = petData;

            if (OnGoodBuySucess != null)
                OnGoodBuySucess(id);

            var cinfo = new GetPropContextInfo(getItems, "Image/CommonIcon/", "TitleCongratulationsGet");
            ShowPanel<GetPropPanel>(cinfo);
        }

        /// <summary>
        /// Fills every part of the item from its row in order: the title, the gain icon and amount
        /// for types below 4, the background, the optional art, then the cost button.
        /// </summary>
        public void SetUI(int goodsId)
        {
            id = goodsId;

            StringBuilder builder = new StringBuilder();

            int giftTitle = ConfigDataT<Shopdata>.dataMap[id].giftTitleId;
            int type = ConfigDataT<Shopdata>.dataMap[id].type;
            int costItem = ConfigDataT<Shopdata>.dataMap[id].costItem;

            string name = ConfigDataT<Shopdata>.dataMap[id].name;

            if (giftTitle > 0)
            {
                builder.Length = 0;
                builder.AppendFormat(ShopImagesPath, giftTitle);
                TitleText.SetText(name);
                GainTitle.Show();
            }

            if (type < 4)
            {
                builder.Length = 0;
                int count = 0;
                // Only the first getItem entry is shown; count ends the loop after one pass.
                foreach (var item in ConfigDataT<Shopdata>.dataMap[id].getItem)
                {
                    if (count > 0)
                        break;

                    builder.AppendFormat("Image/CommonIcon/{0}", item.Key);
                    GainType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(builder.ToString()));
                    GainValue.SetText(item.Value.ToString());
                    count++;
                }

                if (type < 3)
                {
                    GainType.transform.localPosition = topGain;
                    GainValue.transform.localPosition = topValue;
                    if (type == 1)
                    {
                        TitleText.SetText("体力");
                        GainTitle.Show();
                    }
                    else if (type == 2)
                    {
                        TitleText.SetText("金币");
                        GainTitle.Show();
                    }
                }
                else
                {
                    GainType.transform.localPosition = bottomGain;
                    GainValue.transform.localPosition = bottomValue;
                }

                GainType.Show();
                GainValue.Show();
            }
            else
            {
                GainType.Hide();
                GainValue.Hide();
            }

            builder.Length = 0;

            //bg 一定有
            builder.AppendFormat(ShopImagesPath, ConfigDataT<Shopdata>.dataMap[id].baseMapId);
            BG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(builder.ToString()));

            builder.Length = 0;

            //商品内容
            int contentID = ConfigDataT<Shopdata>.dataMap[id].artId;
            // The art image is shown only when artId is positive.
            Content.gameObject.SetActive(contentID > 0);
            if (contentID > 0)
            {
                builder.AppendFormat(ShopImagesPath, contentID);
                Content.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(builder.ToString()));
            }

            builder.Length = 0;
            float costNum = ConfigDataT<Shopdata>.dataMap[id].costValue;
            // Prop-priced goods show the cost icon, amount and exchange image. If no sprite is
            // found, the icon keeps whatever it showed before.
            if (costItem != 10045)
            {
                CostType.gameObject.SetActive(true);
                ExchangeImg.SetActive(true);
                BuyImg.gameObject.SetActive(false);
                CostValue.gameObject.SetActive(true);
                costHint.Hide();

                builder.AppendFormat("Image/CommonIcon/{0}", costItem);
                Sprite costSprite = ObjectLoader.GetSpriteBySpriteHolder(builder.ToString());
                if (costSprite != null)
                    CostType.SetSprit(costSprite);

                CostValue.SetText(costNum.ToString());
            }
            else
            {
                // Goods with cost item 10045 show the buy image and a hint instead of a price.
                CostType.gameObject.SetActive(false);
                ExchangeImg.SetActive(false);
                BuyImg.gameObject.SetActive(true);
                CostValue.gameObject.SetActive(false);
                costHint.Show();

                // When GetGameMode returns false, the hint is resized to 120 × 65.
                if (!DataCenter.Instance.PlayerData.GetGameMode())
                    costHint.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 65);

                int costHintId = ConfigDataT<Shopdata>.dataMap[id].costHintId;
                // When EGameSpe_Function returns 1, goods 33 and 42 use hint image 55108 instead
                // of their costHintId.
                if ((SystemCaller.Instance.EGameSpe_Function() == 1 && id == 33) || (SystemCaller.Instance.EGameSpe_Function() == 1 && id == 42))
                {
                    builder.AppendFormat(ShopImagesPath, 55108);
                }
                else {
                    builder.AppendFormat(ShopImagesPath, costHintId); 
                }  
                Sprite costSprite = ObjectLoader.GetSpriteBySpriteHolder(builder.ToString());
                if (costSprite != null)
                    costHint.SetSprit(costSprite);

                // This overrides the earlier costHint.Show, so the hint follows ShowBuyInfo as set
                // in ShopPanel.OnShow.
                costHint.gameObject.SetActive(ShopPanel.ShowBuyInfo);

                // Buy_Function values 0, 1 and 2 pick three different buy sprites; any other value
                // keeps the current sprite.
                if (SystemCaller.Instance.Buy_Function() == 0)
                    BuyImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/SkillGiftGet"));
                else if (SystemCaller.Instance.Buy_Function() == 1)
                    BuyImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/SkillGiftBuy"));
                else if (SystemCaller.Instance.Buy_Function() == 2)
                    BuyImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/SkillGiftSelect"));
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            AudioManager.Instance.PlayAudio("UI_shop");
        }

        private void OnDestroy()
        {
            
        }

        /// <summary>
        /// Grants the goods only when type and this item's id form one of the listed pairs, such as
        /// type 4 with id 31; every other item ignores the call. Types 11, 12, 13 and 22 also pass
        /// prop 3041 to PropManager.PropDetailItem.
        /// </summary>
        public void onPurchaseSuccessed(int type)
        {
            if ((type == 4 && id == 31) ||
                (type == 5 && id == 32) ||
                (type == 6 && id == 33) ||
                (type == 8 && id == 41) ||
                (type == 9 && id == 42) ||
                (type == 10 && id == 43) ||
                (type == 11 && id == 44) || 
                (type == 12 && id == 45) ||
                (type == 14 && id == 46) ||
                (type == 15 && id == 47) ||
                (type == 16 && id == 48) ||
                (type == 13 && id == 49) ||
                (type == 20 && id == 111) ||
                (type == 21 && id == 112) ||
                (type == 22 && id == 113) || (type == 23 && id == 114))
            {
                Logger.Log("Successed SendGoods");
                SystemCaller.Instance.PackageBuy_Click();
                SendGoods();

                //首冲就显示一个棒棒糖给玩家
                if (type == 12 || type == 13 || type == 11 || type == 22)
                {
                    PropTotalInfo tmp = new PropTotalInfo(3041, Vector3.zero, 0, EnumDataDef.GameOtherInfo.RoleAppear, 0);
                    MonoSingleton<PropManager>.Instance.PropDetailItem(tmp);
                }
            }
        }

        public void onPurchaseFailed()
        {
        }
    }
}
