/*
 * Receives platform SDK events on one persistent GameObject named "(soldatro_callback)" and forwards
 * them to the delegate hooks on SoldaTroInterface.Instance. Login and payment payloads arrive as
 * JSON strings and are first turned into SolravioLoginResult or SolravioPayResult. If parsing
 * returns null, the event is logged and dropped. Every other event is forwarded as received. Each
 * hook is invoked only when a handler is assigned to it.
 */
using UnityEngine;

public class SOLDATROCallBack : MonoBehaviour {
	private static SOLDATROCallBack _instance;

	private static object _lock  = new object();


	/// <summary>
	/// The lock stops concurrent first calls from both creating the object. An existing object
	/// found by name is reused through its SOLDATROCallBack component. A newly created one is marked
	/// DontDestroyOnLoad so it outlives scene changes.
	/// </summary>
	public static SOLDATROCallBack InitCallback()
	{
		lock (_lock) {
			if (_instance == null) {
				GameObject go = GameObject.Find("(soldatro_callback)");
				if(go == null)
				{
					go = new GameObject("(soldatro_callback)");
					_instance = go.AddComponent<SOLDATROCallBack>();
					DontDestroyOnLoad(go);
				}
				else
				{
					_instance = go.GetComponent<SOLDATROCallBack>();
				}
			}
    }
        return _instance;
	}

	//Init successful
	public void OnInitSuc()
	{

		Debug.LogError("Callback->OnInitSuc");
	}

	//Login successful
	public void OnLoginSuc(string jsonData)
	{
		Debug.LogError("Callback->OnLoginSuc");

		SolravioLoginResult data = parseLoginResult (jsonData);
		if (data == null) {
			Debug.LogError ("The data parse error.");
			return;
		}
		if (SoldaTroInterface.Instance.OnLoginSuc != null) {
			SoldaTroInterface.Instance.OnLoginSuc (data);
		}

	}


	//GameCenter show gift to show FaceBook gift request page
	public void OnShowGiftRequest(string id)
	{
		if (SoldaTroInterface.Instance.OnShowGiftReq != null) {
			SoldaTroInterface.Instance.OnShowGiftReq (id);
		}
	}

	//GameCenter set giftmode
	public void OnSetGiftmodeRequest(string mode)
	{
		if (SoldaTroInterface.Instance.OnSetGiftmodeReq != null) {
			SoldaTroInterface.Instance.OnSetGiftmodeReq (mode);
		}
	}

	//Pay cancel or fail
	public void OnPayFail()
	{	
		if (SoldaTroInterface.Instance.OnPayFail != null) {
			SoldaTroInterface.Instance.OnPayFail ();
		}
		Debug.LogError("Callback->OnPayFail");
	}

	//Game center set gamemode in game
	public void OnSetGameMode(string mode)
	{	
		if (SoldaTroInterface.Instance.OnSetGameMode != null) {
			SoldaTroInterface.Instance.OnSetGameMode (mode);
		}
		Debug.LogError("Callback->OnSetGameMode");
	}

	//Switch to login 
	public void OnSwitchLogin()
	{			
		// Switching account reaches the game as a logout, through the same OnLogout hook.
		Debug.LogError("Callback->OnSwitchLogin");
		if (SoldaTroInterface.Instance.OnLogout != null) {
			SoldaTroInterface.Instance.OnLogout ();
		}
	}


	//Logout
	public void OnLogout()
	{
		Debug.LogError("Callback->OnLogout");

		if (SoldaTroInterface.Instance.OnLogout != null) {
			SoldaTroInterface.Instance.OnLogout ();
		}
	}


	//Pay successful
	public void OnPaySuc(string jsonData)
	{
		SolravioPayResult data = parsePayResult (jsonData);
		if (data == null) {
			Debug.LogError ("The data parse error." + jsonData);
			return;
		}
		// hasPaySucHandler records whether a handler was registered; the log appends it directly
		// after productID, e.g. "gem1True".
		bool hasPaySucHandler = SoldaTroInterface.Instance.OnPaySuc != null;
		if (SoldaTroInterface.Instance.OnPaySuc != null) {
			SoldaTroInterface.Instance.OnPaySuc (data);
		}
		Debug.LogError("pay suc called! data: "+data.productID + hasPaySucHandler);
	}

	//Extend: Parse pay result
	private SolravioPayResult parsePayResult(string str)
	{
		object obj = MiniJSON.Json.Deserialize (str);
		if (obj != null) {
			System.Collections.Generic.Dictionary<string ,object> dic = obj as System.Collections.Generic.Dictionary<string ,object>;
			SolravioPayResult data = new SolravioPayResult();
			// Only keys that are present are copied, through ToString, so a numeric JSON value
			// becomes its text; absent keys leave the property null.
			if (dic.ContainsKey ("productID")) {
				data.productID = dic ["productID"].ToString ();
			}
			if (dic.ContainsKey ("productName")) {
				data.productName = dic ["productName"].ToString ();
			}
			if (dic.ContainsKey ("orderID")) {
				data.orderID = dic ["orderID"].ToString ();
			}
			if (dic.ContainsKey ("extension")) {
				data.extension = dic ["extension"].ToString ();
			}

			return data;
		}

		return null;
	}

	//Extend: Parse login result
	private SolravioLoginResult parseLoginResult(string str)
	{
		object obj = MiniJSON.Json.Deserialize (str);
		if (obj != null) {
			System.Collections.Generic.Dictionary<string ,object> dic = obj as System.Collections.Generic.Dictionary<string ,object>;
			SolravioLoginResult data = new SolravioLoginResult();
			if (dic.ContainsKey ("isSuc")) {
				// bool.Parse accepts the "True"/"False" text a JSON boolean yields, in any case;
				// any other text throws FormatException.
				data.isSuc = bool.Parse(dic ["isSuc"].ToString ());
			}
			if (dic.ContainsKey ("isSwitchAccount")) {
				data.isSwitchAccount = bool.Parse(dic ["isSwitchAccount"].ToString ());
			}
			if (dic.ContainsKey ("userID")) {
			
				data.userID = dic ["userID"].ToString ();
			}
			if (dic.ContainsKey ("sdkUserID")) {
				data.sdkUserID = dic ["sdkUserID"].ToString ();
			}
			if (dic.ContainsKey ("username")) {
				data.username = dic ["username"].ToString ();
			}
			if (dic.ContainsKey ("sdkUsername")) {
				data.sdkUsername = dic ["sdkUsername"].ToString ();
			}
			if (dic.ContainsKey ("token")) {
				data.token = dic ["token"].ToString ();
			}

			return data;
		}

		return null;
	}
}
