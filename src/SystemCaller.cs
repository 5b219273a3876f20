/*
 * Single entry point for analytics reports and channel feature switches. The reporting methods
 * forward level, item, coin, payment and custom events to DCLevels, DCItem, DCCoin,
 * DCVirtualCurrency and DCEvent. Most of them run inside try/catch blocks that discard any
 * exception, but GainCoin, CashPaySucess, PaymentSuccessInLevel, BuyInLevel and the plain InLevel
 * pass-throughs have no guard. The *_Function getters return the value their local starts with,
 * and ShowTip_Function adds a purchase-tip state machine driven by UICommunicator.SetBuyInfo_Start
 * and PackageBuy_Click. The rest runs the quit dialog.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// SDK调用统一接口
/// </summary>

//3.7 增加调用均做出异常处理
public class SystemCaller : SingletonNoMono<SystemCaller>
{
	public SystemCaller ()
	{
		try {
		} catch {
		}
	}

	/// <summary>
	/// 限时优惠是否开启
	/// </summary>	
	public int LimitGift_Function ()
	{
		// Like the other switch getters, this returns the value its local starts with, here 1,
		// since nothing in the try block changes it.
		int use_ = 1;
		try {
		} catch {
		}
		return use_;
	}

	public int RawPlayerGift_Function ()
	{
		int use_ = 1;
		try {
		} catch {
		}
		return use_;
	}

	public int EGameSpe_Function ()
	{
		int eGameSpe_use_ = 0;
		try {
		} catch {
		}
		return eGameSpe_use_;
	}

	public string GameName_Function ()
	{
		string gameName_ = string.Empty;
		try {
		} catch {
		}
		return gameName_;
	}

	public string Developers_Function ()
	{
		string develops_ = string.Empty;
		try {
		} catch {
		}
		return develops_;
	}

	public string PhoneNum_Function ()
	{
		string phonenum_ = string.Empty;
		try {
		} catch {
		}
		return phonenum_;
	}

	public string Version_Function ()
	{
		string version_ = string.Empty;
		try {
		} catch {
		}
		return version_;
	}

	public string StateMent_Function ()
	{
		string statement_ = string.Empty;
		try {
		} catch {
		}
		return statement_;
	}

	public int AboutInfoShow_Function ()
	{
		int use_ = 1;
		try {
		} catch {
		}
		return use_;
	}

	public int MoreGame_Function ()
	{
		int use_ = 0;
		try {
		} catch {
		}
		return use_;
	}

	public int MoreGameStart_Function ()
	{
		int moreGameStart_use_ = 1;
		try {
		} catch {
		}
		return moreGameStart_use_;
	}

	public int GameAct_Function ()
	{
		int gameAct_use_ = 0;
		try {
		} catch {
		}
		return gameAct_use_;
	}

	public int GameInSideAct_Function ()
	{
		int gameInSideAct_use_ = 1;
		try {

		} catch {
		}
		return gameInSideAct_use_;
	}

	public int GameActStart_Function ()
	{
		int gameActStart_use_ = 1;
		try {

		} catch {
		}
		return gameActStart_use_;
	}

	public int AboutInfoSimple_Function ()
	{
		int aboutInfoSimple_use_ = 1;
		try {
		} catch {
		}
		return aboutInfoSimple_use_;
	}

	/// <summary>
	/// Purchase-tip state read by ShowTip_Function: 0 keeps the default result, 1 is set by
	/// UICommunicator.SetBuyInfo_Start, and 2 is reached after a pay button click while in state 1.
	/// </summary>
	public int SetBuyInfo_Use = 0; //0 原来的逻辑，1 dialog中购买中
	/// <summary>
	/// Set by PackageBuy_Click and consumed by ShowTip_Function when it moves state 1 to state 2.
	/// </summary>
	public bool PayButton_Click = false;

	public void PackageBuy_Click ()
	{
		PayButton_Click = true;
	}

	// 计费提示
	public int ShowTip_Function ()
	{
		int use_ = 1;
		try {
		} catch {
		}

		// The state machine runs only when use_ is 0. In state 1 with a pending click, it moves to
		// 2, clears the click and returns 1; state 2 always returns 1; state 0, or state 1 without
		// a click, returns 0. Since use_ starts at 1, this branch is skipped and 1 is returned.
		if (use_ == 0) {
			switch (SetBuyInfo_Use) {
			case 0:
				break;
			case 1:
				if (PayButton_Click) {
					SetBuyInfo_Use = 2;
					PayButton_Click = false;
					use_ = 1;
				}
				break;
			case 2:
				use_ = 1;
				break;
			}
		}

		return use_;
	}

	// 购买控制
	public int Buy_Function ()
	{
		int use_ = 1;
		try {
		} catch {
		}
		return use_;
	}

	public int DropA_Function ()
	{
		int dropa_use_ = 0;
		try {
		} catch {
		}
		return dropa_use_;
	}

	public int DropB_Function ()
	{
		int dropb_use_ = 0;
		try {
		} catch {
		}
		return dropb_use_;
	}

	public int WeixinShop_Function ()
	{
		int weixin_use_ = 0;
		try {
		} catch {
		}
		return weixin_use_;
	}

	public int V_Image_Function ()
	{
		int V_use_ = 0;
		try {
		} catch {
		}
		return V_use_;
	}

	public int TouShu_Ctl ()
	{
		int use_ = 0;
		try {
		} catch {
		}
		return use_;
	}

	public string TouShuPhoneNumber ()
	{
		string use_ = string.Empty;
		try {
		} catch {
		}
		return use_;
	}

	public string TouShuQQNumber ()
	{
		string use_ = string.Empty;
		try {
		} catch {
		}
		return use_;
	}

	public string TouShuQQEmail ()
	{
		string use_ = string.Empty;
		try {
		} catch {
		}
		return use_;
	}

	public int TouShuPhoneUI_Show ()
	{
		int use_ = 0;
		if (!TouShuQQNumber ().Equals (string.Empty)) {
			try {
			} catch {
			}
		}

		return use_;
	}

	public int TouShuQQUI_Show ()
	{
		int use_ = 0;
		if (!TouShuQQNumber ().Equals (string.Empty)) {
			try {
			} catch {
			}
		}

		return use_;
	}

	/// <summary>
	/// 移动平台 步伐 10.08
	/// </summary>
	/// <returns>packageDelayTime</returns>
	public float PackageDelayTime ()
	{
		float packageDelayTime = 1.5f;
		try {
		} catch {
		}
		return packageDelayTime;
	}

	/// <summary>
	/// 移动平台 节奏 10.21
	/// </summary>
	/// <returns>packagetype</returns>
	public int PackageType ()
	{
		int packagetype = 0;
		try {
		} catch {
		}
		return packagetype;
	}

	/// <summary>
	/// 游戏内部版本号
	/// </summary>
	/// <returns>The version function.</returns>
	public int ChannelVersion_Function ()
	{
		int version_use_ = 0;
		try {
		} catch {
		}
		return version_use_;
	}

	// 统计装备工作

	/// <summary>
	/// 关卡主要功能 开始
	/// </summary>
	public void StartLevel (string level)
	{
		try {
			// Any exception from the analytics call is discarded, so a reporting failure cannot
			// interrupt level flow.
			DCLevels.begin (level);
		} catch {
		}
	}

	/// <summary>
	/// 关卡主要功能 失败
	/// </summary>
	public void FailLevel (string level)
	{
		try {
			// Failures are reported with the fixed reason "notdefine".
			DCLevels.fail (level, "notdefine");
		} catch {
		}
	}

	/// <summary>
	/// 关卡主要功能 成功
	/// </summary>
	public void FinishLevel (string level)
	{
		try {
			DCLevels.complete (level);
		} catch {
		}
	}

	/// <summary>
	/// 道具主要功能 主动消费
	/// </summary>
	//① 商城消耗钻石，virtualCurrency = -1, reason = "购买“	 XXX商品名”";
	//② 金币消耗：消耗52金币时统计金币消耗
	//③ 消耗另一种非钻石道具：比如消耗了X个（非钻石）道具，就用当时“第三方接收server返回的正确结果”里面的参数发送。（注：返回0填0）
	//传入道具ID  道具数目  花费数目(金币)
	public void Use (int id, int number, double price)
	{ //爱游戏统计不需要关卡级
		try {
			// A PropData id missing from the map throws inside the try, so the whole report is
			// skipped.
			string name = ConfigDataT<PropData>.dataMap [id].name;
			string type = ConfigDataT<PropData>.dataMap [id].type;
			int left = 0;
			string levelId = DataCenter.Instance.PassData.curGamePass.ToString ();
			// TryGetValue leaves left at 0 when the player holds none of this prop; after the log,
			// the report still goes out with 0.
			if (!DataCenter.Instance.PlayerData.PropDataInfo.TryGetValue (id, out left)) {
				UnityEngine.Debug.LogError ("prop not found");
			}

			DCItem.consume (name, type, number, "not define");
			// Gold is reported twice: once as item consumption and once as coin loss, each with an
			// in-level variant during gameplay.
			if (id == (int)EConsumeItemType.Gold) {
				DCCoin.lost (name, type, number, left);
				if (IsInGame ()) {
					DCCoin.lostInLevel (name, type, number, left, levelId);
				}
			}
			if (IsInGame ()) {
				DCItem.consumeInLevel (name, type, number, "not define", levelId);
			}

		} catch {
		}
	}

	public void ConsumeInLevel (string itemId, string itemType, int itemCnt, string reason, string levelId)
	{ //道具消耗和关卡在一起
		//① 关卡中消耗钻石，美女外套：
		//ItemID = “关卡ID”，ItemType = “钻石值”，ItemCnt = -1，reason = “商城”，StageID = “13（关卡ID字段）”
		//② 关卡中消耗金币，防火服：
		//ItemID = “关卡ID”，ItemType = “金币值”，ItemCnt = -52，reason = “商城”，StageID = “13（关卡ID字段）”
		//③ 关卡中消耗④其他道具，技能：
		//ItemID = “148”， ItemType = “精灵”，ItemCnt = -1，reason = “商城”，StageID = “13（关卡ID字段）”
		DCItem.consumeInLevel (itemId, itemType, itemCnt, reason, levelId);
	}

	/// <summary>
	/// 道具主要功能 购买
	/// </summary>
	//StandAlone单机付费点 ：“activeUser”（活跃用户），“newUser”（注册用户），“payUser”（付费用户），“vietnam”（越南特殊统计）。
	//NetworkGame网游付费点：“activeUser”（游戏等级达到设定的等级视为活跃用户），“chargeUser”（累计付费大于0），“payUser”（游戏等级达到设定的等级且累积付费大于0）。
	public void BuyItem (string itemId, string itemType,
	                     int itemCnt, int vituralCurrency, string currencyType, string consumePoint)
	{ //爱游戏统计不需要关卡级
		try {
			DCItem.buy (itemId, itemType, itemCnt, vituralCurrency, currencyType, consumePoint);
		} catch {
		}
	}

	/// <summary>
	/// 道具主要功能 获得
	/// </summary>
	//建议在“获赠”道具objectName中加入“-XXX（代表获赠来源，如果有）”如：5-每日登陆
	public void GetItem (int productID, string itemType,
	                     int itemCnt, string reason)
	{
		try {
			string name = ConfigDataT<PropData>.dataMap [productID].name;
			// The @ prefix allows calling the method named get; the item is reported under the
			// prop's display name rather than its id.
			DCItem.@get (name, itemType, itemCnt, reason);
			if (IsInGame ()) {
				GetInLevel (name, itemType, itemCnt, reason, DataCenter.Instance.PassData.curGamePass.ToString ());
			}
		} catch {
		}
	}

	/// <summary>
	/// coin
	/// </summary>
	public void GainCoin (int id, int gain)
	{
		string mode = "not specify";
		int left = 0;

		// Unlike the guarded reports, a missing PropData id throws out of this method to the
		// caller.
		string kind = ConfigDataT<PropData>.dataMap [id].name;
		if (!DataCenter.Instance.PlayerData.PropDataInfo.TryGetValue (id, out left)) {
			UnityEngine.Debug.LogError ("target prop not found");
		}
		DCCoin.gain (mode, kind, gain, left);
		if (IsInGame ()) {
			GainInLevel ("not define", kind, gain, left, DataCenter.Instance.PassData.curGamePass.ToString ());
		}

	}

	/// <summary>
	/// A单机主要功能 关卡内获得 金币
	/// </summary>
	/// mode:"receive"
	/// //	coinType:"gold",left:"52",gain:600,LevelID:"12"
	///  left为获取该类型前的剩余金额
	public void GainInLevel (string reason, string coinType, long gain, long left, string levelId)
	{
		DCCoin.gainInLevel (reason, coinType, gain, left, levelId);
	}

	/// <summary>
	/// A角色主要功能 充值
	/// </summary>
	//关卡外充值：单机支付成功的时候直接统计。
	//网游支付成功时候的统计，你们是只要支付成功就会统计，还是如果在关卡中支付，则不在关卡外统计充值成功，只在关卡中统计充值成功。 上传的参数以上已统计的为准。
	public void CashPaySucess (string orderId, int productID, int currencyType, string paymentType)
	{
		// Reports the Shopdata costValue as the amount and the row name as the payment point; the
		// integer currencyType is sent as its decimal string.
		float value = ConfigDataT<Shopdata>.dataMap [productID].costValue;
		string pointname = ConfigDataT<Shopdata>.dataMap [productID].name;
		DCVirtualCurrency.paymentSuccess (orderId, pointname, value,
			                                 currencyType.ToString (), paymentType);
	}

	/// <summary>
	/// 关卡主要功能 的付费成功
	/// </summary>
	public void PaymentSuccessInLevel (string orderId, int productID, int currencyType, string paymentType)
	{
		string pointname = ConfigDataT<Shopdata>.dataMap [productID].name;
		float value = ConfigDataT<Shopdata>.dataMap [productID].costValue;
		// The current pass number is sent as the level id.
		int level = DataCenter.Instance.PassData.curGamePass;

		DCVirtualCurrency.paymentSuccessInLevel (orderId, 
			                                        pointname, value, currencyType.ToString (), 
			                                        paymentType, level.ToString ());
	}

	/// <summary>
	/// 道具主要功能 关卡内购买
	/// </summary>
	public void BuyInLevel (int productId, string itemType, int itemCnt)
	{
		Shopdata shopdata = null;
		// An unknown product is logged and dropped instead of throwing.
		if (!ConfigDataT<Shopdata>.dataMap.TryGetValue (productId, out shopdata)) {
			UnityEngine.Debug.LogError ("data not found");
			return;
		}
		int itemId = shopdata.costItem;
		string itemName = shopdata.name;
		string vituralItemName = ConfigDataT<PropData>.dataMap [itemId].name;
		// The int cast truncates costValue, so 4.9 is reported as 4.
		int vituralCurrency = (int)shopdata.costValue;
		// The consume point is the ToString of the current game-state object.
		string consumePoint = GameStateManager.Instance.pCurrentGS.ToString ();
		string levelId = DataCenter.Instance.PassData.curGamePass.ToString ();
		DCItem.buyInLevel (itemName, itemType,
			itemCnt, vituralCurrency, vituralItemName, consumePoint, levelId);
	}

	/// <summary>
	/// 道具主要功能 关卡内获得
	/// </summary>
	public void GetInLevel (string itemId, string itemType,
	                        int itemCnt, string reason, string levelId)
	{
		DCItem.getInLevel (itemId, itemType, itemCnt, reason, levelId);
	}

	public void OnEvent (string eventId, string key, string value)
	{
		try {
			// Each event carries exactly one key/value pair.
			Dictionary<string, string> keyAndValue = new Dictionary<string, string> ();
			keyAndValue.Add (key, value);
			DCEvent.onEvent (eventId, keyAndValue);
		} catch {
		}
	}

	public void QuitGame ()
	{
		ShowQuitPanel ();
	}
	//退出
	private void ShowQuitPanel ()
	{
		TipData data = new TipData (EnumDataDef.TipType.Quit, UILanguage.QuitInfo);
		TipPanel quitDlg = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel> (data);

		// Returns early when the dialog is already showing, so a second quit request does nothing.
		if (quitDlg.pIsShow) {
			return;
		}
		// Channels with their own exit flow take over entirely; otherwise the game's dialog is
		// shown, and cancelling it sends the app to the background.
		if (SoldaTroInterface.Instance.IsSupportExit()) {
			SoldaTroInterface.Instance.SDKExit();
		} else {
			quitDlg.OnTipCancel = GoBackground;
			quitDlg.Show ();
		}
	}

	private void GoBackground ()
	{
		SoldaTroInterface.Instance.OnBackground ();
	}

	private void GoBackground (UnityEngine.GameObject go)
	{
		SoldaTroInterface.Instance.OnBackground ();
	}

	private void OnQuitCancle (UnityEngine.GameObject go)
	{
		if (UnityEngine.Application.loadedLevelName != GSGame.SCENE_NAME) {
			GameSceneManager.Instance.GameContinue ();
		}
	}

	private void OnQuitConfirm (UnityEngine.GameObject go)
	{
		AudioManager.Instance.ClearAllAudio ();
		Logger.Log ("GameQuit");
		// DCAgent is told about the exit before Application.Quit ends the app.
		DCAgent.onKillProcessOrExit ();
		UnityEngine.Application.Quit ();
	}
	//退出游戏中
	private void OnGameInsideQuitConfirm (UnityEngine.GameObject go)
	{
		Logger.Log ("GameInsideQuit");
		// Resumes play first, then switches to the main state with a jumpPageCommand.
		GameSceneManager.Instance.GameContinue ();
		GameStateManager.Instance.ChangeGS (new GSMain (new jumpPageCommand ()));
	}

	/// <summary>
	/// Setups the order list.
	/// </summary>
	/// <param name="orderType">Order type.</param>
	/// <param name="orderName">Order name.</param>
	/// <param name="desc">Desc.</param>
	/// <param name="orderNum">Order number.</param>
	/// <param name="prices">Prices.</param>
	public void SetupOrderList (int orderType, string orderName, string desc, string orderNum, long prices)
	{
	}

	public void OrderItem (int action)
	{
		try {
		} catch {
		}
	}

	private bool IsInGame ()
	{
		EGameState gameState = GameStateManager.Instance.pCurrentGS.pGameState;
		// Only GSGame counts as in-game here.
		return (gameState == EGameState.GSGame);
	}
}
