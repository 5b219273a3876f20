// Stands in for the Android SDK's sign-in result, which SOLDATROCallBack fills from the SDK's JSON.
public class SolravioLoginResult
{
    public bool isSuc { get; set; }
    public bool isSwitchAccount { get; set; }
    public string userID { get; set; }
    public string sdkUserID { get; set; }
    public string username { get; set; }
    public string sdkUsername { get; set; }
    public string token { get; set; }
}
