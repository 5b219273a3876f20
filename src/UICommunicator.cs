/*
 * A persistent MonoBehaviour that receives string messages and routes them into the game. Awake
 * keeps the first instance across scene loads and destroys any later copy, so the object
 * PurchaseManager creates survives only if no instance exists yet. Billing results go to
 * PurchaseManager.ProcessBill, and dialog and quit messages resume the game. SetBuyInfo_Start sets
 * SystemCaller's purchase-tip state, ActivityGift grants whitelisted gift items, and
 * PhoneBaseInformation copies five comma-separated fields into ActivityOnlineCtl.
 */
using UnityEngine;

public class UICommunicator : MonoBehaviour
{

	public static UICommunicator instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}

    }

    /// <summary>
    ///  计费提示成功
    /// </summary>
    /// <param name="str">计费点code</param>
	//计费成功；0103,orderType;orderName;paystatus;smscode
	//order_type:10000、 10001；
	//order_name:现金；
	//pay_status:0成功1失败；
	//order_id：订单id；
	//balance_cash：当前玩家的现金余额；
	//balance_coin：当前玩家的游戏币余额；
	//state_code：转义符
	public void OnBillingFinish(string str)
	{
		PurchaseManager.Instance.ProcessBill(str);
	}

	/// <summary>
	/// 关闭对话框
	/// 道具计费点返回
	/// </summary>
	/// <param name="str"></param>
	public void CloseDialog(string str)
	{
		GameSceneManager.Instance.GameContinue();
	}

	//退出游戏确认
	public void QuitGameUIPanel(string str)
	{
        //退出更多模块，继续游戏
        GameSceneManager.Instance.GameContinue();
	}

	/// <summary>
	/// 礼包广告控制 开始接受数据
	/// </summary>
	/// <param name="str">Argument.</param>
	public void SetBuyInfo_Start(string str)
	{
		// Moves SystemCaller's purchase-tip state to 1, which ShowTip_Function acts on.
		SingletonNoMono<SystemCaller>.Instance.SetBuyInfo_Use = 1;
	}

	/// <summary>
	/// 领取的奖励
	/// </summary>
	/// <param name="str">礼品包ID</param>
	public void ActivityGift(string str)
	{
		if (!isGiftUseful(str))
		{
			return;
		}
		ActionPackageSendCoods(str);
	}

	private bool isGiftUseful(string str)
	{
		// Expects "id:count" with two integer parts, and the id must be one of the listed cases.
		// For example, "10042:5" passes and grants five of item 10042, while "10042" or "10042:x"
		// is rejected.
		string[] stepId = str.Split(new char[] { ':' });
		if (stepId == null || stepId.Length != 2 || !isNumeric(stepId[0]) || !isNumeric(stepId[1]))
		{
			return false;
		}

		bool use = false;
		switch (int.Parse(stepId[0]))
		{
			//少侠功法礼包
			case 10040:
				use = true;
				break;
			//护身魔丸礼包
			case 10041:
				use = true;
				break;
			//游戏币礼包
			case 10042:
				use = true;
				break;
			//木头人试用礼包
			case 10043:
				use = true;
				break;
			//傲天瞬移礼包
			case 10044:
				use = true;
				break;
			// 木头人扑灭的 掉落道具 6.45
			case 10009:
				use = true;
				break;
			case 54001:
				use = true;
				break;
			case 54002:
				use = true;
				break;
			case 54003:
				use = true;
				break;
			case 54004:
				use = true;
				break;
			default:
				use = false;
				break;
		}
		return use;
	}

	private bool isNumeric(string s)
	{
		// Accepts whatever int.Parse accepts, including a leading sign, and rejects non-integers
		// and values outside the int range.
		bool result = true;
		try
		{
			int temp = int.Parse(s);
		}
		catch
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// 活动赠送 10.16 结合新版本的方法
	/// </summary>
	/// <param name="str">Argument.</param>
	public void ActionPackageSendCoods(string str)
	{
		// Does no validation of its own: a string without a colon or with non-integer parts throws
		// here, and only ActivityGift checks the input first.
		string[] idAndCount = str.Split(new char[] { ':' });
		System.Collections.Generic.Dictionary<int, int> goods = new System.Collections.Generic.Dictionary<int, int>();
		goods.Add(int.Parse(idAndCount[0]), int.Parse(idAndCount[1]));
		PetDataHandle petData = DataCenter.Instance.PetDataHandle;
		PlayerData data = DataCenter.Instance.PlayerData;
		foreach (System.Collections.Generic.KeyValuePair<int, int> id_num in goods)
		{
			data.AllAdd(id_num.Key, id_num.Value);
		}
		DataCenter.Instance.PlayerData = data;
		DataCenter.Instance.PetDataHandle = petData;
	}

	public void PhoneBaseInformation(string str)
	{

		string[] phoneInfo = str.Split(new char[] { ',' });
		// The fields are assigned only when exactly five comma-separated parts arrive; the debug
		// dump runs in either case.
		if (phoneInfo.Length == 5)
		{
			MonoSingleton<ActivityOnlineCtl>.Instance.Phone_IMEI = phoneInfo[0];
			MonoSingleton<ActivityOnlineCtl>.Instance.Phone_IMSI = phoneInfo[1];
			MonoSingleton<ActivityOnlineCtl>.Instance.Phone_MAC = phoneInfo[2];
			MonoSingleton<ActivityOnlineCtl>.Instance.Phone_versionCode = phoneInfo[3];
			MonoSingleton<ActivityOnlineCtl>.Instance.Phone_channelid = phoneInfo[4];
		}
		MonoSingleton<ActivityOnlineCtl>.Instance.DebugPhoneInformation();
	}
}
