/*
 * Bridges the payment SDK behind SoldaTroInterface to the game's data and analytics. OnSystemInit
 * wires the SDK's pay-success, pay-failure and game-mode callbacks and stores the channel id that
 * OnPaySucess reports later. Pay builds a purchase request from the Shopdata and CashData rows
 * that share one id. On success, the payment is reported through SystemCaller and SendGoods grants
 * the shop row's items, fires OnGoodPaySucess, saves the gift, shows a reward panel and drops
 * non-spill goods from the player's list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class SDKHandler : SystemBase
{

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        SOLDATROCallBack.InitCallback();
        channelID = SoldaTroInterface.Instance.GetChannelId();
        DCAgent.setDebugMode( true );
        DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATA_CENTER_APP_ID","testChannel");
        // These delegates are assigned, not added, so they replace any handlers set on
        // SoldaTroInterface before this point.
        SoldaTroInterface.Instance.OnPaySuc = delegate(SolravioPayResult result)
        {
            OnPaySucess (result);
        };

        // A failed payment only resumes the game; nothing is granted or reported.
        SoldaTroInterface.Instance.OnPayFail = delegate()
        {
            GameSceneManager.Instance.GameContinue();
        };
        SoldaTroInterface.Instance.OnSetGameMode = delegate(string mode)
        {
            DataCenter.Instance.PlayerData.SetGameMode(mode);
        };
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Login is attempted only on channels that report support for it.
        if (SoldaTroInterface.Instance.IsSuportLogin())
        {
            SoldaTroInterface.Instance.Login();
        }
    }
        
    public void Pay(int id)
    {
        SolravioPayparams payparams = new SolravioPayparams();
        payparams.productId = id.ToString();
        payparams.productName =  ConfigDataT<Shopdata>.dataMap[id].name;
        payparams.productDesc = ConfigDataT<Shopdata>.dataMap[id].dsc;
        payparams.payMode = 1;
        // The price is sent in hundredths of the costValue unit, truncated by the int cast; a
        // costValue of 6 becomes 600.
        payparams.price = (int)(ConfigDataT<Shopdata>.dataMap[id].costValue * 100f);
        payparams.buyNum = 1;
        payparams.egameCode = ConfigDataT<CashData>.dataMap[id].egameCode;
        payparams.meegoCode = ConfigDataT<CashData>.dataMap[id].meegoCode;
        payparams.unicomCode = ConfigDataT<CashData>.dataMap[id].unicomCode;
        payparams.mmCode = ConfigDataT<CashData>.dataMap[id].mmCode;
        SoldaTroInterface.Instance.Pay(payparams);
        // The in-level purchase is reported when the request is made, before the SDK reports its
        // outcome, with the product name passed as the item type.
        if(IsInGame())
        {
            SingletonNoMono<SystemCaller>.Instance.BuyInLevel(id, payparams.productName, payparams.buyNum);
        }

    }

    public void OnPaySucess(SolravioPayResult result)
    {
        Debug.LogError("OnPaySucess");
        // int.Parse throws on a non-numeric productID, which stops the reporting and the grant
        // below.
        int itemID = int.Parse(result.productID);
        // SystemCaller receives channelID as its currency-type argument and "CNY" as the payment
        // type.
        SingletonNoMono<SystemCaller>.Instance.CashPaySucess(result.orderID, itemID, channelID, "CNY");

        if(IsInGame())
        {
            SingletonNoMono<SystemCaller>.Instance.PaymentSuccessInLevel(result.orderID, itemID, channelID, "CNY");
        }
        SendGoods (itemID);
    }

    public void SendGoods(int id)
    {
        Dictionary<int, int> goods = ConfigDataT<Shopdata>.dataMap[id].getItem;
        PetDataHandle data1 = DataCenter.Instance.PetDataHandle;
        PlayerData data = DataCenter.Instance.PlayerData;
        foreach (KeyValuePair<int, int> id_num in goods)
        {
            data.AllAdd (id_num.Key, id_num.Value);
        }

        // The data objects are read once and written back after the loop; PetDataHandle is written
        // back unchanged.
        DataCenter.Instance.PlayerData = data;
        DataCenter.Instance.PetDataHandle = data1;

        // Listeners run after the items are added but before SaveGift and the reward panel.
        if (OnGoodPaySucess != null)
            OnGoodPaySucess (id);
        DataCenter.Instance.PlayerData.SaveGift(id, true);

		// The reward panel appears only when the shop row grants at least one item.
		if (goods.Count != 0) {
            GetPropContextInfo ctxInfo = new GetPropContextInfo (goods, "Image/CommonIcon/", "TitleCongratulationsGet");
            GetPropPanel getPropPanel = ShowPanel<GetPropPanel> (ctxInfo, null);
            getPropPanel.SaveGift(id);
        }

        OnBuyGoodsSuceess(id);
    }

    private void OnBuyGoodsSuceess(int ItemID)
    {
        // Rows flagged spill stay in GoodsIDList; for other rows, the bought id is removed from
        // it.
        bool i = ConfigDataT<Shopdata>.dataMap[ItemID].spill;

        if (i)
            return;

        PlayerData data = DataCenter.Instance.PlayerData;
        for (int j = 0; j < data.GoodsIDList.Count; j++)
        {
            if (data.GoodsIDList[j] == ItemID)
            {
                data.GoodsIDList.RemoveAt (j);
            }
        }
        DataCenter.Instance.PlayerData = data;
    }

    private bool IsInGame()
    {
        EGameState state = GameStateManager.Instance.pCurrentGS.pGameState;
        return (state == EGameState.GSGame || state ==  EGameState.GSGame);
    }

    static private System.Object mLock = new System.Object();
    static private SDKHandler mInstance = null;
    public static SDKHandler Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new SDKHandler();
                }
                return mInstance;
            }
        }
    }

    public delegate void GoodBuySucessDelegate(int id);
    public GoodBuySucessDelegate OnGoodPaySucess;
    private int channelID;
}
