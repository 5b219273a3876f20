// Stands in for the Android billing and sign-in SDK behind SoldaTroInterface (the Java side the game
// reaches through SDKInterfaceAndroid). No sign-in is needed. A payment is answered unpaid a frame
// later through the game's own callback object "(soldatro_callback)" (OnPayFail), the way the SDK
// answers a cancelled order; going to the background ends the program.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDKInterfaceAndroid : SoldaTroInterface
{
    // Only tests set this, to follow the path of a paid order (OnPaySuc) instead.
    public static bool Paid;

    static int orderCount;

    public override void Init() { }

    public override void Login() { }

    public override void LoginCustom(string customData) { }

    public override void SwitchLogin() { }

    public override bool Logout() { return false; }

    public override void OnGamePause() { }

    public override void OnSendGiftResult(string id, string result) { }

    public override void ShowAd() { }

    public override void OnCallNumber(string number) { }

    public override void OnBackground()
    {
        Application.Quit();
    }

    public override bool ShowAccountCenter() { return false; }

    public override void SubmitGameData(SolravioExtraGameData data) { }

    public override bool SDKExit() { return false; }

    public override void Pay(SolravioPayparams data)
    {
        SOLDATROCallBack.InitCallback().StartCoroutine(Answer(data));
    }

    static IEnumerator Answer(SolravioPayparams data)
    {
        yield return null;
        GameObject callback = GameObject.Find("(soldatro_callback)");
        if (callback == null)
        {
            yield break;
        }
        if (!Paid)
        {
            callback.SendMessage("OnPayFail");
            yield break;
        }
        Dictionary<string, string> result = new Dictionary<string, string>
        {
            ["productID"] = data.productId,
            ["productName"] = data.productName,
            ["orderID"] = "order" + (++orderCount),
            ["extension"] = string.Empty
        };
        callback.SendMessage("OnPaySuc", System.Text.Json.JsonSerializer.Serialize(result));
    }

    public override bool IsSuportLogin() { return false; }

    public override bool IsSupportExit() { return false; }

    public override bool IsSupportAccountCenter() { return false; }

    public override bool IsSupportLogout() { return false; }

    public override int GetChannelId() { return 0; }

    public override void ShowGiftCallback(string giftID) { }

    public override string getVersionName() { return Application.version; }
}
