/*
 * Defines the abstract facade the game uses to call into the platform SDK, along with the hooks
 * through which SDK events come back. Game code calls the abstract methods on Instance and assigns
 * handlers to the public delegate fields. SOLDATROCallBack reads those same fields and invokes them
 * when events arrive. The shared Instance is the only state linking the two directions.
 */
using UnityEngine;
	
public abstract class SoldaTroInterface
	{
	private static SoldaTroInterface _instance;
	/// <summary>
	/// These are plain public delegate fields, not events: = replaces any earlier handler, += adds
	/// one, and null means the event is ignored because SOLDATROCallBack checks for null first.
	/// </summary>
	public   LoginSucHandler OnLoginSuc;

	public   PaySucHandler OnPaySuc;

	public   LogoutHandler OnLogout;

	public   ShowGiftHandler OnShowGiftReq;

	public   SetGiftmodeHandler OnSetGiftmodeReq;

	public   PayFailHandler OnPayFail;

	public   OnSetGameModeHandler OnSetGameMode;

	//login successful handler
	public delegate void LoginSucHandler(SolravioLoginResult data);

	//pay successful handler
	public delegate void PaySucHandler(SolravioPayResult data);

	//logout handler
	public delegate void LogoutHandler();

	//Show gift request callback
	public delegate void ShowGiftHandler(string id);

	//Gamecenter set giftmode
	public delegate void SetGiftmodeHandler(string mode);

	//Pay callback
	public delegate void PayFailHandler();

	//Game center set gamemode in game
	public delegate void OnSetGameModeHandler(string mode);

	public static SoldaTroInterface Instance
	{
		get {
			// The first access creates an SDKInterfaceAndroid, and every later access returns that
			// same object, so handlers assigned to it persist.
			if (_instance == null) {
				_instance = new SDKInterfaceAndroid ();	
			}
			return _instance;
		}
	}

	//1. Init
	public abstract void Init();

	//2. Login
	public abstract void Login();

	//2+. Login with custom data
	public abstract void LoginCustom(string customData);

	//2+. switch login
	public abstract void SwitchLogin();


	//3. Logout
	public abstract bool Logout();

	//Handle game pause
	public abstract void OnGamePause();

	//4. gift interface
	public abstract void OnSendGiftResult(string id, string result);

	//5. Show ad
	public abstract void ShowAd();

	//6. Hand over to SDK some game data!
	public abstract void OnCallNumber(string number);

	//7. Hand over to SDK that game is go to background
	public abstract void OnBackground();

	//8. Show account center ui.
	public abstract bool ShowAccountCenter ();


	//10. *** Submit game role data
	public abstract void SubmitGameData (SolravioExtraGameData data);

	//11. *** Exit.
	public abstract bool SDKExit ();

	//12. *** Call pay.
	public abstract void Pay (SolravioPayparams data);

	//13. *** Judge if support login operation.
	public abstract bool IsSuportLogin();

	//14. *** Judge if support game exit sdk exit.
	public abstract bool IsSupportExit();

	//15. *** Judge if support event center function.
	public abstract bool IsSupportAccountCenter();

	//16. *** Judge if support logout.
	public abstract bool IsSupportLogout();

	//17. *** Get loader channelid.
	public abstract int GetChannelId ();

	//18. *** ShowGift ad callback
	public abstract void ShowGiftCallback (string giftID);

	//18. *** getVersionName
	public abstract string getVersionName ();

	}
