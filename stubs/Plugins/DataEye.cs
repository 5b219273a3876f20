// Stand-in for the DataEye analytics SDK (DCAgent, DCLevels, DCItem, DCCoin, DCVirtualCurrency,
// DCEvent): every call is accepted and written to the log; nothing is sent and nothing throws.
using System.Collections.Generic;
using UnityEngine;

static class DataEyeLog
{
    internal static void Write(string call, params object[] args)
    {
        try { Debug.Log("DataEye " + call + "(" + string.Join(", ", args) + ")"); } catch { }
    }
}

public class DCAgent
{
    static readonly DCAgent instance = new DCAgent();
    public static DCAgent getInstance() => instance;
    public static void setDebugMode(bool debug) => DataEyeLog.Write("setDebugMode", debug);
    public static void onKillProcessOrExit() => DataEyeLog.Write("onKillProcessOrExit");
    public void initWithAppIdAndChannelId(string appId, string channelId) => DataEyeLog.Write("initWithAppIdAndChannelId", appId, channelId);
}

public static class DCLevels
{
    public static void begin(string levelId) => DataEyeLog.Write("DCLevels.begin", levelId);
    public static void complete(string levelId) => DataEyeLog.Write("DCLevels.complete", levelId);
    public static void fail(string levelId, string reason) => DataEyeLog.Write("DCLevels.fail", levelId, reason);
}

public static class DCItem
{
    public static void consume(string itemId, string itemType, int count, string reason) => DataEyeLog.Write("DCItem.consume", itemId, itemType, count, reason);
    public static void consumeInLevel(string itemId, string itemType, int count, string reason, string levelId) => DataEyeLog.Write("DCItem.consumeInLevel", itemId, itemType, count, reason, levelId);
    public static void buy(string itemId, string itemType, int count, int virtualCurrency, string currencyType, string consumePoint) => DataEyeLog.Write("DCItem.buy", itemId, itemType, count, virtualCurrency, currencyType, consumePoint);
    public static void buyInLevel(string itemId, string itemType, int count, int virtualCurrency, string currencyType, string consumePoint, string levelId) => DataEyeLog.Write("DCItem.buyInLevel", itemId, itemType, count, virtualCurrency, currencyType, consumePoint, levelId);
    public static void @get(string itemId, string itemType, int count, string reason) => DataEyeLog.Write("DCItem.get", itemId, itemType, count, reason);
    public static void getInLevel(string itemId, string itemType, int count, string reason, string levelId) => DataEyeLog.Write("DCItem.getInLevel", itemId, itemType, count, reason, levelId);
}

public static class DCCoin
{
    public static void gain(string reason, string coinType, int gain, int left) => DataEyeLog.Write("DCCoin.gain", reason, coinType, gain, left);
    public static void gainInLevel(string reason, string coinType, long gain, long left, string levelId) => DataEyeLog.Write("DCCoin.gainInLevel", reason, coinType, gain, left, levelId);
    public static void lost(string reason, string coinType, int lost, int left) => DataEyeLog.Write("DCCoin.lost", reason, coinType, lost, left);
    public static void lostInLevel(string reason, string coinType, int lost, int left, string levelId) => DataEyeLog.Write("DCCoin.lostInLevel", reason, coinType, lost, left, levelId);
}

public static class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, float amount, string currencyType, string paymentType) => DataEyeLog.Write("DCVirtualCurrency.paymentSuccess", orderId, iapId, amount, currencyType, paymentType);
    public static void paymentSuccessInLevel(string orderId, string iapId, float amount, string currencyType, string paymentType, string levelId) => DataEyeLog.Write("DCVirtualCurrency.paymentSuccessInLevel", orderId, iapId, amount, currencyType, paymentType, levelId);
}

public static class DCEvent
{
    /// <summary>
    /// The map is only flattened into key=value text joined by spaces for the log, so a null map
    /// and an empty one log the same, whereas the real SDK sends the map as the event's parameters.
    /// </summary>
    public static void onEvent(string eventId, Dictionary<string, string> map)
    {
        List<string> pairs = new List<string>();
        if (map != null) foreach (KeyValuePair<string, string> kv in map) pairs.Add(kv.Key + "=" + kv.Value);
        DataEyeLog.Write("DCEvent.onEvent", eventId, string.Join(" ", pairs));
    }
}
